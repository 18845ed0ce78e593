/*
 * Checks that CSharp.GenerateCode and CSharp.ParseCSharpFormat carry a pattern and its options
 * through C# constructor text and back, in plain and verbatim string form, and that text not
 * shaped like a constructor is rejected.
 */
using System.Text.RegularExpressions;
using RegexStudio.Models;
using Xunit;

namespace RegexStudio.Tests
{
    public class CSharpTests
    {
        [Fact]
        public void PlainPatternAndOptionsGoToCodeAndBack()
        {
            var code = CSharp.GenerateCode("ab+", RegexOptions.IgnoreCase | RegexOptions.Multiline);

            Assert.Equal("new Regex(\"ab+\", RegexOptions.IgnoreCase | RegexOptions.Multiline)", code);
            var parsed = CSharp.ParseCSharpFormat(code);
            Assert.Equal("ab+", parsed.Pattern);
            Assert.Equal(RegexOptions.IgnoreCase | RegexOptions.Multiline, parsed.Options);
        }

        [Fact]
        public void QuoteAndBackslashGoToVerbatimCodeAndBack()
        {
            var code = CSharp.GenerateCode("a\"b\\d", RegexOptions.None);

            // In the verbatim form the quote is doubled and the backslash stays single, so the
            // pattern a"b\d appears as @"a""b\d".
            Assert.Equal("new Regex(@\"a\"\"b\\d\")", code);
            var parsed = CSharp.ParseCSharpFormat(code);
            Assert.Equal("a\"b\\d", parsed.Pattern);
            Assert.Equal(RegexOptions.None, parsed.Options);
        }

        [Fact]
        public void PlainLiteralWithEscapedBackslashIsUnescaped()
        {
            // The parser also accepts a fully qualified type name without new and with a trailing
            // semicolon; the doubled backslash in the plain literal becomes a single one.
            var parsed = CSharp.ParseCSharpFormat("System.Text.RegularExpressions.Regex(\"a\\\\d\", RegexOptions.Singleline);");

            Assert.Equal("a\\d", parsed.Pattern);
            Assert.Equal(RegexOptions.Singleline, parsed.Options);
        }

        [Fact]
        public void TextNotInConstructorFormGivesNull()
        {
            Assert.False(CSharp.PossiballyCSharpFormat("a+b"));
            Assert.Null(CSharp.ParseCSharpFormat("a+b"));
        }
    }
}
