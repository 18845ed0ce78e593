/*
 * Hosts the grid, tree and text match views in tabs and keeps them in step. Setting Result pushes
 * the new match result into every view. A view reports a user selection through the notifier
 * registered here at construction, which sets SourceSelection. Its change callback then forwards
 * that part to every view, including the one that reported it, so each view relies on its own
 * guard to ignore the echo. F6 cycles through the tabs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using RegexStudio.ViewModels;
using RegexStudio.Models;
using System.Windows.Input;

namespace RegexStudio.Controls
{
    /// <summary>
    /// MatchResultView.xaml 的交互逻辑
    /// </summary>
    public partial class MatchResultView : UserControl
    {
        /// <summary>
        /// 对外公开的、唯一的用于设置或获取正在显示的匹配结果的依赖属性。
        /// </summary>
        public static readonly DependencyProperty ResultProperty = DependencyProperty.Register("Result", typeof(MatchResult), typeof(MatchResultView),
            new PropertyMetadata(new PropertyChangedCallback(OnResultChanged)));

        /// <summary>
        /// 初始化 MatchResultView 类的新实例。
        /// </summary>
        public MatchResultView()
        {
            InitializeComponent();

            // 初始化切换视图命令。
            SwitchResultView = new RelayCommand((object parameter) =>
            {
                // Advances to the next tab and wraps to the first. With three tabs, index 2
                // becomes 3 and then 0; with no tab selected, -1 becomes 0.
                int selectedIndex = _tab.SelectedIndex;
                selectedIndex += 1;
                if (selectedIndex >= _tab.Items.Count)
                    selectedIndex = 0;
                // Guards the empty case: with no tabs, the wrapped index 0 is not below a count of
                // 0, so the selection is left alone.
                if (selectedIndex < _tab.Items.Count)
                    _tab.SelectedIndex = selectedIndex;
            },
            (object parameter) => true);

            // 将切换视图命令绑定到快捷键。
            RegisterAppShortcutKeysBehavior.Register(new InputBindingCollection()
            {
                new InputBinding(SwitchResultView,new KeyGesture(Key.F6))
            }, this);

            // Views are set up only after InitializeComponent has created the named child
            // controls, so the fields used here already hold them.
            Views = new IMatchView[] { _grid, _tree, _text };
            foreach (var view in Views)
                InitializeView(view);
        }

        /// <summary>
        /// 获取正在显示的所有视图。
        /// </summary>
        public IMatchView[] Views { get; }

        /// <summary>
        /// 获取或设置正在显示的匹配结果。
        /// </summary>
        public MatchResult Result
        {
            get { return (MatchResult)GetValue(ResultProperty); }
            set { SetValue(ResultProperty, value); }
        }

        /// <summary>
        /// Result 依赖属性的属性值更改时发生。
        /// </summary>
        /// <param name="d">依赖属性的载入。</param>
        /// <param name="e">事件数据。</param>
        static void OnResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as MatchResultView;
            if (d == null)
                return;

            foreach (var v in view.Views)
                v.SetResult(e.NewValue as MatchResult);
        }

        /// <summary>
        /// 对外公开的、唯一的用于设置或获取由用户选择的源字符串文本片断的依赖属性。
        /// </summary>
        public static readonly DependencyProperty SourceSelectionProperty = DependencyProperty.Register("SourceSelection", typeof(TextPart), typeof(MatchResultView),
            new PropertyMetadata(new PropertyChangedCallback(OnSourceSelectionChanged)));

        /// <summary>
        /// 获取或设置由用户在正在显示的匹配结果中选择的源字符串文本片断。
        /// </summary>
        public TextPart SourceSelection
        {
            get { return (TextPart)GetValue(SourceSelectionProperty); }
            set { SetValue(SourceSelectionProperty, value); }
        }

        /// <summary>
        /// SourceSelection 依赖属性的属性值更改时发生。
        /// </summary>
        /// <param name="d">依赖属性的载入。</param>
        /// <param name="e">事件数据。</param>
        static void OnSourceSelectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as MatchResultView;
            if (d == null)
                return;

            // Fans the part out to every view; the view whose notifier set this value also
            // receives it back here.
            foreach (var v in view.Views)
                v.OnSourceSelectionChanged((TextPart)e.NewValue);
        }

        void InitializeView(IMatchView view)
        {
            // Every view gets the same notifier, so a selection made in any of them lands in the
            // single SourceSelection property.
            view.RegisterSourceSelectionNotifier(p =>
            {
                SourceSelection = p;
            });
        }

        /// <summary>
        /// 获取切换视图命令。
        /// </summary>
        RelayCommand SwitchResultView { get; }
    }
}
