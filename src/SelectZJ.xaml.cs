/*
 * A brush-width picker placed at the screen position the caller gives. A clicked button's caption
 * is parsed as the width and passed to any subscriber, then the window closes.
 */
using System.Windows;
using System.Windows.Controls;

namespace SelviNia
{
    public delegate void SetBrushSize(int size);

    /// <summary>
    /// 选择笔粗：the chosen width is raised through _setBrushSize and the window closes.
    /// </summary>
    public partial class SelectZJ : Window
    {
        public event SetBrushSize _setBrushSize;

        public SelectZJ(double left, double top)
        {
            InitializeComponent();
            this.Left = left;
            this.Top = top;
        }

        private void Size_Click(object sender, RoutedEventArgs e)
        {
            if (_setBrushSize != null)
            {
                // Each button's Content must be a string of digits; otherwise the cast or
                // int.Parse throws.
                _setBrushSize(int.Parse((string)((Button)sender).Content));
            }
            this.Close();
        }
    }
}
