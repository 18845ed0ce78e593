/*
 * Holds the result of parsing one pattern with given options: the root node, separate lists of
 * comment, option and blank nodes, capture records, and a settable ParseException. It only stores
 * data that callers fill in.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace RegexStudio.Models.Parsers
{
    public class MyTree
    {
        public MyTree(string pattern, RegexOptions options)
        {
            this.Pattern = pattern;
            this.Options = options;
        }

        public string Pattern { get; }
        public RegexOptions Options { get; }

        public List<MyNode> CommentNodes { get; } = new List<MyNode>();
        public List<MyNode> OptionNodes { get; } = new List<MyNode>();
        public List<MyNode> BlankNodes { get; } = new List<MyNode>();
        public List<MyCapture> Captures { get; } = new List<MyCapture>();

        public ParseException Exception { get; set; }

        public MyNode Root { get; set; }
    }
}
