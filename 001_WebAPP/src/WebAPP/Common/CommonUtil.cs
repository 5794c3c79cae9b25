/*
 * Computes the MD5 hash of a string and returns it as 32 lowercase hex characters.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace WebApp.Common
{
    public class CommonUtil
    {
        public static string MD5(string Text)
        {
            // Encoding.Default depends on the runtime and machine, so the same text can hash
            // differently on another system.
            byte[] strText = System.Text.Encoding.Default.GetBytes(Text);
            try
            {
                System.Security.Cryptography.MD5CryptoServiceProvider Md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                byte[] Result = Md5.ComputeHash(strText);
                string p = "";
                foreach (byte mB in Result)
                {
                    // Pads each byte to two digits: 0x0A becomes "0A" rather than "A", and then
                    // "0a" after ToLower.
                    if (mB < 16)
                    {
                        p = p + "0" + mB.ToString("X");
                    }
                    else
                    {
                        p += mB.ToString("X");
                    }
                }
                return p.ToLower();
            }
            catch
            {
                // Rethrows the exception unchanged, keeping its original stack trace.
                throw;
            }
        }
    } 
}
