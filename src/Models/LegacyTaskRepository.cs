/*
 * Persists a RegexTask as four UTF-8 text files in a RegexTester folder under the user's
 * application data: mode.txt, regex.txt, source.txt and with.txt. Save writes the pattern and
 * options as C# code through CSharp.GenerateCode. Load turns that code back into pattern and
 * options with the CSharp parser. Load returns null when mode.txt or regex.txt is missing, or on
 * any exception, while source and replacement are optional. Save swallows all errors, so a failed
 * write leaves older files in place.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace RegexStudio.Models
{
    /// <summary>
    /// 本地存储的 Regex 测试器任务仓库，兼容旧版
    /// </summary>
    public class LegacyTaskRepository : IRegexTaskRepository
    {
        private readonly Encoding _encoding = Encoding.UTF8;

        public RegexTask Load()
        {
            try
            {
                RegexTask ret = new RegexTask();

                string path = GetAppDataPath("mode.txt");
                if (path != null && File.Exists(path))
                {
                    // Only the exact text Replace selects Replace mode; any other content,
                    // including Match, falls back to Match.
                    ret.Type = File.ReadAllText(path, _encoding) == "Replace" ? TaskType.Replace : TaskType.Match;
                }
                else
                {
                    return null;
                }

                path = GetAppDataPath("regex.txt");
                if (path != null && File.Exists(path))
                {
                    string regex = File.ReadAllText(path, _encoding);
                    ret.Pattern = regex;
                    // Text not in the C# form is kept as the raw pattern, and Options stay at
                    // their default of None.
                    if (CSharp.PossiballyCSharpFormat(regex))
                    {
                        var convertResult = CSharp.ParseCSharpFormat(regex);
                        if (convertResult != null)
                        {
                            ret.Pattern = convertResult.Pattern ?? "";
                            ret.Options = convertResult.Options ?? RegexOptions.None;
                        }
                    }
                }
                else
                {
                    return null;
                }

                path = GetAppDataPath("source.txt");
                if (path != null && File.Exists(path))
                {
                    ret.Source = File.ReadAllText(path, _encoding);
                }

                path = GetAppDataPath("with.txt");
                if (path != null && File.Exists(path))
                {
                    ret.Replacement = File.ReadAllText(path, _encoding);
                }

                return ret;
            }
            catch
            {
                return null;
            }
        }

        public void Save(RegexTask task)
        {
            try
            {
                string path = GetAppDataPath("mode.txt");
                if (path != null)
                {
                    // The "G" format writes the enum name, which is what the Replace comparison in
                    // Load expects.
                    File.WriteAllText(path, task.Type.ToString("G"), _encoding);
                }
                else
                {
                    // Without a usable folder nothing is written at all.
                    return;
                }

                path = GetAppDataPath("regex.txt");
                if (path != null)
                {
                    // Storing C# code rather than the bare pattern lets the options survive in the
                    // same file. Only the eight flags GenerateCode knows are kept.
                    File.WriteAllText(path, CSharp.GenerateCode(task.Pattern, task.Options), _encoding);
                }

                path = GetAppDataPath("source.txt");
                if (path != null)
                {
                    File.WriteAllText(path, task.Source, _encoding);
                }

                path = GetAppDataPath("with.txt");
                if (path != null)
                {
                    File.WriteAllText(path, task.Replacement, _encoding);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The folder is created on first use. Null is returned only when creation throws, and
        /// every caller then skips that file.
        /// </summary>
        private string GetAppDataPath(string fileName)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "RegexTester");

            if (!Directory.Exists(folder))
            {
                try
                {
                    Directory.CreateDirectory(folder);
                }
                catch
                {
                    return null;
                }
            }

            return Path.Combine(folder, fileName);
        }
    }
}
