using System;
using System.Text;
using System.Windows.Controls;
using System.Windows;
using System.IO;

namespace RegexStudio.Controls
{
    // SourceEditor 类提供允许检验源字符串的能力
    public class SourceEditor : SelectionBindingTextBox
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SourceEditor" /> class.
        /// 初始化 SourceEditor 类的新实例。
        /// </summary>
        public SourceEditor()
        {
            // Keeps the selection visible while focus is in a result view, which is where synced
            // selections come from.
            IsInactiveSelectionHighlightEnabled = true;
            AcceptsReturn = true;
            AcceptsTab = true;
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            AutoScroll = true;
        }

        protected override void OnPreviewDragOver(DragEventArgs e)
        {
            // Marking the preview as handled keeps the text box's own drag handling from refusing
            // file data, so OnDrop is reached.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Handled = true;
            }
            base.OnPreviewDragOver(e);
        }
        protected override void OnDrop(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                String[] files = e.Data.GetData(DataFormats.FileDrop) as String[];
                string strText = "";
                try
                {
                    foreach (var file in files)
                    {
                        // Encoding.Default is the system ANSI code page. A byte order mark in the file
                        // overrides it.
                        using (StreamReader sr = new StreamReader(file, Encoding.Default, true))
                        {
                            String content = sr.ReadToEnd();
                            // Files are joined in drop order with no separator, and the result
                            // replaces the whole text. A folder or a file that can't be read is
                            // reported and leaves Text as it was.
                            strText = strText + content;
                        }
                    }
                    this.Text = strText;
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    MessageBox.Show(ex.Message);
                }
                e.Handled = true;
            }
            base.OnDrop(e);
        }
    }
}
