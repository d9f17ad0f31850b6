/*
 * Persists two colours between runs: the board background and the pen. Color_Config holds them as
 * WPF colours in static fields. BlackBoardConfig converts those colours to System.Drawing colours,
 * writes them as two 32-bit ARGB integers to ColorConfig.dat in the application folder, and reads
 * them back in the same order. Both methods swallow every exception, so a failed save or load
 * leaves the statics as they were.
 */
using System;
using System.IO;
using System.Drawing;

namespace SelviNia
{
    /// <summary>
    /// Defaults are a black background and a white pen, the same as the Color_Config initial values
    /// and the no-file branch of GetColorConfig.
    /// </summary>
    [Serializable]
    class _BlackBoardColor
    {
        public System.Drawing.Color BlackBoardBgColor;
        public System.Drawing.Color PenColor;

        public _BlackBoardColor()
        {
            this.BlackBoardBgColor = Color.FromArgb(0, 0, 0);
            this.PenColor = Color.FromArgb(255, 255, 255);
        }
    }

    public class Color_Config
    {
        public static System.Windows.Media.Color blackboardBgColor = System.Windows.Media.Color.FromRgb(0, 0, 0);
        public static System.Windows.Media.Color penColor = System.Windows.Media.Color.FromRgb(255, 255, 255);

        /// <summary>
        /// Both conversions copy only R, G and B and produce alpha 255, so any transparency is lost
        /// across a save and load.
        /// </summary>
        public static System.Windows.Media.Color S2M(System.Drawing.Color sc) {
            return System.Windows.Media.Color.FromRgb(sc.R,sc.G, sc.B);
        }
        public static System.Drawing.Color M2S(System.Windows.Media.Color mc) {
            return System.Drawing.Color.FromArgb(mc.R, mc.G, mc.B);
        }
    }

    class BlackBoardConfig
    {
        public void SaveColorConfig()
        {
            try
            {
                _BlackBoardColor c = new _BlackBoardColor();
                c.BlackBoardBgColor = Color_Config.M2S(Color_Config.blackboardBgColor);
                c.PenColor = Color_Config.M2S(Color_Config.penColor);

                using (Stream st = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "\\ColorConfig.dat", FileMode.OpenOrCreate, FileAccess.Write, FileShare.Write))
                {
                    BinaryWriter bw = new BinaryWriter(st);
                    // The background is written first and the pen second, the order GetColorConfig
                    // reads them in; a white pen is written as -1 (0xFFFFFFFF) and a black
                    // background as -16777216 (0xFF000000).
                    bw.Write(c.BlackBoardBgColor.ToArgb());
                    bw.Write(c.PenColor.ToArgb());
                    bw.Flush();
                }
            }
            catch
            {
            }
        }

        public void GetColorConfig()
        {
            try
            {
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\ColorConfig.dat"))
                {
                    _BlackBoardColor c = new _BlackBoardColor();
                    using (Stream st = File.OpenRead(AppDomain.CurrentDomain.BaseDirectory + "\\ColorConfig.dat"))
                    {
                        BinaryReader br = new BinaryReader(st);
                        // A file shorter than eight bytes makes ReadInt32 throw; the statics are
                        // assigned only after both reads, so they then keep their earlier values.
                        c.BlackBoardBgColor = Color.FromArgb(br.ReadInt32());
                        c.PenColor = Color.FromArgb(br.ReadInt32());
                    }

                    Color_Config.blackboardBgColor = Color_Config.S2M(c.BlackBoardBgColor);
                    Color_Config.penColor = Color_Config.S2M(c.PenColor);
                }
                else
                {
                    Color_Config.blackboardBgColor = System.Windows.Media.Color.FromRgb(0, 0, 0);
                    Color_Config.penColor = System.Windows.Media.Color.FromRgb(255, 255, 255);
                }
            }
            catch
            {
            }
        }
    }
}
