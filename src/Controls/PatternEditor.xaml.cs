using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RegexStudio.ViewModels;

namespace RegexStudio.Controls
{
	/// <summary>
	/// PatternEditor.xaml 的交互逻辑
	/// </summary>
	public partial class PatternEditor : UserControl
	{
		/// <summary>
		/// Static, so shared by every PatternEditor in the process: only the first visible editor
		/// ever takes focus, and later instances or reloads never do.
		/// </summary>
		private static bool _firstLoad = true;

		public PatternEditor()
		{
			InitializeComponent();
		}

		private void Pattern_Loaded(object sender, RoutedEventArgs e)
		{
			var txtPattern = (TextBox) sender;

			// A hidden box does not consume the one-time focus, so a later visible load can still
			// take it.
			if (txtPattern.Visibility != Visibility.Visible)
				return;

			if (!_firstLoad)
				return;

			_firstLoad = false;

			Keyboard.Focus(txtPattern);
		}

		private void Pattern_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Assumes DataContext is a RegexView; any other context throws on the cast. Pattern
			// receives the whole text of the box.
			var txtPattern = (TextBox) sender;
			((RegexView) DataContext).Pattern = txtPattern.Text;
		}
	}
}
