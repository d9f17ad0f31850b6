using System.Windows;

namespace SelviNia
{
    /// <summary>
    /// Tells that the signature was saved.
    /// </summary>
    public partial class SaveWin : Window
    {
        public SaveWin()
        {
            InitializeComponent();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
