/*
 * A WPF window whose code-behind only loads its markup-defined layout and closes the window when
 * the exit click handler runs.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace SelviNia
{
    /// <summary>
    /// Interaction logic for HandWriteBoard.xaml
    /// </summary>
    public partial class HandWriteBoard : Window
    {
        public HandWriteBoard()
        {
            // Builds the controls declared in the XAML, so it must run before any named element is
            // used.
            InitializeComponent();
        }

        private void ExitWin_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }

}
