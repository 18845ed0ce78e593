/*
 * Wraps a .NET match, its groups and their captures in a tree of read-only items, each holding its
 * value and its index and length in the source as a TextPart. RegexMatch builds one RegexGroup per
 * name it is given, and each RegexGroup builds its RegexCaptures with a link back to itself, so a
 * capture found by position can report its group.
 */
using System.Linq;
using System.Text.RegularExpressions;
using RegexStudio.Models;

namespace RegexStudio.ViewModels
{
    /// <summary>
    /// 匹配结果中的一项：匹配、分组或捕获，以及它在源字符串中的位置。
    /// </summary>
    public abstract class MatchItem
    {
        protected MatchItem(Capture capture)
        {
            Part = new TextPart(capture.Index, capture.Length);
            Value = capture.Value;
        }

        /// <summary>
        /// 在源字符串中的索引和长度。
        /// </summary>
        public TextPart Part { get; }

        public string Value { get; }

        public int Length
        {
            get { return Part.Length; }
        }
    }

    /// <summary>
    /// 一次匹配，按结果的 GroupNames 顺序为每个分组名持有一个分组。
    /// </summary>
    public class RegexMatch : MatchItem
    {
        public RegexMatch(Match match, Regex regex, string[] groupNames)
            : base(match)
        {
            // Groups[name] and GroupNumberFromName look up the same name, so in
            // (\d)+-(?<word>[a-z]+) the group "word" gets number 2.
            Groups = groupNames
                .Select(name => new RegexGroup(match.Groups[name], name, regex.GroupNumberFromName(name)))
                .ToArray();
        }

        public RegexGroup[] Groups { get; }
    }

    /// <summary>
    /// 一次匹配中的一个分组；未参与匹配的分组没有捕获。
    /// </summary>
    public class RegexGroup : MatchItem
    {
        public RegexGroup(Group group, string name, int number)
            : base(group)
        {
            Name = name;
            Number = number;
            // A group that took no part in the match gives an empty array; (\d)+ on "345" gives
            // three captures "3", "4" and "5", while the group's own Value is the last one.
            Captures = group.Captures.Cast<Capture>().Select(x => new RegexCapture(x, this)).ToArray();
        }

        public string Name { get; }

        public int Number { get; }

        public RegexCapture[] Captures { get; }
    }

    /// <summary>
    /// 分组的一次捕获。
    /// </summary>
    public class RegexCapture : MatchItem
    {
        public RegexCapture(Capture capture, RegexGroup group)
            : base(capture)
        {
            Group = group;
        }

        /// <summary>
        /// 持有该捕获的分组。
        /// </summary>
        public RegexGroup Group { get; }
    }
}
