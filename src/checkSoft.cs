using System;
using System.IO;
using System.Management;

namespace SelviNia
{
    /// <summary>
    /// Registration info: this machine's code, and the status and code stored in SoftInfo.dat
    /// beside the exe.
    /// </summary>
    public class checkSoft
    {
        private static readonly string InfoFile = AppDomain.CurrentDomain.BaseDirectory + "\\SoftInfo.dat";

        /// <summary>
        /// Loads the stored status and code, "0" and empty when none is stored, then the machine
        /// code; a failure reading the machine code is left to the caller.
        /// </summary>
        public void getInfo()
        {
            publicPro.stringSoftStatus = "0";
            publicPro.strRCode = string.Empty;
            try
            {
                if (File.Exists(InfoFile))
                {
                    Stream st = File.OpenRead(InfoFile);
                    BinaryReader br = new BinaryReader(st);
                    string status = br.ReadString();
                    string code = br.ReadString();
                    st.Close();

                    publicPro.stringSoftStatus = status;
                    publicPro.strRCode = code;
                }
            }
            catch
            {
            }
            publicPro.strMCode = GetMachineCode();
        }

        public void SaveInfo()
        {
            try
            {
                Stream st = new FileStream(InfoFile, FileMode.Create, FileAccess.Write, FileShare.Write);
                BinaryWriter bw = new BinaryWriter(st);
                bw.Write(publicPro.stringSoftStatus ?? "0");
                bw.Write(publicPro.strRCode ?? string.Empty);
                bw.Flush();
                st.Close();
            }
            catch
            {
            }
        }

        //机器码：处理器 ID
        private static string GetMachineCode()
        {
            string code = string.Empty;
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor"))
            {
                foreach (ManagementObject mo in searcher.Get())
                {
                    code += Convert.ToString(mo["ProcessorId"]);
                }
            }
            return code;
        }
    }
}
