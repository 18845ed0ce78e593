/*
 * Extends the WPF TextBox so that its selection start, length, caret index and a combined TextPart
 * selection can be bound in both directions. Values pushed from a binding go through the static
 * property-changed callbacks into the TextBox's own selection. When the user changes the
 * selection, SelectionChanged fires and its handler writes the bindable properties back. The
 * _changeFromUI flag sits between the two directions so that a value written back from the UI is
 * not applied to the TextBox again. With AutoScroll set, a bound Selection change also scrolls the
 * selection into view.
 */
using System.Windows;
using System.Windows.Controls;
using RegexStudio.Models;

namespace RegexStudio.Controls
{
    public class SelectionBindingTextBox : TextBox
    {
        public static readonly DependencyProperty BindableSelectionStartProperty =
            DependencyProperty.Register("BindableSelectionStart",
                typeof(int),
                typeof(SelectionBindingTextBox),
                new PropertyMetadata(OnBindableSelectionStartChanged));

        public static readonly DependencyProperty BindableSelectionLengthProperty =
            DependencyProperty.Register("BindableSelectionLength",
                typeof(int),
                typeof(SelectionBindingTextBox),
                new PropertyMetadata(OnBindableSelectionLengthChanged));

        public static readonly DependencyProperty BindableCaretIndexProperty =
            DependencyProperty.Register("BindableCaretIndex",
                typeof(int),
                typeof(SelectionBindingTextBox),
                new PropertyMetadata(OnBindableCaretIndexChanged));

        public static readonly DependencyProperty SelectionProperty =
            DependencyProperty.Register("Selection",
                typeof(TextPart),
                typeof(SelectionBindingTextBox),
                new PropertyMetadata(OnSelectionChanged));

        /// <summary>
        /// The UI handler sets this just before writing a bindable property. The property-changed
        /// callback raised by that write sees the flag, skips copying the value back to the
        /// TextBox, and clears it. The handler only writes values that differ, so a callback does
        /// fire to clear each set.
        /// </summary>
        private bool _changeFromUI;

        public SelectionBindingTextBox()
        {
            SelectionChanged += OnSelectionChanged;
        }

        public int BindableSelectionStart
        {
            get { return (int)GetValue(BindableSelectionStartProperty); }
            set { SetValue(BindableSelectionStartProperty, value); }
        }

        public int BindableSelectionLength
        {
            get { return (int)GetValue(BindableSelectionLengthProperty); }
            set { SetValue(BindableSelectionLengthProperty, value); }
        }

        public int BindableCaretIndex
        {
            get { return (int)GetValue(BindableCaretIndexProperty); }
            set { SetValue(BindableCaretIndexProperty, value); }
        }

        public TextPart Selection
        {
            // An unset or null Selection reads as an empty TextPart at 0, so callers, including
            // the comparison in the SelectionChanged handler, never get null.
            get { return (TextPart)GetValue(SelectionProperty) ?? new TextPart(0, 0); }
            set { SetValue(SelectionProperty, value); }
        }

        public bool AutoScroll { get; set; }

        /// <summary>
        /// Applies a bound start value to the TextBox. If the change was echoed by the UI handler,
        /// it only clears _changeFromUI.
        /// </summary>
        private static void OnBindableSelectionStartChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var textBox = dependencyObject as SelectionBindingTextBox;
            if (textBox == null)
            {
                return;
            }

            if (!textBox._changeFromUI)
            {
                var val = (int)args.NewValue;
                textBox.SelectionStart = val;
            }
            else
            {
                textBox._changeFromUI = false;
            }
        }

        /// <summary>
        /// Same pattern as the start callback, applied to SelectionLength.
        /// </summary>
        private static void OnBindableSelectionLengthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var textBox = dependencyObject as SelectionBindingTextBox;
            if (textBox == null)
            {
                return;
            }

            if (!textBox._changeFromUI)
            {
                var val = (int)args.NewValue;
                textBox.SelectionLength = val;
            }
            else
            {
                textBox._changeFromUI = false;
            }
        }

        /// <summary>
        /// Same pattern again, applied to CaretIndex.
        /// </summary>
        private static void OnBindableCaretIndexChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var textBox = dependencyObject as SelectionBindingTextBox;
            if (textBox == null)
            {
                return;
            }

            if (!textBox._changeFromUI)
            {
                var val = (int)args.NewValue;
                textBox.CaretIndex = val;
            }
            else
            {
                textBox._changeFromUI = false;
            }
        }

        /// <summary>
        /// Applies a bound TextPart as start first, then length. A null value leaves the current
        /// selection as it is.
        /// </summary>
        private static void OnSelectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBox = d as SelectionBindingTextBox;
            if (textBox == null)
            {
                return;
            }

            if (!textBox._changeFromUI)
            {
                var sel = (TextPart)e.NewValue;
                if (sel != null)
                {
                    textBox.SelectionStart = sel.Start;
                    textBox.SelectionLength = sel.Length;
                    // Only selections that come from a binding scroll the view; the user's own
                    // selections do not.
                    if (textBox.AutoScroll)
                    {
                        textBox.ScrollToSelection();
                    }
                }
            }
            else
            {
                textBox._changeFromUI = false;
            }
        }

        protected void ScrollToSelection()
        {
            var line = this.GetLineIndexFromCharacterIndex(this.SelectionStart);
            var first = GetFirstVisibleLineIndex();
            var last = GetLastVisibleLineIndex();

            for (; line < first; first--)
            {
                LineUp();
            }
            for (; line > last; last++)
            {
                LineDown();
            }
        }

        /// <summary>
        /// Marking LostFocus handled stops ordinary LostFocus handlers on ancestor elements from
        /// running as the event bubbles up.
        /// </summary>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            e.Handled = true;
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Copies the TextBox's live selection into each bindable property that differs, setting
        /// _changeFromUI before each write. The flag makes the matching callback clear itself
        /// instead of applying the value again. Selection is compared by start and length, and is
        /// replaced with a new TextPart only when one of them differs.
        /// </summary>
        private void OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            if (this.BindableSelectionStart != this.SelectionStart)
            {
                _changeFromUI = true;
                this.BindableSelectionStart = this.SelectionStart;
            }
            if (this.BindableSelectionLength != this.SelectionLength)
            {
                _changeFromUI = true;
                this.BindableSelectionLength = this.SelectionLength;
            }
            if (this.BindableCaretIndex != this.CaretIndex)
            {
                _changeFromUI = true;
                this.BindableCaretIndex = this.CaretIndex;
            }
            if (this.Selection.Start != this.SelectionStart || this.Selection.Length != this.SelectionLength)
            {
                _changeFromUI = true;
                this.Selection = new TextPart(SelectionStart, SelectionLength);
            }
        }
    }
}
