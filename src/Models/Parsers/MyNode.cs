/*
 * A node of a parsed-regex tree. It records which spans of the pattern text belong to it, grouped
 * as prefixes, contents, separators and postfixes, plus its child nodes. Start and Length are
 * computed on demand from the spans of the node and all its descendants. Empty and Nothing nodes
 * instead keep an explicit start. AddChild reduces the child at the moment it is added, so a child
 * should have all its own children before being added, or an Alternate or Concatenate with one or
 * zero children escapes reduction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace RegexStudio.Models.Parsers
{
    public class MyNode
    {
        /// <summary>
        /// A value of -1 means no explicit start, so Start is taken from the earliest span.
        /// </summary>
        internal int _defaultStart = -1;

        public List<TextPart> Prefixes { get; } = new List<TextPart>();
        public List<TextPart> Contents { get; } = new List<TextPart>();
        public List<TextPart> Seperators { get; } = new List<TextPart>();
        public List<TextPart> Postfixes { get; } = new List<TextPart>();

        public List<MyNode> Children { get; } = new List<MyNode>();

        public MyNode(MyType type, RegexOptions options)
        {
            this.Type = type;
            this.Options = options;
        }

        public MyType Type { get; }
        public RegexOptions Options { get; }

        public IEnumerable<TextPart> AllParts
        {
            get
            {
                // The spans of the whole subtree are merged and sorted by position.
                return Prefixes
                    .Concat(Contents)
                    .Concat(Seperators)
                    .Concat(Postfixes)
                    .Concat(Children.SelectMany(x => x.AllParts))
                    .OrderBy(x => x.Start);
            }
        }

        public int Start
        {
            // A node with no spans and no explicit start reports 0 here.
            get { return _defaultStart >= 0 ? _defaultStart : AllParts.Select(x => x.Start).FirstOrDefault(); }
        }

        public int Length
        {
            // This is the sum of the span lengths, so gaps between spans are not counted.
            get { return AllParts.Select(x => x.Length).Sum(); }
        }

        public MyNode Parent { get; set; }

        public void AddChild(MyNode child)
        {
            child.Parent = this;
            var reduced = child.Reduce();
            Children.Add(reduced);
        }

        public override string ToString()
        {
            return $"{Type}({Start}+{Length}){{{Children.Count}}}";
        }

        public string Dump(string pattern)
        {
            // A zero Length shows the rest of the pattern from Start.
            return $"({pattern.Substring(Start, Length > 0 ? Length : pattern.Length - Start)}[{ToString()}])";
        }

        public MyNode Reduce()
        {
            MyNode ret = null;

            switch (Type)
            {
                // Alternate and Concatenate with exactly one child collapse to that child, itself
                // reduced. With none they become Nothing or Empty, keeping this node's explicit
                // start.
                case MyType.Alternate:
                    if (Children.Count == 0)
                        ret = new MyNode(MyType.Nothing, Options)
                        {
                            _defaultStart =
                            _defaultStart
                        };
                    if (Children.Count == 1)
                        ret = Children[0].Reduce();
                    break;

                case MyType.Concatenate:
                    if (Children.Count == 0)
                        ret = new MyNode(MyType.Empty, Options)
                        {
                            _defaultStart =
                            _defaultStart
                        };
                    if (Children.Count == 1)
                        ret = Children[0].Reduce();
                    break;
            }

            if (ret == null)
            {
                ret = this;
            }
            else
            {
                // A replacement takes over this node's place under the same parent.
                ret.Parent = Parent;
            }

            // Only Empty and Nothing keep an explicit start. Every other node's position comes
            // from its spans, which also clears this node's own value when it is returned
            // unchanged.
            if (ret.Type != MyType.Empty && ret.Type != MyType.Nothing)
                ret._defaultStart = -1;

            return ret;
        }
    }
}
