/*
 * Static fields shared by the windows and helpers for the life of the process. They hold
 * registration strings, board backgrounds, brush and eraser sizes, signature counters and the
 * slideshow list. SoftAdmin and checkSoft load and save some of them.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace SelviNia
{
    /// <summary>
    /// 全局共享状态：工具栏、书写板、签名轮播和设置窗口之间传递的值。
    /// </summary>
    public static class publicPro
    {
        public static string GoodToGo;
        //注册
        public static string strMCode;
        public static string strRCode;
        public static string stringSoftStatus;
        //书写板背景：图片的绝对路径，或 "Trans"（透明）
        public static string WhiteBoardbg;
        public static string LingDaoWhiteBoardbg;

        /// <summary>
        /// The slideshow window sets this to 1 while it is open and back to 0 when it closes.
        /// </summary>
        public static int SlideShowIsOn;
        //0: 签名 1: 领导签名
        public static int CurrentPaintStatus;
        public static int fromWin;
        public static int SolidBrushSize;
        public static int HighlightBrushSize;
        public static int RubberSize;
        //最后保存的签名编号
        public static int CurrentMaxNum;
        public static int CurrentLingDaoMaxNum;

        public static BitmapImage pptImage;
        //签名轮播列表，由 iniSlideShow.iniPic 填充
        public static List<slideShow> SlideShowList = new List<slideShow>();
    }
}
