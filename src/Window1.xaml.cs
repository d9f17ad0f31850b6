/*
 * Runs a small topmost tool window that keeps one instance per process name. If another instance
 * is already running, the constructor brings that instance's window forward and closes itself.
 * Otherwise it creates fixed folders, loads settings through helper classes and places itself at
 * the bottom right of the primary screen. Once the window has loaded, a one-shot five-second timer
 * opens the SignSlideShow window, and a 500 ms timer polls the static iStatus to open the writing
 * board. Buttons open other windows, start external programs, or run a PowerPoint slide show
 * through COM, holding the presentation in fields that later slide steps use.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

using Microsoft.Win32;

using Microsoft.Office.Core;

using Microsoft.Office.Interop.PowerPoint;

using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

using System.Management;
using System.Drawing.Imaging;
using SelviNia.Action;
using System.Drawing;
using SelviNia.ColorLib;
using System.Windows.Interop;

namespace SelviNia
{
    /// <summary>
    /// Window1.xaml 的交互逻辑
    /// </summary>
    public partial class Window1 : Window
    {
        private delegate void OApp();
        /// <summary>
        /// Lets OpenPPTfile be queued on the dispatcher with the dialog passed in an array
        /// argument.
        /// </summary>
        private delegate void oFile(Microsoft.Win32.OpenFileDialog[] oFF);

        private const int SW_HIDE = 0;
        private const int SW_SHOWNORMAL = 1;
        private const int SW_SHOWMINIMIZED = 2;
        private const int SW_SHOWMAXIMIZED = 3;
        private const int SW_SHOWNOACTIVATE = 4;
        private const int SW_RESTORE = 9;
        /// <summary>
        /// Standard ShowWindow command codes; SW_RESTORE brings a minimized window back to normal
        /// size.
        /// </summary>
        private const int SW_SHOWDEFAULT = 10;

        [DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("User32.dll", EntryPoint = "ShowWindowAsync")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("User32.dll", EntryPoint = "IsIconic")]
        private static extern bool IsIconic(IntPtr hWnd);

        /// <summary>
        /// Polled every 500 ms by checkStatus_Tick; a value of 1 or 2 opens the writing board once
        /// and is reset to 0.
        /// </summary>
        private static int iStatus = 0;
        /// <summary>
        /// Guards against a second writing board from this window; StartWriting sets it and
        /// pp_Closed clears it.
        /// </summary>
        private bool AlreadyOpenWriting = false;

        /// <summary>
        /// Cleared whenever a SignSlideShow window is opened here and set again when that window
        /// closes.
        /// </summary>
        private bool CanAcceptSensors = false;

        /// <summary>
        /// These stay null until OpenPPTfile succeeds; pp__getppt dereferences objPres to step
        /// slides.
        /// </summary>
        private Microsoft.Office.Interop.PowerPoint.Application oPPT = null;
        private Presentations objPresSet;
        private Microsoft.Office.Interop.PowerPoint.Presentation objPres;
        /// <summary>
        /// One-shot: timer1_Tick stops it on its first tick.
        /// </summary>
        private DispatcherTimer timer;

        private DispatcherTimer checkStatus;

        public Window1()
        {
            string name = Process.GetCurrentProcess().ProcessName;
            Process[] oldPro = Process.GetProcessesByName(name);
            // GetProcessesByName includes this process, so more than one entry means another
            // instance exists.
            if (oldPro.Length > 1)
            {
                Process mPro = Process.GetCurrentProcess();
                int k = 0;
                //第一个
                if (oldPro[0].Id == mPro.Id) k = 1;
                IntPtr windobj = oldPro[k].MainWindowHandle;//获取开启窗口的进程句柄
                if (IsIconic(windobj))//判断窗口是否是最小化的
                {
                    ShowWindowAsync(windobj, SW_RESTORE);//设定其为正常大小显示
                }
                SetForegroundWindow(windobj);//设定上面检索到的窗口为活动窗口（激活窗口）

                //如果本进程已经有开启的窗口，则关闭本次打开的窗口。
                this.Close();
            }
            
            else  //启动第一个
            {
                publicPro.GoodToGo = "0";
                //检查文件夹
                iniFileFolder();//签名相关

                InitializeComponent();
                this.Topmost = true;

                get_string();
                iniPicShowNum();
                // Must follow InitializeComponent, which supplies Width and Height; on a 1920x1080
                // screen a 200x60 window gets Left 1720 and Top 1010, flush right and 10 above the
                // bottom.
                this.Left = System.Windows.SystemParameters.PrimaryScreenWidth - this.Width;
                this.Top = SystemParameters.PrimaryScreenHeight - this.Height - 10;

                // The timers are created in Window1_Loaded, so they are never started in the
                // duplicate-instance branch.
                this.Loaded += new RoutedEventHandler(Window1_Loaded);
            }
        }

        private static void iniFileFolder()
        {
            if (!Directory.Exists("C:\\签名文件"))
            {
                Directory.CreateDirectory("C:\\签名文件");
            }
            if (!Directory.Exists("C:\\领导签名"))
            {
                Directory.CreateDirectory("C:\\领导签名");
            }
            if (!Directory.Exists("C:\\签名背景图片")) {
                Directory.CreateDirectory("C:\\签名背景图片");
            }            
        }

        private static void iniPicShowNum()
        {            
            iniSlideShow initS = new iniSlideShow();
            initS.iniPic();            
        }

        /// <summary>
        /// Opens SignSlideShow unless publicPro.SlideShowIsOn is 1; sss_Closed sets
        /// CanAcceptSensors back to true when that window closes.
        /// </summary>
        private void StartSlideShow()
        {
            CanAcceptSensors = false;
            if (publicPro.SlideShowIsOn != 1)
            {                
                    SignSlideShow sss = new SignSlideShow();
                    sss.Topmost = true;
                    sss.Closed += new EventHandler(sss_Closed);
                    sss.Show();
                
            }
        }

        /// <summary>
        /// Loads status and settings in a fixed order: checkSoft, App_Admin, toolbar settings, then
        /// SoftAdmin.
        /// </summary>
        private void get_string()
        {
            DrawString ds = new DrawString();
            
            CheckSoftStatus();

            App_Admin AA = new App_Admin();
            AA.GetAppAdmin();

            get_iWiiToolBar_setting();

            SoftAdmin sft = new SoftAdmin();
            sft.getConfig();
        }

        private void CheckSoftStatus()
        {
            try
            {
                string stringClientCode = string.Empty;
                checkSoft _hw = new checkSoft();
                _hw.getInfo();                
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same as CheckSoftStatus but without the catch, so a failure in getInfo reaches the
        /// caller.
        /// </summary>
        private void CheckSoftStatus2()
        {
            checkSoft _hw = new checkSoft();
            _hw.getInfo();            
        }

        private void sDown()
        {
            disableFeatures();
        }

        private void disableFeatures()
        {

        }

        public void ShowTools()
        {
            this.Opacity = 1;
            this.Visibility = System.Windows.Visibility.Visible;
            this.Show();
        }

        /// <summary>
        /// Opacity and visibility change together here, while other handlers only set Opacity to 0,
        /// which leaves the window shown but transparent until pp_wOP(1) or ShowTools restores it.
        /// </summary>
        public void HideTools()
        {
            this.Opacity = 0;
            this.Hide();
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            KillMe();        

            System.Windows.Application.Current.Shutdown();
        }
               
        private void openSelectBrush(object sender, RoutedEventArgs e)
        {
        }

        private void openColorPicker(object sender, RoutedEventArgs e)
        {
        }

        private void openWritingBoard(object sender, RoutedEventArgs e)
        {
            publicPro.CurrentPaintStatus = 0;
            StartWriting();
            // StartWriting returns early when a board is already open, so this line still makes
            // the toolbar transparent in that case.
            this.Opacity = 0;
        }

        private void StartWriting() {
            if(AlreadyOpenWriting) return;
            this.Opacity = 0;
            AlreadyOpenWriting = true;
            // The board calls back through wOP to show or hide this window, and its Closed event
            // clears the open-board flag.
            AdvanceBlackboardPage pp = new AdvanceBlackboardPage("");
            pp.wOP += new Window3Op(pp_wOP);
            pp.Closed += new EventHandler(pp_Closed);
            pp.Topmost = true;
            pp.Show();            
        }

        void pp_Closed(object sender, EventArgs e)
        {
            AlreadyOpenWriting = false;
        }

        /// <summary>
        /// Code 1 goes to the previous slide and code 2 to the next; other codes do nothing. A show
        /// must have been started by OpenPPTfile, because objPres is used without a check.
        /// </summary>
        private void pp__getppt(int arrowCode) {
            switch (arrowCode) {
                case 1:
                    objPres.SlideShowWindow.View.Previous();
                    RendImage();
                    break;
                case 2:
                    objPres.SlideShowWindow.View.Next();
                    RendImage();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Captures the screen after a slide step and publishes it as publicPro.pptImage. The PNG
        /// bytes are copied into a second MemoryStream owned by the BitmapImage and not disposed
        /// here, so disposing ms afterwards does not touch the image's source.
        /// </summary>
        private static void RendImage() {
            //截取屏幕图片

            Bitmap img = SelviNia.Action.CaptureScreen.GetScreen();

            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            img.Save(ms, ImageFormat.Png);

            BitmapImage slideImage = new BitmapImage();

            slideImage.BeginInit();
            slideImage.StreamSource = new MemoryStream(ms.ToArray());
            slideImage.EndInit();

            publicPro.pptImage = slideImage;
            ms.Dispose();


            img.Dispose();
        }

        /// <summary>
        /// op 1 shows the toolbar fully opaque, op 0 hides it, and any other value is ignored.
        /// </summary>
        private void pp_wOP(int op) {
            switch (op) {
                case 1:
                    this.Visibility = System.Windows.Visibility.Visible;
                    this.Opacity = 1;
                    this.Show();
                    break;
                case 0:
                    this.Hide();
                    break;
                default:
                    break;
            }
        }

        private void openSystemSetup(object sender, RoutedEventArgs e)
        {
            SelectWhiteBoardBg sbp = new SelectWhiteBoardBg(0);
            sbp.Show();
        }

        /// <summary>
        /// Differs from openSystemSetup only in the argument, 1 instead of 0, passed to
        /// SelectWhiteBoardBg.
        /// </summary>
        private void openLingDaoSystemSetup(object sender, RoutedEventArgs e)
        {
            SelectWhiteBoardBg sbp = new SelectWhiteBoardBg(1);
            sbp.Show();
        }

        /// <summary>
        /// Same as StartSlideShow but without the SlideShowIsOn check, so each click opens another
        /// window.
        /// </summary>
        private void openBlackBoard(object sender, RoutedEventArgs e)
        {
            CanAcceptSensors = false;
            SignSlideShow sss = new SignSlideShow();
            sss.Topmost = true;
            sss.Closed += new EventHandler(sss_Closed);
            sss.Show();
        }

        void sss_Closed(object sender, EventArgs e)
        {
            CanAcceptSensors = true;
        }

        private void SetMouseSwap(object sender, RoutedEventArgs e)
        {
            
        }
        
        void Window1_Loaded(object sender, RoutedEventArgs e)
        {
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(5);
            timer.Tick += new EventHandler(timer1_Tick);
            timer.Start();

            checkStatus = new DispatcherTimer();
            checkStatus.Interval = TimeSpan.FromMilliseconds(500);
            checkStatus.Tick += new EventHandler(checkStatus_Tick);
            checkStatus.Start();
        }

        void checkStatus_Tick(object sender, EventArgs e)
        {
            //触发1或2，就启动
            if (iStatus == 1 || iStatus == 2)
            {
                iStatus = 0;
                
                StartWriting();
                // Runs on the UI thread, so the dispatcher, and with it further ticks and input,
                // stalls for one second after a trigger.
                Thread.Sleep(1000);
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Stopping first makes this fire once, five seconds after the window loads.
            timer.Stop();
            StartSlideShow();            
        }

        private void openScreenPicker(object sender, RoutedEventArgs e)
        {
            // fromWin is set before SelectHistoryInk is constructed, so the new window can read
            // which caller opened it.
            publicPro.fromWin = 1;
            SelectHistoryInk sbp = new SelectHistoryInk();
            sbp._openOpen += new OpenPen(shi__openOpen);
            sbp.Topmost = true;
            sbp.Show();

            this.Opacity = 0;
        }

        void shi__openOpen(string bgFileName)
        {
        }
        
        private void openKeyBoard(object sender, RoutedEventArgs e)
        {
            // Starts the Windows On-Screen Keyboard by its program name.
            Process.Start("osk");
        }

        private void openOCR(object sender, RoutedEventArgs e)
        {

        }

        private void openIEMovie(object sender, RoutedEventArgs e)
        {
            
        }

        private void openPicDemo(object sender, RoutedEventArgs e)
        {
            try
            {
                // Starts NoteTable.exe from the application folder; if it cannot be started, the
                // error string is shown instead.
                Process.Start(AppDomain.CurrentDomain.BaseDirectory + "\\NoteTable.exe");
            }
            catch
            {
                MessageBox.Show(SelviNia.Resource.Strings.tooltip_OpenFileError);
            }
        }

        private void bExit(object sender, RoutedEventArgs e)
        {
            KillMe();
            System.Windows.Application.Current.Shutdown();
        }

        private void openSoftReg(object sender, RoutedEventArgs e)
        {
            HandWriteBoard hw = new HandWriteBoard();
            hw.Show();
        }

        /// <summary>
        /// Decrypts the input and compares it with the trimmed publicPro.strMCode; only on a match
        /// does it set stringSoftStatus to "1", keep the undecrypted input in strRCode and persist
        /// both through checkSoft.SaveInfo.
        /// </summary>
        void hw__getHandWriteBoard(string a)
        {
            DES DES = new DES();
            string result = string.Empty;
            result = DES.DecryptString(a);
            if (result == publicPro.strMCode.Trim())
            {
                publicPro.stringSoftStatus = "1";
                publicPro.strRCode = a;
                checkSoft _hw = new checkSoft();
                _hw.SaveInfo();
            }
        }

        private void openPPT(object sender, RoutedEventArgs e)
        {            
                Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
                dlg.CheckFileExists = true;


                dlg.Filter = "PowerPoint Format (*.ppt,*.pptx)|*.ppt;*.pptx|All files (*.*)|*.*";
                if (dlg.ShowDialog(this) == true)
                {
                    try
                    {
                        // Opening the stream confirms the chosen file can be read; the stream is
                        // closed when the using block ends, before the queued OpenPPTfile runs.
                        using (FileStream pptStream = new FileStream(dlg.FileName, FileMode.Open, FileAccess.Read))
                        {
                            // Case-insensitive extension check: Deck.PPTX passes, while a file
                            // picked through All files, such as notes.pdf, gets the wrong-type
                            // message.
                            if (!dlg.FileName.ToLower().EndsWith(".ppt") && !dlg.FileName.ToLower().EndsWith(".pptx"))
                            {
                                MessageBox.Show(SelviNia.Resource.Strings.tooltip_WrongFileType, this.Title);

                                return;
                            }
                            // Queued at SystemIdle, so PowerPoint starts only after this handler
                            // returns and the dispatcher has nothing else to do.
                            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new oFile(OpenPPTfile), new Microsoft.Win32.OpenFileDialog[] { dlg });
                        }
                    }
                    catch (Exception er)
                    {
                        MessageBox.Show(er.ToString(), this.Title);
                    }
                }
        }

        private void OpenPPTfile(Microsoft.Win32.OpenFileDialog[] dlg)
        {
            string fileName = string.Empty;

            // An empty array ends the call without opening anything.
            if (dlg.Length > 0)
            {
                fileName = dlg[0].FileName.Trim();
            }
            else {
                return;
            }

            // Presentations.Open arguments: not read-only, opened as untitled, with a window. The
            // show then starts at once; a failure to start PowerPoint or open the file is shown
            // as in openPPT.
            try
            {
                // Each call creates a new PowerPoint application and replaces the references held
                // in the three fields, so pp__getppt always drives the latest presentation.
                oPPT = new Microsoft.Office.Interop.PowerPoint.ApplicationClass();
                oPPT.Visible = MsoTriState.msoTrue;
                objPresSet = oPPT.Presentations;
                objPres = objPresSet.Open(fileName, MsoTriState.msoFalse, MsoTriState.msoTrue, MsoTriState.msoTrue);
                objPres.SlideShowSettings.Run();
            }
            catch (Exception er)
            {
                MessageBox.Show(er.ToString(), this.Title);
            }
        }

        /// <summary>
        /// Kills every process with this process's name, and the current process is among them, so
        /// the Shutdown call after KillMe may never run.
        /// </summary>
        private void KillMe() {
            
                string name = Process.GetCurrentProcess().ProcessName;
                Process[] oldPro = Process.GetProcessesByName(name);
                foreach (Process waitKill in oldPro) waitKill.Kill();
            
        }

        private void openiWiiToolBar(object sender, EventArgs e)
        {
        }

        private void get_iWiiToolBar_setting()
        {
            // Any failure while reading the toolbar configuration is swallowed, so startup
            // continues.
            try
            {
                iWiiToolBarIO tbio = new iWiiToolBarIO();
                tbio.GetToolBarConfig();
            }
            catch
            {
            }
        }

        private void HToolBar_Click(object sender, RoutedEventArgs e)
        {
            // Toggles only between Visible and Hidden; a Collapsed toolbar stays collapsed.
            if (MainToolBar.Visibility == System.Windows.Visibility.Visible)
                MainToolBar.Visibility = System.Windows.Visibility.Hidden;
            else if (MainToolBar.Visibility == System.Windows.Visibility.Hidden)
                MainToolBar.Visibility = System.Windows.Visibility.Visible;
        }
    }
}
