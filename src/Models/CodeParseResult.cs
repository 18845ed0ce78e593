using System.Text.RegularExpressions;

namespace RegexStudio.Models
{
    /// <summary>
    /// The pattern and options read back from C# constructor text by CSharp.ParseCSharpFormat.
    /// </summary>
    public class CodeParseResult
    {
        public string Pattern { get; set; }

        public RegexOptions? Options { get; set; }
    }
}
