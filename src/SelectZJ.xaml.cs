using System.Windows;
using System.Windows.Controls;

namespace SelviNia
{
    public delegate void SetBrushSize(int size);

    /// <summary>
    /// 选择笔粗：the chosen width is raised through _setBruchSize and the window closes.
    /// </summary>
    public partial class SelectZJ : Window
    {
        public event SetBrushSize _setBruchSize;

        public SelectZJ(double left, double top)
        {
            InitializeComponent();
            this.Left = left;
            this.Top = top;
        }

        private void Size_Click(object sender, RoutedEventArgs e)
        {
            if (_setBruchSize != null)
            {
                _setBruchSize(int.Parse((string)((Button)sender).Content));
            }
            this.Close();
        }
    }
}
