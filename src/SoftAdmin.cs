using System;
using System.IO;

namespace SelviNia
{
    /// <summary>
    /// Keeps the signature counters and the board backgrounds across restarts in SoftConfig.dat
    /// beside the exe.
    /// </summary>
    public class SoftAdmin
    {
        private static readonly string ConfigFile = AppDomain.CurrentDomain.BaseDirectory + "\\SoftConfig.dat";

        /// <summary>
        /// Writes both counters, then both backgrounds; a background never set is written as an
        /// empty string. Any IO error is swallowed.
        /// </summary>
        public void SaveConfig()
        {
            try
            {
                using (Stream st = new FileStream(ConfigFile, FileMode.Create, FileAccess.Write, FileShare.Write))
                {
                    BinaryWriter bw = new BinaryWriter(st);
                    bw.Write(publicPro.CurrentMaxNum);
                    bw.Write(publicPro.CurrentLingDaoMaxNum);
                    bw.Write(publicPro.WhiteBoardbg ?? string.Empty);
                    bw.Write(publicPro.LingDaoWhiteBoardbg ?? string.Empty);
                    bw.Flush();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A missing file leaves the values as they are. A short or unreadable file throws inside
        /// the try, and nothing is assigned because all four are read first.
        /// </summary>
        public void getConfig()
        {
            try
            {
                if (File.Exists(ConfigFile))
                {
                    using (Stream st = File.OpenRead(ConfigFile))
                    {
                        BinaryReader br = new BinaryReader(st);
                        int maxNum = br.ReadInt32();
                        int lingDaoMaxNum = br.ReadInt32();
                        string bg = br.ReadString();
                        string lingDaoBg = br.ReadString();

                        publicPro.CurrentMaxNum = maxNum;
                        publicPro.CurrentLingDaoMaxNum = lingDaoMaxNum;
                        publicPro.WhiteBoardbg = bg;
                        publicPro.LingDaoWhiteBoardbg = lingDaoBg;
                    }
                }
            }
            catch
            {
            }
        }
    }
}
