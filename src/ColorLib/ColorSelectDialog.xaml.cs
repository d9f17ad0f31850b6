using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SelviNia.ColorLib
{
    /// <summary>
    /// Modal colour picker: a picked colour is in SelectedColor and the dialog returns true;
    /// 取消 or closing returns false.
    /// </summary>
    public partial class ColorSelectDialog : Window
    {
        public ColorSelectDialog()
        {
            InitializeComponent();
        }

        public Color SelectedColor { get; private set; }

        private void Color_Click(object sender, RoutedEventArgs e)
        {
            SelectedColor = ((SolidColorBrush)((Button)sender).Background).Color;
            this.DialogResult = true;
        }
    }
}
