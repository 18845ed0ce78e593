using System;
using System.Windows.Input;

namespace RegexStudio.ViewModels
{
    /// <summary>
    /// 将执行和可执行判断交给两个委托的命令。
    /// </summary>
    public class RelayCommand : ICommand
    {
        readonly Action<object> _execute;
        readonly Func<object, bool> _canExecute;

        /// <summary>
        /// 初始化 RelayCommand 类的新实例。
        /// </summary>
        /// <param name="execute">执行命令的委托。</param>
        /// <param name="canExecute">判断命令能否执行的委托。</param>
        public RelayCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Never raised: nothing tells the command when the answer of its can-execute delegate
        /// changes.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
