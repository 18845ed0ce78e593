/*
 * Converts between a regex pattern with its options and C# source text of the form new
 * Regex("...", RegexOptions.A | RegexOptions.B). GenerateCode writes that text.
 * PossiballyCSharpFormat and ParseCSharpFormat both run the same CSharpFull regex. The parser
 * reads its named groups Verbatim, Pattern and Options to recover the pattern and flags. Only
 * eight flags are written and read back, so other RegexOptions values such as Compiled are lost on
 * a round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;


namespace RegexStudio.Models
{
    public static class CSharp
    {
        /// <summary>
        /// 匹配 C# 里的 new Regex("...", RegexOptions...) 表达式
        /// </summary>
        private static readonly Regex CSharpFull = new Regex(CSharpRegexPattern,
            RegexOptions.ExplicitCapture | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// Being a const, this is usable by CSharpFull's initializer above. IgnorePatternWhitespace
        /// makes the layout whitespace insignificant, ExplicitCapture leaves only the named groups
        /// capturing, and Singleline lets Pattern span newlines. The lazy Pattern group is forced
        /// by the anchored tail to grow past inner quotes: for @"a""b", it first stops after a, the
        /// tail fails, and backtracking extends it to a""b. Each option name is collected as a
        /// separate capture of the Options group.
        /// </summary>
        private const string CSharpRegexPattern = @"^\s*
(new\s+)?
(
  (
    (System\s*\.\s*)?
      Text\s*\.\s*
  )?
  RegularExpressions\s*\.\s*
)?
Regex\s*
  \(\s*
    (?'Verbatim'@)?
    ""(?'Pattern'.*?)""
    (\s*,\s*
     (
       (
         (
           (System\s*\.\s*)?
           Text\s*\.\s*
         )?
         RegularExpressions\s*\.\s*
       )?
       RegexOptions\s*\.\s*(?'Options'[a-zA-z0-9]+)
       (\s*\|\s*)?
    )+
  )?
  \s*
\)
;?
\s*$";

            /// <summary>
        /// 根据模式和选项生成符合 C# 规范的代码
        /// </summary>
        public static string GenerateCode(string pattern, RegexOptions options)
        {
            string ret = "new Regex(";

            // A quote, backslash, CR or LF forces a verbatim literal with quotes doubled. For
            // example, a"b\d becomes @"a""b\d", while abc stays "abc".
            if (pattern.IndexOfAny("\"\\\r\n".ToCharArray()) >= 0)
            {
                ret += @"@""" + pattern.Replace("\"", "\"\"") + '"';
            }
            else
            {
                ret += '"' + pattern + '"';
            }

            if (options == RegexOptions.None)
            {
                ret += ")";
            }
            else
            {
                ret += ", ";

                // Flags are appended in this fixed order, each followed by " | ". For example,
                // IgnoreCase | Multiline gives new Regex("x", RegexOptions.IgnoreCase |
                // RegexOptions.Multiline).
                if ((options & RegexOptions.IgnoreCase) != 0)
                    ret += "RegexOptions.IgnoreCase | ";
                if ((options & RegexOptions.Singleline) != 0)
                    ret += "RegexOptions.Singleline | ";
                if ((options & RegexOptions.Multiline) != 0)
                    ret += "RegexOptions.Multiline | ";
                if ((options & RegexOptions.IgnorePatternWhitespace) != 0)
                    ret += "RegexOptions.IgnorePatternWhitespace | ";
                if ((options & RegexOptions.ExplicitCapture) != 0)
                    ret += "RegexOptions.ExplicitCapture | ";
                if ((options & RegexOptions.ECMAScript) != 0)
                    ret += "RegexOptions.ECMAScript | ";
                if ((options & RegexOptions.RightToLeft) != 0)
                    ret += "RegexOptions.RightToLeft | ";
                if ((options & RegexOptions.CultureInvariant) != 0)
                    ret += "RegexOptions.CultureInvariant | ";

                // Removes the trailing " | " left after the last flag name, or the ", " when none
                // of the flags above is set.
                ret = ret.TrimEnd(' ', '|', ',');
                ret += ")";
            }

            return ret;
        }

        /// <summary>
        /// 检查字符串是否像符合 C# 规范的表达式
        /// </summary>
        public static bool PossiballyCSharpFormat(string source)
        {
            return CSharpFull.IsMatch(source);
        }

        /// <summary>
        /// 转换 C# 规范的表达式，得到模式和选项，如果无法转换则返回 null
        /// </summary>
        public static CodeParseResult ParseCSharpFormat(string source)
        {
            var m = CSharpFull.Match(source);
            if (m.Success)
            {
                bool verbatim = m.Groups["Verbatim"].Value.Length > 0;
                string pattern = m.Groups["Pattern"].Value;
                // Verbatim text only needs doubled quotes collapsed. Otherwise only doubled
                // backslashes are collapsed, so "\\d" yields \d and other escapes stay as written.
                pattern = verbatim ? pattern.Replace("\"\"", "\"") : pattern.Replace("\\\\", "\\");

                // Every repetition of the options group adds one capture, so all listed flag names
                // are gathered here.
                List<string> optionNames = m.Groups["Options"].Captures.Cast<Capture>()
                    .Select(x => x.Value).ToList();

                RegexOptions options = RegexOptions.None;
                // Names are compared exactly, so an unrecognised or misspelled option name is
                // silently dropped.
                if (optionNames.Contains("Singleline")) options |= RegexOptions.Singleline;
                if (optionNames.Contains("Multiline")) options |= RegexOptions.Multiline;
                if (optionNames.Contains("IgnoreCase")) options |= RegexOptions.IgnoreCase;
                if (optionNames.Contains("IgnorePatternWhitespace")) options |= RegexOptions.IgnorePatternWhitespace;
                if (optionNames.Contains("ExplicitCapture")) options |= RegexOptions.ExplicitCapture;
                if (optionNames.Contains("ECMAScript")) options |= RegexOptions.ECMAScript;
                if (optionNames.Contains("RightToLeft")) options |= RegexOptions.RightToLeft;
                if (optionNames.Contains("CultureInvariant")) options |= RegexOptions.CultureInvariant;

                return new CodeParseResult { Pattern = pattern, Options = options };
            }

            // A null return means the text is not in the C# form; callers fall back to other
            // handling.
            return null;
        }
    }
}
