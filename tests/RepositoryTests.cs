/*
 * Points XDG_CONFIG_HOME at a fresh temporary folder for each test, so both repositories read and
 * write there. The legacy repository uses a RegexTester folder with a mode.txt file, and the JSON
 * repository writes Regester/task.json. Each test saves a Replace task whose pattern holds a quote
 * and whose options combine two flags. It then loads the task back, or damages the files first.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using RegexStudio.Models;
using Xunit;

namespace RegexStudio.Tests
{
    /// <summary>
    /// Both repositories under a temporary application-data folder; one class, so the tests that
    /// change the process's environment never run at once.
    /// </summary>
    public class RepositoryTests : IDisposable
    {
        readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// Read before the constructor overwrites it; null when unset, and setting null in Dispose
        /// removes the variable again.
        /// </summary>
        readonly string _oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public RepositoryTests()
        {
            Directory.CreateDirectory(_folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _folder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfigHome);
            Directory.Delete(_folder, true);
        }

        static RegexTask NewTask()
        {
            return new RegexTask
            {
                Type = TaskType.Replace,
                Pattern = "(\\w+)\"",
                Options = RegexOptions.IgnoreCase | RegexOptions.Multiline,
                Source = "one\" two\"",
                Replacement = "[$1]"
            };
        }

        static void AssertSameTask(RegexTask expected, RegexTask actual)
        {
            Assert.Equal(expected.Type, actual.Type);
            Assert.Equal(expected.Pattern, actual.Pattern);
            Assert.Equal(expected.Options, actual.Options);
            Assert.Equal(expected.Source, actual.Source);
            Assert.Equal(expected.Replacement, actual.Replacement);
        }

        [Fact]
        public void LegacyTaskIsSavedAndLoaded()
        {
            var task = NewTask();
            new LegacyTaskRepository().Save(task);

            AssertSameTask(task, new LegacyTaskRepository().Load());
        }

        [Fact]
        public void LegacyTaskWithoutModeFileLoadsAsNull()
        {
            new LegacyTaskRepository().Save(NewTask());
            // Removing mode.txt alone is enough to make the legacy load return null.
            File.Delete(Path.Combine(_folder, "RegexTester", "mode.txt"));

            Assert.Null(new LegacyTaskRepository().Load());
        }

        [Fact]
        public void TaskIsSavedAndLoadedAsJson()
        {
            var task = NewTask();
            new TaskRepository().Save(task);

            Assert.True(File.Exists(Path.Combine(_folder, "Regester", "task.json")));
            AssertSameTask(task, new TaskRepository().Load());
        }

        [Fact]
        public void MalformedJsonLoadsAsNull()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "Regester"));
            // JSON cut off mid-object: Load gives null instead of throwing, so App can fall back
            // to the legacy files.
            File.WriteAllText(Path.Combine(_folder, "Regester", "task.json"), "{\"Pattern\": ");

            Assert.Null(new TaskRepository().Load());
        }
    }
}
