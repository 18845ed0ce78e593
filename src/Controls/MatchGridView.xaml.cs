/*
 * Shows a regex match result as a grid and keeps the grid's current cell and the source text
 * selection in step, in both directions. SetResult builds the table and keeps the result in the
 * grid's Tag, where the other two paths read it back. A source position is mapped to the shortest
 * capture containing it, and that capture's cell is selected. When the user moves the current
 * cell, that group's text part goes out through the registered callback. The shared _updating flag
 * stops each direction from starting the other.
 */
using RegexStudio.Models;
using RegexStudio.ViewModels;
using System;
using System.Data;
using System.Linq;
using System.Windows.Controls;

namespace RegexStudio.Controls
{
    /// <summary>
    /// MatchGridView.xaml 的交互逻辑
    /// </summary>
    public partial class MatchGridView : UserControl, IMatchView
    {
        /// <summary>
        /// 初始化 MatchGridView 类的新实例。
        /// </summary>
        public MatchGridView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 获取视图标题。
        /// </summary>
        public string Title
        {
            get { return Properties.Resources.MatchViewModeGrid; }
        }

        /// <summary>
        /// Stays null until registered; the cell handler then reports nothing.
        /// </summary>
        private Action<TextPart> _notifySelectionChanged = null;
        /// <summary>
        /// 初始化能够将用户在视图中的选择反映到源字符串文本上索引和长度的函数。
        /// </summary>
        /// <param name="notifySelectionChanged">由用户的选择变化所导致的源字符串文本上的索引和长度发生变化时回调的函数。</param>
        public void RegisterSourceSelectionNotifier(Action<TextPart> notifySelectionChanged)
        {
            _notifySelectionChanged = notifySelectionChanged;
        }

        /// <summary>
        /// 通知视图更新结果。
        /// </summary>
        /// <param name="result">将要用于更新视图的匹配结果。</param>
        public void SetResult(MatchResult result)
        {
            // Clearing Tag as well makes both selection handlers find no result and return early.
            if (result == null)
            {
                _grid.ItemsSource = null;
                _grid.Tag = null;
                return;
            }

            // A row for each match and a column for each group name. Sorting is off, so a cell's
            // row and column positions index Matches and each match's Groups.
            var table = new DataTable();
            foreach (var name in result.GroupNames)
                table.Columns.Add(name);
            foreach (var match in result.Matches)
                table.Rows.Add(match.Groups.Select(x => (object)x.Value).ToArray());

            _grid.ItemsSource = table.DefaultView;
            // Kept so that grid positions can later be mapped back to matches and groups.
            _grid.Tag = result;
        }

        /// <summary>
        /// True only while one direction of syncing is running.
        /// </summary>
        private bool _updating = false;
        /// <summary>
        /// 通知视图，由用户的选择变化所导致的源字符串文本上的索引和长度发生变化。
        /// </summary>
        /// <param name="part">源字符串文本上索引和长度。</param>
        public void OnSourceSelectionChanged(TextPart part)
        {
            if (_updating)
                return;

            var result = _grid.Tag as MatchResult;
            if (result == null)
                return;

            var capture = result.FindCaptureInSource(part.Start);
            if (capture == null)
                return;

            // The first row whose Groups contains the capture's group is selected, at that group's
            // column.
            for (int row = 0; row < result.Matches.Length; row++)
            {
                int column = Array.IndexOf(result.Matches[row].Groups, capture.Group);
                if (column < 0)
                    continue;

                // Moving the current cell raises CurrentCellChanged; the flag keeps it from being
                // reported back as a user selection.
                var cell = new DataGridCellInfo(_grid.Items[row], _grid.Columns[column]);
                _updating = true;
                try
                {
                    _grid.CurrentCell = cell;
                    _grid.SelectedCells.Clear();
                    _grid.SelectedCells.Add(cell);
                    _grid.ScrollIntoView(cell.Item, cell.Column);
                }
                finally
                {
                    _updating = false;
                }
                return;
            }
        }

        private void _grid_CurrentCellChanged(object sender, EventArgs e)
        {
            if (_updating)
                return;

            var result = _grid.Tag as MatchResult;
            var cell = _grid.CurrentCell;
            if (result == null || !cell.IsValid)
                return;

            // Row and column indexes map straight onto the result because of the layout built in
            // SetResult. For example, a cell in the second row and third column gives
            // Matches[1].Groups[2].
            var group = result.Matches[_grid.Items.IndexOf(cell.Item)].Groups[_grid.Columns.IndexOf(cell.Column)];
            // If the callback moves the source selection and OnSourceSelectionChanged is called
            // back, that call returns at once.
            _updating = true;
            try
            {
                if (_notifySelectionChanged != null)
                    _notifySelectionChanged(group.Part);
            }
            finally
            {
                _updating = false;
            }
        }
    }
}
