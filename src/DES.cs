using System;
using System.Security.Cryptography;
using System.Text;

namespace SelviNia
{
    /// <summary>
    /// DES decryption of a Base64 registration code.
    /// </summary>
    public class DES
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("SelviNia");
        private static readonly byte[] IV = Encoding.ASCII.GetBytes("SelviNia");

        /// <summary>
        /// Text that is not Base64 or does not decrypt with this key gives an empty string.
        /// </summary>
        public string DecryptString(string encrypted)
        {
            try
            {
                byte[] data = Convert.FromBase64String(encrypted);
                using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
                using (ICryptoTransform decryptor = des.CreateDecryptor(Key, IV))
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
