/*
 * Keeps the edited RegexTask as the only store of values: each setter writes through to the task,
 * announces its own property, then reruns Update. Update compiles the pattern with the options and
 * rebuilds the match result and, for Replace tasks, the replaced text. Because the task itself is
 * changed, App can save Task on exit without copying anything back. The constructor runs Update
 * once, so Result is filled before the window binds to it.
 */
using System;
using System.Text.RegularExpressions;
using RegexStudio.Models;

namespace RegexStudio.ViewModels
{
    /// <summary>
    /// 主窗口的视图模型：读写一个 RegexTask，并在其任一值变化时重新计算匹配和替换结果。
    /// </summary>
    public class RegexView : ViewModelBase
    {
        readonly RegexTask _task;
        MatchResult _result;
        string _replaceResult;

        /// <summary>
        /// 初始化 RegexView 类的新实例。
        /// </summary>
        /// <param name="task">要编辑的任务。</param>
        public RegexView(RegexTask task)
        {
            _task = task;
            Update();
        }

        /// <summary>
        /// 获取编辑中的任务，它总是持有当前的值，用于保存。
        /// </summary>
        public RegexTask Task
        {
            get { return _task; }
        }

        public TaskType Type
        {
            get { return _task.Type; }
            set { _task.Type = value; OnTaskChanged("Type"); }
        }

        public string Pattern
        {
            get { return _task.Pattern; }
            set { _task.Pattern = value; OnTaskChanged("Pattern"); }
        }

        public RegexOptions Options
        {
            get { return _task.Options; }
            set { _task.Options = value; OnTaskChanged("Options"); }
        }

        public string Source
        {
            get { return _task.Source; }
            set { _task.Source = value; OnTaskChanged("Source"); }
        }

        public string Replacement
        {
            get { return _task.Replacement; }
            set { _task.Replacement = value; OnTaskChanged("Replacement"); }
        }

        /// <summary>
        /// 获取匹配结果；模式无效时为 null。
        /// </summary>
        public MatchResult Result
        {
            get { return _result; }
            private set { _result = value; RaisePropertyChanged("Result"); }
        }

        /// <summary>
        /// 获取替换后的源字符串；任务类型为 Match 或模式无效时为 null。
        /// </summary>
        public string ReplaceResult
        {
            get { return _replaceResult; }
            private set { _replaceResult = value; RaisePropertyChanged("ReplaceResult"); }
        }

        void OnTaskChanged(string propertyName)
        {
            // The edited property is announced before Update raises Result and ReplaceResult, so
            // listeners hear of the edit first.
            RaisePropertyChanged(propertyName);
            Update();
        }

        void Update()
        {
            // Both repositories may leave Source and Replacement null.
            string source = Source ?? "";
            try
            {
                // A null Pattern throws ArgumentNullException, which the catch below also takes,
                // since it derives from ArgumentException.
                var regex = new Regex(Pattern, Options);
                Result = new MatchResult(regex, source);
                // A null Replacement becomes empty, so each match is deleted: pattern a on
                // "banana" gives "bnn".
                ReplaceResult = Type == TaskType.Replace ? regex.Replace(source, Replacement ?? "") : null;
            }
            catch (ArgumentException)
            {
                // An invalid pattern or option set clears the views.
                Result = null;
                ReplaceResult = null;
            }
        }
    }
}
