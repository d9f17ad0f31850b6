using System;
using System.IO;

namespace SelviNia
{
    public class iniSlideShow
    {
        /// <summary>
        /// Fills publicPro.SlideShowList with one slideShow per .bmp in the signature folder, in
        /// name order.
        /// </summary>
        public void iniPic()
        {
            string[] files = Directory.GetFiles("C:\\签名文件", "*.bmp");
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            publicPro.SlideShowList.Clear();
            foreach (string file in files)
            {
                publicPro.SlideShowList.Add(new slideShow(file));
            }
        }
    }
}
