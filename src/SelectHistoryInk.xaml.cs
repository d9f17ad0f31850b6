using System.Windows;
using System.Windows.Controls;

namespace SelviNia
{
    public delegate void OpenPen(string fileName);

    /// <summary>
    /// Lists the saved signatures; the chosen one's full path is raised through _openOpen and the
    /// window closes.
    /// </summary>
    public partial class SelectHistoryInk : Window
    {
        public event OpenPen _openOpen;

        public SelectHistoryInk()
        {
            InitializeComponent();
            iniSlideShow initS = new iniSlideShow();
            initS.iniPic();
            foreach (slideShow pic in publicPro.SlideShowList)
            {
                InkList.Items.Add(new ListBoxItem { Content = pic.Name, Tag = pic.FullPath });
            }
        }

        private void InkList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_openOpen != null)
            {
                _openOpen((string)((ListBoxItem)InkList.SelectedItem).Tag);
            }
            this.Close();
        }
    }
}
