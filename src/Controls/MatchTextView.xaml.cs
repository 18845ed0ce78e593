/*
 * Shows a match result as tab-separated text: a header line of group names, then one line per
 * match with each group's value in name order. SetResult also builds a map from each value's span
 * in this text to its group and stores it in the text box's Tag. Selection changes in both
 * directions are translated through that map. The _updating flag blocks re-entry, so a selection
 * applied from the source isn't reported back, and a reported selection isn't applied again when
 * it echoes back.
 */
using RegexStudio.Models;
using RegexStudio.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;

namespace RegexStudio.Controls
{
    /// <summary>
    /// MatchTextView.xaml 的交互逻辑
    /// </summary>
    public partial class MatchTextView : UserControl, IMatchView
    {
        /// <summary>
        /// 初始化 MatchTextView 类的新实例。
        /// </summary>
        public MatchTextView()
        {
            InitializeComponent();
            // Starts with empty text so the binding has a value before any result arrives.
            _textbox.DataContext = new Text() { Value = "" };
        }

        /// <summary>
        /// 获取视图标题。
        /// </summary>
        public string Title
        {
            get { return Properties.Resources.MatchViewModeText; }
        }

        private Action<TextPart> _notifySelectionChanged = null;
        /// <summary>
        /// 初始化能够将用户在视图视图中的选择反映到源字符串文本上索引和长度的函数。
        /// </summary>
        /// <param name="notifySelectionChanged">由用户的选择变化所导致的源字符串文本上的索引和长度发生变化时回调的函数。</param>
        public void RegisterSourceSelectionNotifier(Action<TextPart> notifySelectionChanged)
        {
            _notifySelectionChanged = notifySelectionChanged;
        }

        private bool _updating = false;
        /// <summary>
        /// 通知视图更新结果。
        /// </summary>
        /// <param name="result">将要用于更新视图的匹配结果。</param>
        public void SetResult(ViewModels.MatchResult result)
        {
            if (result == null)
            {
                // A null result clears the text and drops the map, which makes both selection
                // handlers return early.
                _textbox.DataContext = new Text() { Value = "" };
                _textbox.Tag = null;
                return;
            }

            var groupNames = result.GroupNames;
            var sb = new StringBuilder();
            sb.AppendLine(String.Join("\t", groupNames));

            var map = new GroupMap() { Items = new List<GroupMapItem>(), Result = result };

            foreach (var match in result.Matches)
            {
                foreach (var name in groupNames)
                {
                    // First throws if a match has no group with one of the header names, so every
                    // match must carry every name in result.GroupNames.
                    var group = match.Groups.First(x => x.Name == name);

                    // The span is recorded before appending, so Start is the value's offset in the
                    // display text. With names 0 and 1, a two-character line break and values "ab"
                    // and "a", the header takes 5 characters. Group 0 then maps to (5, 2), and
                    // group 1, after "ab\t", maps to (8, 1).
                    map.Items.Add(new GroupMapItem() { Part = new TextPart(sb.Length, group.Length), Group = group });

                    sb.Append(group.Value);
                    sb.Append('\t');
                }
                // Drops the tab after the last value, so each line ends with a value before its
                // line break.
                sb.Length = sb.Length - 1;
                sb.AppendLine();
            }

            _textbox.DataContext = new Text() { Value = sb.ToString() };
            _textbox.Tag = map;
        }

        /// <summary>
        /// 通知视图，由用户的选择变化所导致的源字符串文本上的索引和长度发生变化。
        /// </summary>
        /// <param name="part">源字符串文本上索引和长度。</param>
        public void OnSourceSelectionChanged(Models.TextPart part)
        {
            // Set while this view is itself reporting a selection, so the echo from the hosting
            // view stops here.
            if (_updating)
                return;

            var map = _textbox.Tag as GroupMap;
            if (map == null)
                return;

            // Only the start of the source part is used to find the capture.
            var capture = map.Result.FindCaptureInSource(part.Start);
            if (capture == null)
                return;

            var group = capture.Group;
            // Maps the capture's group back to its first span in the text; a group with no span
            // leaves the selection unchanged.
            var item = map.Items.FirstOrDefault(x => x.Group == group);
            if (item != null)
            {
                // Each assignment can raise the text box's selection change, so both are wrapped
                // to keep the handler below from reporting these programmatic moves back to the
                // source.
                _updating = true;
                try
                {
                    _textbox.SelectionStart = item.Part.Start;
                }
                finally
                {
                    _updating = false;
                }

                _updating = true;
                try
                {
                    _textbox.SelectionLength = item.Part.Length;
                }
                finally
                {
                    _updating = false;
                }
            }
        }

        private void _textbox_SelectionChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_updating)
                return;

            var map = _textbox.Tag as GroupMap;
            if (map == null)
                return;

            // The caret, not the selection range, picks the item: the first span whose Contains
            // accepts the caret index.
            var item = map.Items.FirstOrDefault(x => x.Part.Contains(_textbox.CaretIndex));
            if (item != null)
            {
                // The notifier sets the host's SourceSelection, which calls
                // OnSourceSelectionChanged on this view synchronously; the flag makes that call
                // return at once.
                _updating = true;
                try
                {
                    if (_notifySelectionChanged != null)
                        _notifySelectionChanged(item.Group.Part);
                }
                finally
                {
                    _updating = false;
                }
            }
        }

        /// <summary>
        /// Ties the display spans to the result they were built from; Result is kept for the
        /// FindCaptureInSource lookup.
        /// </summary>
        class GroupMap
        {
            public List<GroupMapItem> Items { get; set; }
            public MatchResult Result { get; set; }
        }

        class GroupMapItem
        {
            public TextPart Part { get; set; }
            public RegexGroup Group { get; set; }
        }
    }

    public class Text
    {
        public string Value { get; set; }
    }
}
