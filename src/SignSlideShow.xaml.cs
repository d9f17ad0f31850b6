using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace SelviNia
{
    /// <summary>
    /// 签名轮播：shows each saved signature in turn, with the leader signature of the same name
    /// beside it when that file exists. A click or a key closes it.
    /// </summary>
    public partial class SignSlideShow : Window
    {
        private readonly DispatcherTimer timer = new DispatcherTimer();
        private int current = 0;

        public SignSlideShow()
        {
            InitializeComponent();
            publicPro.SlideShowIsOn = 1;
            // Signatures saved since start are listed too.
            iniSlideShow initS = new iniSlideShow();
            initS.iniPic();
            ShowCurrent();

            timer.Interval = TimeSpan.FromSeconds(3);
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
            this.Closed += new EventHandler(SignSlideShow_Closed);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            current++;
            ShowCurrent();
        }

        private void ShowCurrent()
        {
            if (publicPro.SlideShowList.Count == 0) return;
            slideShow pic = publicPro.SlideShowList[current % publicPro.SlideShowList.Count];
            SignImage.Source = LoadImage(pic.FullPath);
            if (File.Exists(pic.LingDaoFullPath))
            {
                LingDaoImage.Source = LoadImage(pic.LingDaoFullPath);
                LingDaoImage.Visibility = Visibility.Visible;
            }
            else
            {
                LingDaoImage.Source = null;
                LingDaoImage.Visibility = Visibility.Collapsed;
            }
        }

        // Loaded at once, so the file is not kept open and the board can overwrite it.
        private static BitmapImage LoadImage(string path)
        {
            BitmapImage bi = new BitmapImage();
            bi.BeginInit();
            bi.CacheOption = BitmapCacheOption.OnLoad;
            bi.UriSource = new Uri(path, UriKind.Absolute);
            bi.EndInit();
            return bi;
        }

        private void SignSlideShow_Closed(object sender, EventArgs e)
        {
            timer.Stop();
            publicPro.SlideShowIsOn = 0;
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            this.Close();
        }
    }
}
