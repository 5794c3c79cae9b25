/*
 * Converts money between display decimals and database integers scaled by 10000, and formats
 * numbers with grouping for the current UI culture. The key helpers turn text into GB2312 hex,
 * Base64-encode it and swap selected characters for marker strings. GetKey reverses the swap,
 * decodes the Base64 and parses the hex back into bytes. The AjaxPro attribute makes the marked
 * methods callable from client script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;
using System.Text;
using Fax.Model;
using Fax.BLL;

namespace InterfaceWeb
{
    public class InterfaceWeb_Globals
    {
        //----------for userbalance--
        [AjaxPro.AjaxMethod]
        static public decimal ChangeRateFromDb(long _lMoney)
        {
            // The double division turns the stored 12345 into 1.2345.
            return Convert.ToDecimal(Convert.ToDouble(_lMoney) / 10000);
        }

        static public long ChangeRateToDb(decimal _dMoney)
        {
            // Rounds to the nearest whole number with ties to even: 1.23456 scales to 12345.6 and
            // is stored as 12346.
            return Convert.ToInt64(_dMoney * 10000);
        }

        static public decimal ChangeMoneyToDb(decimal _dMoney)
        {
            // Keeps the fractional part, so 1.23456 gives 12345.6 rather than a rounded integer.
            return _dMoney * 10000;
        }

        public static string ToNumberGroup(decimal num) 
        { 
            // Groups thousands with the culture's separator and default decimals, e.g. 1234.5
            // gives 1,234.50 under en-US.
            return Convert.ToDouble(num).ToString("n", CultureInfo.CurrentUICulture.NumberFormat); 
        }
        #region

        /// <summary>
        /// Encoding:如何加密 
        /// SetKey....
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        [AjaxPro.AjaxMethod]
        public static string SetKey(string str)
        {
            // The hex step means Base64 below only sees the characters 0-9 and a-f.
            str = EncodingSMS(str);
            string oo = DoReplaceKey(Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(str)));
            return oo;
        }

        /// <summary>
        /// 编码
        /// </summary>   
        public static string EncodingSMS(string s)
        {
            string tempString = string.Empty;
            byte[] bytes = System.Text.Encoding.GetEncoding("GB2312").GetBytes(s);
            for (int i = 0; i < bytes.Length; i++)
            {
                // Each byte is written in lowercase hex, e.g. 'A' (0x41) becomes "41".
                tempString += Convert.ToString(bytes[i], 16);//将byte型数组转换为16进制的字符串
            }
            return tempString;
        }
        public static string DoReplaceKey(string str)
        {
            // Base64 may emit '+', which a query string decodes as a space, so it is URL-escaped
            // before the other markers are applied.
            str = str.Replace("+", "%2B");
            str = str.Replace("z", "%O1%D%J%S");
            str = str.Replace(":", "%O10W2D5DJS");
            str = str.Replace(",", "%JO0SHAD1J2S5S");
            str = str.Replace("#", "%O01F252E3W");
            str = str.Replace("$", "%D5012J0OS");
            return str;
        }
        [AjaxPro.AjaxMethod]
        public static string GetKey(string str)
        {
            // Reverses SetKey: restore markers, decode Base64, then parse hex.
            string ss = System.Text.Encoding.Default.GetString(Convert.FromBase64String(UnDoReplaceKey(str)));
            ss = DecodingSMS(ss);
            return ss;
        }
        /// <summary>
        /// 解码
        /// </summary>
        public static string DecodingSMS(string s)
        {
            string tempString = string.Empty;
            byte[] bytes = new byte[s.Length / 2];
            int index = 0;
            // Consumes two hex characters per byte; with an odd length, Substring(i, 2) throws on
            // the final character.
            for (int i = 0; i < s.Length; i += 2)
            {
                bytes[index++] = Convert.ToByte(s.Substring(i, 2), 16);//将16进制的字符串转换为byte型数组
            }
            tempString = System.Text.Encoding.Default.GetString(bytes);
            return tempString;
        }
        public static string UnDoReplaceKey(string str)
        {
            str = str.Replace("%O10W2D5DJS", ":");
            str = str.Replace("%JO0SHAD1J2S5", ",");
            str = str.Replace("%O01F252E3W", "#");
            str = str.Replace("%D5012J0OS", "$");
            str = str.Replace("%O1%D%J%S", "z");
            return str;
        }
        #endregion

    }
}
