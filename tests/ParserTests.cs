/*
 * Exercises TextPart.Contains and the tree reductions of MyNode. A Concatenate with one child is
 * swapped for that child when it is added to a parent. A childless Alternate reduces to Nothing
 * and a childless Concatenate to Empty, each keeping its default start.
 */
using System.Text.RegularExpressions;
using RegexStudio.Models;
using RegexStudio.Models.Parsers;
using Xunit;

namespace RegexStudio.Tests
{
    public class ParserTests
    {
        [Fact]
        public void TextPartContainsItsStartUpToNextExclusive()
        {
            // A zero-length part still contains its own start, so an empty capture at 3 can be
            // found at position 3; part (3,4) covers 3 to 6.
            Assert.True(new TextPart(3, 0).Contains(3));
            Assert.True(new TextPart(3, 4).Contains(6));
            Assert.False(new TextPart(3, 4).Contains(7));
            Assert.False(new TextPart(3, 4).Contains(2));
        }

        [Fact]
        public void ConcatenateWithOneChildIsReplacedByTheChild()
        {
            var parent = new MyNode(MyType.Capture, RegexOptions.None);
            var concatenate = new MyNode(MyType.Concatenate, RegexOptions.None);
            var child = new MyNode(MyType.Char, RegexOptions.None) { _defaultStart = 5 };
            child.Contents.Add(new TextPart(2, 1));
            concatenate.Children.Add(child);

            parent.AddChild(concatenate);

            Assert.Same(child, parent.Children[0]);
            Assert.Same(parent, child.Parent);
            // The child's Start comes from its first content part at 2, not from _defaultStart 5.
            Assert.Equal(2, child.Start);
        }

        [Fact]
        public void EmptyAlternateAndConcatenateBecomeNothingAndEmptyAtTheirStart()
        {
            var alternate = new MyNode(MyType.Alternate, RegexOptions.None) { _defaultStart = 4 }.Reduce();
            var concatenate = new MyNode(MyType.Concatenate, RegexOptions.None) { _defaultStart = 6 }.Reduce();

            Assert.Equal(MyType.Nothing, alternate.Type);
            Assert.Equal(4, alternate.Start);
            Assert.Equal(MyType.Empty, concatenate.Type);
            Assert.Equal(6, concatenate.Start);
        }
    }
}
