/*
 * A tab item whose header is a CloseableHeader with a title label and a close button. The
 * constructor installs that header and wires the button and label events. The other members cast
 * Header back to CloseableHeader, so they throw if Header is replaced with anything else.
 * Selecting the tab makes the title bold and unselecting makes it regular. The close button
 * removes the tab from its parent TabControl only while more than one item remains, and turns red
 * on hover only in that same case.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using System.Windows.Media;

namespace UtilityLib
{
    public class CloseableTabItem : TabItem
    {
        /// <summary>
        /// Truncation limit used by Title; zero or less turns truncation off.
        /// </summary>
        public int MaxLength { get; set; }

        public CloseableTabItem()
        {
            CloseableHeader closableHeader = new CloseableHeader();

            Header = closableHeader;
            closableHeader.btnClose.MouseEnter += btnClose_MouseEnter;
            closableHeader.btnClose.MouseLeave += btnClose_MouseLeave;
            closableHeader.btnClose.Click += btnClose_Click;
            closableHeader.lblTitle.SizeChanged += lblTitle_SizeChanged;
        }

        public string Title
        {
            set
            {
                // With MaxLength 5, "Reports" becomes "Repor...", so the shown text can be up to
                // three characters longer than MaxLength.
                if (!string.IsNullOrEmpty(value) && MaxLength > 0 && value.Length > MaxLength)
                {
                    value = value.Substring(0, MaxLength) + "...";
                }

                ((CloseableHeader)Header).lblTitle.Content = value;
            }
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            ((CloseableHeader)Header).lblTitle.FontWeight = System.Windows.FontWeights.Bold;
        }
        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);
            ((CloseableHeader)Header).lblTitle.FontWeight = System.Windows.FontWeights.Regular;
        }
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
        }
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
        }

        void btnClose_MouseEnter(object sender, MouseEventArgs e)
        {
            // Expects the tab's Parent to be a TabControl; the hover colour changes only when
            // closing would be allowed.
            var tabControl = Parent as TabControl;
            if (tabControl.Items.Count > 1)
            {
                ((CloseableHeader)Header).btnClose.Foreground = Brushes.Red;
            }
        }

        /// <summary>
        /// Resets to light gray whatever the tab count, undoing the red set on enter.
        /// </summary>
        void btnClose_MouseLeave(object sender, MouseEventArgs e)
        {
            ((CloseableHeader)Header).btnClose.Foreground = Brushes.LightGray;
        }

        void btnClose_Click(object sender, RoutedEventArgs e)
        {
            var tabControl = Parent as TabControl;
            // The count check keeps the last remaining tab from being closed.
            if (tabControl.Items.Count > 1)
            {
                tabControl.Items.Remove(this);
            }
        }

        void lblTitle_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }
    }
}
