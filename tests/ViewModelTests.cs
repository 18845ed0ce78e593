/*
 * Checks the match tree built by MatchResult, the position lookup of FindCaptureInSource, and
 * RegexView recomputing its results when the pattern or task type changes. The first two tests
 * share a source in which (\d)+-(?<word>[a-z]+) matches "12-ab" at 0 and "345-cd" at 8.
 */
using System.Linq;
using System.Text.RegularExpressions;
using RegexStudio.Models;
using RegexStudio.ViewModels;
using Xunit;

namespace RegexStudio.Tests
{
    public class ViewModelTests
    {
        [Fact]
        public void MatchResultHoldsGroupsAndCaptures()
        {
            var result = new MatchResult(new Regex(@"(\d)+-(?<word>[a-z]+)"), "12-ab x 345-cd");

            // Unnamed groups are numbered first and named ones after, so "word" is group 2 and
            // comes last.
            Assert.Equal(new[] { "0", "1", "word" }, result.GroupNames);
            Assert.Equal(new[] { "12-ab", "345-cd" }, result.Matches.Select(x => x.Value));
            var groups = result.Matches[1].Groups;
            Assert.Equal(new[] { "345-cd", "5", "cd" }, groups.Select(x => x.Value));
            Assert.Equal(2, groups[2].Number);
            Assert.Equal(new[] { "3", "4", "5" }, groups[1].Captures.Select(x => x.Value));
            Assert.Same(groups[1], groups[1].Captures[0].Group);
            Assert.Equal(new TextPart(12, 2), groups[2].Part);
        }

        [Fact]
        public void FindCaptureInSourceGivesTheShortestCaptureAtThePosition()
        {
            var result = new MatchResult(new Regex(@"(\d)+-(?<word>[a-z]+)"), "12-ab x 345-cd");

            // At 9 both the whole match "345-cd" (8,6) and the capture "4" (9,1) contain the
            // position; the shorter one wins.
            var capture = result.FindCaptureInSource(9);
            Assert.Equal("4", capture.Value);
            Assert.Equal("1", capture.Group.Name);
            // Position 2 is the hyphen, covered only by the whole match "12-ab".
            Assert.Equal("12-ab", result.FindCaptureInSource(2).Value);
            // Position 6 is the x between the two matches.
            Assert.Null(result.FindCaptureInSource(6));
        }

        [Fact]
        public void RegexViewMatchesAPatternWithAGroup()
        {
            var view = new RegexView(new RegexTask { Type = TaskType.Match, Pattern = @"(\w)=(\d)", Source = "a=1, b=2" });

            Assert.Equal(new[] { "a=1", "b=2" }, view.Result.Matches.Select(x => x.Value));
            Assert.Equal(new[] { "b", "2" }, view.Result.Matches[1].Groups.Skip(1).Select(x => x.Value));
            Assert.Null(view.ReplaceResult);
        }

        [Fact]
        public void InvalidPatternGivesNoResult()
        {
            var view = new RegexView(new RegexTask { Pattern = "a", Source = "a" });
            string changed = null;
            // Keeps only the first name raised, which has to be the edited property and not
            // Result.
            view.PropertyChanged += (sender, e) => changed = changed ?? e.PropertyName;

            view.Pattern = "(a";

            Assert.Equal("Pattern", changed);
            Assert.Null(view.Result);
            // The invalid pattern is still written to the task, so it is the value that gets
            // saved.
            Assert.Equal("(a", view.Task.Pattern);
        }

        [Fact]
        public void ReplaceTaskGivesTheReplacedText()
        {
            var view = new RegexView(new RegexTask { Type = TaskType.Match, Pattern = @"(\w)=(\d)", Source = "a=1, b=2", Replacement = "$2:$1" });
            Assert.Null(view.ReplaceResult);

            // Changing the type alone reruns Update, which now produces the replaced text.
            view.Type = TaskType.Replace;

            Assert.Equal("1:a, 2:b", view.ReplaceResult);
        }
    }
}
