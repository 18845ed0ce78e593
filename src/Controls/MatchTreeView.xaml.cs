/*
 * Shows a match result as a tree of matches, their groups and each group's captures.
 * CaptureTreeNode.Populate builds the tree, which is bound through the tree's DataContext, and the
 * result is kept in the tree's Tag. A source selection is mapped to a capture by its start
 * position and then searched for in the tree, expanding the ancestors of the node found and
 * selecting it. A user's tree selection reports the chosen item's source part through the
 * registered notifier. The shared _updating flag stops each direction from triggering the other.
 */
using RegexStudio.Models;
using RegexStudio.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace RegexStudio.Controls
{
    /// <summary>
    /// MatchTreeView.xaml 的交互逻辑
    /// </summary>
    public partial class MatchTreeView : UserControl, IMatchView
    {
        /// <summary>
        /// 初始化 MatchTreeView 类的新实例。
        /// </summary>
        public MatchTreeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 获取视图标题。
        /// </summary>
        public string Title
        {
            get { return Properties.Resources.MatchViewModeTree; }
        }

        private Action<TextPart> _notifySelectionChanged = null;
        /// <summary>
        /// 初始化能够将用户在视图视图中的选择反映到源字符串文本上的索引和长度的函数。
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
            if (result == null)
            {
                // Clearing the Tag makes OnSourceSelectionChanged return early until a new result
                // is set.
                _tree.DataContext = null;
                _tree.Tag = null;
                return;
            }

            // A fresh node tree is built for each result, so expansion and selection state from
            // the previous result is not carried over.
            _tree.DataContext = CaptureTreeNode.Populate(result);
            _tree.Tag = result;
        }

        private bool _updating = false;
        /// <summary>
        /// 通知视图，由用户的选择变化所导致的源字符串文本上的索引和长度发生变化。
        /// </summary>
        /// <param name="part">源字符串文本上索引和长度。</param>
        public void OnSourceSelectionChanged(TextPart part)
        {
            if (_updating)
                return;

            var result = _tree.Tag as MatchResult;
            if (result == null)
                return;

            // Only the start of the part is used; a position that falls in no capture leaves the
            // tree as it is.
            var capture = result.FindCaptureInSource(part.Start);
            if (capture == null)
                return;

            var nodes = _tree.Items.Cast<CaptureTreeNode>();

            // Setting IsSelected on a node can change the tree's selected item, so the flag keeps
            // _tree_SelectedItemChanged from reporting that change back.
            _updating = true;

            try
            {
                SelectNode(nodes, capture);
            }
            finally
            {
                _updating = false;
            }
        }

        /// <summary>
        /// Searches depth first in display order and returns the first node whose Item is the
        /// capture. Expansion and selection happen as the recursion unwinds: the found node is
        /// marked selected and each ancestor on the way up is expanded. For a capture under Match
        /// #2, Group #1, both that group node and that match node end up expanded.
        /// </summary>
        CaptureTreeNode SelectNode(IEnumerable<CaptureTreeNode> nodes, RegexCapture capture)
        {
            foreach (var node in nodes)
            {
                if (node.Item == capture)
                    return node;

                // Capture nodes keep a null Children array, which ends the recursion at the third
                // level.
                if (node.Children != null)
                {
                    var found = SelectNode(node.Children, capture);
                    if (found != null)
                    {
                        node.IsExpanded = true;
                        found.IsSelected = true;
                        return found;
                    }
                }
            }
            return null;
        }

        private void _tree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (_updating)
                return;

            // Ignores a cleared selection, where the new value is null.
            var node = e.NewValue as CaptureTreeNode;
            if (node == null)
                return;

            // The notifier ends up calling OnSourceSelectionChanged on this view; the flag makes
            // that call return at once.
            _updating = true;
            try
            {
                if (_notifySelectionChanged != null)
                    _notifySelectionChanged(node.Item.Part);
            }
            finally
            {
                _updating = false;
            }            
        }
    }

    /// <summary>
    /// 正则匹配结果树节点。
    /// </summary>
    public class CaptureTreeNode : ViewModels.ViewModelBase
    {
        /// <summary>
        /// 正则表达式匹配项。
        /// </summary>
        readonly MatchItem _item;
        /// <summary>
        /// 子节点集合。
        /// </summary>
        CaptureTreeNode[] _children = null;
        /// <summary>
        /// 节点标题。
        /// </summary>
        string _title;
        /// <summary>
        /// 是否处于选中状态。
        /// </summary>
        bool _isSelected;
        /// <summary>
        /// 是否已展开。
        /// </summary>
        bool _isExpanded;

        /// <summary>
        /// 初始化 CaptureTreeNode 类的新实例。
        /// </summary>
        /// <param name="item">正则匹配项。</param>
        /// <param name="title">节点标题。</param>
        private CaptureTreeNode(MatchItem item, string title)
        {
            // The constructor is private, so nodes come only from Populate, which fills _children
            // through object initializers.
            _item = item;
            _title = title;
        }

        /// <summary>
        /// 获取节点标题。
        /// </summary>
        public string Title { get { return _title; } }

        /// <summary>
        /// 获取正则表达式匹配项。
        /// </summary>
        public MatchItem Item { get { return _item; } }

        /// <summary>
        /// 获取或设置一个值，该值指示该节点是否处于选中状态。
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            // Raises the change notification only when the value actually changes, so SelectNode
            // marking the same node selected again sends no second notification.
            set { if (_isSelected != value) { _isSelected = value; RaisePropertyChanged("IsSelected"); } }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示节点是否已展开。
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { if (_isExpanded != value) { _isExpanded = value; RaisePropertyChanged("IsExpanded"); } }
        }

        /// <summary>
        /// 获取该节点的子节点集合。
        /// </summary>
        public CaptureTreeNode[] Children { get { return _children; } }

        /// <summary>
        /// 利用正则表达式匹配结果填充视图的树状数据结构。
        /// </summary>
        /// <param name="result">正则表达式匹配结果。</param>
        /// <returns>由树状数据结构构成的节点集合。</returns>
        public static CaptureTreeNode[] Populate(MatchResult result)
        {
            // Builds one root node per match, with titles counted from 1: the third match becomes
            // "Match #3".
            var matches = result.Matches;
            var rootNodes = new CaptureTreeNode[matches.Length];
            for (int i = 0; i < matches.Length; i++)
            {
                var match = matches[i];
                var matchNode = new CaptureTreeNode(match, $"Match #{i + 1}")
                {
                    _children = new CaptureTreeNode[match.Groups.Length]
                };

                for (int j = 0; j < match.Groups.Length; j++)
                {
                    var group = match.Groups[j];
                    // A group whose name is its number as text is titled like "Group #1"; a named
                    // group shows both, such as "Group #2(year)".
                    var groupTitle = group.Name == group.Number.ToString() ? $"Group #{group.Name}" : $"Group #{group.Number}({group.Name})";
                    var groupNode = new CaptureTreeNode(group, groupTitle)
                    {
                        _children = new CaptureTreeNode[group.Captures.Length]
                    };

                    for (int k = 0; k < group.Captures.Length; k++)
                    {
                        // Capture titles restart at 1 inside each group.
                        var captureNode = new CaptureTreeNode(group.Captures[k], $"Capture #{k + 1}");
                        groupNode._children[k] = captureNode;
                    }

                    matchNode._children[j] = groupNode;
                }
                rootNodes[i] = matchNode;
            }
            // Arrays are sized from the match, group and capture counts, so a result with no
            // matches yields an empty array rather than null.
            return rootNodes;
        }

        /// <summary>
        /// 返回视图显示文本。
        /// </summary>
        /// <returns>显示文本。</returns>
        public override string ToString()
        {
            // Returns the title, so a node shown as plain text displays its title.
            return _title;
        }
    }
}
