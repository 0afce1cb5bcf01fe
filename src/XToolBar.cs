/*
 * Three WPF controls: a toolbar locked in its tray whose overflow area is hidden once it loads,
 * and a text box and a combo box that accept only digits. The two numeric controls filter typed
 * text through OnPreviewTextInput. They filter pasted text through a pasting handler that cancels
 * non-string data and strings that are not all digits. Only 0 to 9 pass, so signs and separators
 * are rejected, and the resulting number is never range-checked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;

namespace UtilityLib
{
    public class XToolBar : ToolBar
    {
        public XToolBar()
        {
            //Param the Up-to-Down (margin)
            ToolBarTray.SetIsLocked(this, true);
            // Negative side margins extend the toolbar past its slot by 2 pixels on the left and
            // 10 on the right.
            Margin = new Thickness(-2, 0, -10, 0);
            VerticalAlignment = VerticalAlignment.Center;
            // Template parts exist only once the control is loaded, so the overflow grid is looked
            // up in the Loaded handler.
            this.Loaded += new RoutedEventHandler(XToolBar_Loaded);
        }

        private void XToolBar_Loaded(object sender, RoutedEventArgs e)
        {
            //Remarks code when need overflow
            FrameworkElement overflowGrid = Template.FindName("OverflowGrid", this) as FrameworkElement;
            // A template without an element named OverflowGrid leaves the toolbar unchanged.
            if (overflowGrid != null)
            {
                overflowGrid.Visibility = Visibility.Collapsed;
            }
        }
    }

    public class IntegerBox : TextBox
    {
        public IntegerBox()
        {
            Width = 40;
            TextAlignment = TextAlignment.Right;
            DataObject.AddPastingHandler(this, new DataObjectPastingEventHandler(OnPasting));
        }
        private void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                String text = (String)e.DataObject.GetData(typeof(String));
                // The whole pasted string must be digits; a single other character cancels the
                // entire paste.
                if (!IsTextAllowed(text))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (!IsTextAllowed(e.Text))
            {
                // Marking the input handled stops these characters from being inserted.
                e.Handled = true;
            }
            base.OnPreviewTextInput(e);
        }
        private bool IsTextAllowed(string text)
        {
            // Empty text fails as well, because + needs at least one digit.
            return new Regex("^[0-9]+$").IsMatch(text);
        }
    }

    /// <summary>
    /// Applies the same digit-only typing and pasting filter as IntegerBox to a ComboBox.
    /// </summary>
    public class IntComboBox : ComboBox
    {
        public IntComboBox()
        {
            Width = 50;
            DataObject.AddPastingHandler(this, new DataObjectPastingEventHandler(OnPasting));
        }
        private void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                String text = (String)e.DataObject.GetData(typeof(String));
                if (!IsTextAllowed(text)) { e.CancelCommand(); }
            }
            else { e.CancelCommand(); }
        }
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (!IsTextAllowed(e.Text)) { e.Handled = true; }
            base.OnPreviewTextInput(e);
        }
        private bool IsTextAllowed(string text)
        {
            return new Regex("^[0-9]+$").IsMatch(text);
        }
    }
}
