/*
 * Captures the primary screen into a new bitmap sized by the Win32 width and height metrics. The
 * caller owns the returned bitmap and must dispose it.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace SelviNia.Action
{
    public class CaptureScreen
    {
        private const int SM_CXSCREEN = 0;
        private const int SM_CYSCREEN = 1;

        [DllImport("User32.dll", EntryPoint = "GetSystemMetrics")]
        private static extern int GetSystemMetrics(int nIndex);

        /// <summary>
        /// 截取主屏幕，in device pixels.
        /// </summary>
        public static Bitmap GetScreen()
        {
            Bitmap img = new Bitmap(GetSystemMetrics(SM_CXSCREEN), GetSystemMetrics(SM_CYSCREEN));
            using (Graphics g = Graphics.FromImage(img))
            {
                // The copy starts at screen origin (0,0) into bitmap origin (0,0). Disposing the
                // Graphics only releases the drawing surface, and the bitmap stays valid.
                g.CopyFromScreen(0, 0, 0, 0, img.Size);
            }
            return img;
        }
    }
}
