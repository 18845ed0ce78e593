using System.Linq;
using System.Text.RegularExpressions;

namespace RegexStudio.ViewModels
{
    /// <summary>
    /// 正则表达式在源字符串上的全部匹配结果。
    /// </summary>
    public class MatchResult
    {
        public MatchResult(Regex regex, string source)
        {
            GroupNames = regex.GetGroupNames();
            Matches = regex.Matches(source).Cast<Match>()
                .Select(x => new RegexMatch(x, regex, GroupNames))
                .ToArray();
        }

        public RegexMatch[] Matches { get; }

        /// <summary>
        /// 按分组编号排列的分组名，"0" 为整个匹配。
        /// </summary>
        public string[] GroupNames { get; }

        /// <summary>
        /// Returns the capture whose part contains the position; where several do, the shortest,
        /// the earliest of equal length. Returns null where none does.
        /// </summary>
        public RegexCapture FindCaptureInSource(int position)
        {
            RegexCapture found = null;
            foreach (var match in Matches)
                foreach (var group in match.Groups)
                    foreach (var capture in group.Captures)
                        if (capture.Part.Contains(position) && (found == null || capture.Length < found.Length))
                            found = capture;
            return found;
        }
    }
}
