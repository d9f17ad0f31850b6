/*
 * Describes a file by its bare name and maps that name into two fixed folders.
 */
using System.IO;
//给签名用

namespace SelviNia
{
    public class slideShow
    {
        private string name;
        private string path;

        public slideShow(string filename)
        {
            FileInfo f = new FileInfo(filename);
            name = f.Name;
            path = f.DirectoryName;
        }

        public string Name
        {
            get { return name; }
        }

        public string Path
        {
            get { return "C:\\签名文件"; }
        }

        public string LingDaoPath
        {
            get { return "C:\\领导签名"; }
        }

        /// <summary>
        /// The directory of the constructor argument is not used here, so for an argument of
        /// D:\x\a.png, FullPath and LingDaoFullPath both end in a.png under their fixed folders.
        /// </summary>
        public string FullPath
        {
            get { return System.IO.Path.Combine(this.Path, this.Name); }
        }

        public string LingDaoFullPath
        {
            get { return System.IO.Path.Combine(this.LingDaoPath, this.Name); }
        }

        public override string ToString()
        {
            return this.FullPath;
        }
    }
}
