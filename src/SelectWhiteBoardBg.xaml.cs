/*
 * Lets the user pick a board background: a transparent entry plus each image file in a fixed
 * folder. Picking one stores its value for the board selected by mode, writes the config file at
 * once and closes the window.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace SelviNia
{
    /// <summary>
    /// 设置书写板背景：mode 0 sets the signature board's background and mode 1 the leader board's.
    /// The choice is an image from C:\签名背景图片 or transparent, and is saved at once.
    /// </summary>
    public partial class SelectWhiteBoardBg : Window
    {
        private static readonly string[] ImageTypes = { ".bmp", ".jpg", ".jpeg", ".png", ".gif" };
        private readonly int mode;

        public SelectWhiteBoardBg(int mode)
        {
            InitializeComponent();
            this.mode = mode;
            BgList.Items.Add(new ListBoxItem { Content = "透明", Tag = "Trans" });
            // Directory.GetFiles throws when the folder does not exist, so the window cannot be
            // built without it.
            foreach (string file in Directory.GetFiles("C:\\签名背景图片"))
            {
                // The extension is lower-cased, so ".JPG" matches too; files of other types are
                // left out of the list.
                if (Array.IndexOf(ImageTypes, Path.GetExtension(file).ToLowerInvariant()) >= 0)
                {
                    BgList.Items.Add(new ListBoxItem { Content = Path.GetFileName(file), Tag = Path.GetFullPath(file) });
                }
            }
        }

        private void BgList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string bg = (string)((ListBoxItem)BgList.SelectedItem).Tag;
            // Any mode other than 1 sets the signature board.
            if (mode == 1)
            {
                publicPro.LingDaoWhiteBoardbg = bg;
            }
            else
            {
                publicPro.WhiteBoardbg = bg;
            }
            SoftAdmin sa = new SoftAdmin();
            sa.SaveConfig();
            this.Close();
        }
    }
}
