/*
 * Builds a WPF header that lays out a label and an "X" button side by side in a horizontal
 * StackPanel. The button has a transparent background and no border, so only the light gray glyph
 * shows. Both fields are internal, so code in this assembly can reach them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace UtilityLib
{
    public class CloseableHeader : UserControl
    {
        internal Label lblTitle;
        internal Button btnClose;

        public CloseableHeader()
        {
            lblTitle = new Label();
            btnClose = new Button
            {
                Content = "X",
                Foreground = Brushes.LightGray,
                Background = Brushes.Transparent,
                BorderThickness = new Thickness(0),
                VerticalAlignment = VerticalAlignment.Center
            };
            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(lblTitle);
            panel.Children.Add(btnClose);
            Content = panel;
        }
    }
}
