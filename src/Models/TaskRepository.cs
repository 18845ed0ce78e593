/*
 * Stores a RegexTask as a single UTF-8 JSON file, task.json, in a Regester folder under the user's
 * application data, using Deerchao.Json serialization. LocalStorageBase supplies the path,
 * creating the folder on demand and returning null if that fails. Load returns null when the file
 * is absent or deserialization throws. Save swallows serialization and write errors.
 */
using Deerchao.Json;
using System;
using System.IO;
using System.Text;

namespace RegexStudio.Models
{
    public class TaskRepository : LocalStorageBase, IRegexTaskRepository
    {
        private readonly Encoding _encoding = Encoding.UTF8;

        public RegexTask Load()
        {
            string path = GetAppDataPath("task.json");
            if (path != null && File.Exists(path))
            {
                // The read sits outside the try block, so an I/O error here reaches the caller,
                // unlike a deserialization error.
                string content = File.ReadAllText(path, _encoding);
                try
                {
                    return JsonSerialization.FromString<RegexTask>(content);
                }
                catch
                {
                }
            }

            return null;
        }

        public void Save(RegexTask task)
        {
            string path = GetAppDataPath("task.json");
            if (path != null)
            {
                try
                {
                    string content = JsonSerialization.ToString(task);
                    File.WriteAllText(path, content, _encoding);
                }
                catch
                {
                }
            }
        }
    }

    /// <summary>
    /// 本地存储的基类
    /// </summary>
    public abstract class LocalStorageBase
    {
        /// <summary>
        /// 获取本地存储路径
        /// </summary>
        protected string GetAppDataPath(string fileName)
        {
            // This folder name differs from the RegexTester folder used by LegacyTaskRepository,
            // so the two stores never touch each other's files.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Regester");

            if (!Directory.Exists(folder))
            {
                try
                {
                    Directory.CreateDirectory(folder);
                }
                catch
                {
                    // Callers treat null as storage being unavailable and do nothing.
                    return null;
                }
            }

            return Path.Combine(folder, fileName);
        }
    }
}
