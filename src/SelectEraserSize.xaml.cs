/*
 * A small eraser-size picker placed at the screen position the caller gives. A clicked button's
 * caption is parsed as the size and passed to any subscriber, then the window closes.
 */
using System.Windows;
using System.Windows.Controls;

namespace SelviNia
{
    public delegate void GetEraserSize(int size);

    /// <summary>
    /// 选择橡皮大小：the chosen size is raised through _getEraseSize and the window closes.
    /// </summary>
    public partial class SelectEraserSize : Window
    {
        public event GetEraserSize _getEraseSize;

        public SelectEraserSize(double left, double top)
        {
            InitializeComponent();
            this.Left = left;
            this.Top = top;
        }

        private void Size_Click(object sender, RoutedEventArgs e)
        {
            if (_getEraseSize != null)
            {
                // Each button's Content must be a string of digits; otherwise the cast or
                // int.Parse throws.
                _getEraseSize(int.Parse((string)((Button)sender).Content));
            }
            this.Close();
        }
    }
}
