using System.Windows;
using RegexStudio.Models;
using RegexStudio.ViewModels;

namespace RegexStudio
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        RegexView _view;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // The older version's text files are read only when there is no task.json yet.
            var task = new TaskRepository().Load()
                ?? new LegacyTaskRepository().Load()
                ?? new RegexTask { Type = TaskType.Match, Pattern = "" };
            _view = new RegexView(task);
            new MainWindow { DataContext = _view }.Show();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            new TaskRepository().Save(_view.Task);
            base.OnExit(e);
        }
    }
}
