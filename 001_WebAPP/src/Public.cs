/*
 * Static helpers shared by the web pages. They cover a hex-plus-Base64 key codec, GridView
 * binding, fee and money text conversion, pager captions and alert scripts. They also map package
 * fees to months, do renewal date arithmetic, MD5-sign sorted parameters, prorate monthly fees,
 * split reference IDs and shorten text by byte length. The methods hold no state; each works on
 * its arguments, the current HttpContext response or the clock. Most parse text with Convert and
 * let format errors propagate, while ChangeRate, CheckMoney and GetlowestFee catch them and return
 * a fallback value.
 */
using System;
using System.Data.SqlClient;
using System.Collections;
using System.Web;
using System.Security.Cryptography;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Wuqi.Webdiyer;

public class Public
{
    /// <summary>
    /// Encoding:如何加密 
    /// SetKey....
    /// </summary>
    public static string SetKey(string str) {
        // Same hex-then-Base64 scheme as the InterfaceWeb helpers, but only '+' is replaced, with
        // "%2Bwcg", which GetKey turns back into '+'.
        str = EncodingSMS(str);
        string oo =Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(str)).Replace("+", "%2Bwcg");
        return oo;
    }

    public static string GetKey(string str) {
        string ss = System.Text.Encoding.Default.GetString(Convert.FromBase64String(str.Replace("%2Bwcg","+")));
        ss = DecodingSMS(ss);
        
        return ss;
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
            // Each byte becomes lowercase hex, e.g. 'A' (0x41) gives "41".
            tempString += Convert.ToString(bytes[i], 16);//将byte型数组转换为16进制的字符串
        }
        return tempString;
    }

    /// <summary>
    /// 解码
    /// </summary>
    public static string DecodingSMS(string s)
    {
        string tempString = string.Empty;
        byte[] bytes = new byte[s.Length / 2];
        int index = 0;
        // Parses the hex two characters at a time; an odd length makes Substring throw at the last
        // character.
        for (int i = 0; i < s.Length; i += 2)
        {
            bytes[index++] = Convert.ToByte(s.Substring(i, 2), 16);//将16进制的字符串转换为byte型数组
        }
        tempString = System.Text.Encoding.Default.GetString(bytes);
        return tempString;
    }

    /// <summary>
    /// 绑定GridView
    /// </summary>
    public static void BindGridView(GridView GV, DataSet ds) {
        // Only the first table of the DataSet is bound.
        GV.DataSource = ds.Tables[0].DefaultView;
        GV.DataBind();
    }
    public static void BindGridViewDt(GridView GV, DataTable dt)
    {
        GV.DataSource = dt.DefaultView;
        GV.DataBind();
    }

    /// <summary>
    /// 转化费率
    /// </summary>
    /// <param name="str"></param>
    public static string ChangeRate(string str) {
        string str2 = "";
        try
        {
            // Divides by 100, e.g. "150" gives "1.5"; text that cannot be parsed as a decimal
            // leaves the result empty.
            str2 = (Convert.ToDecimal(str) / 100).ToString();
        }
        catch
        {
        }
        return str2;
    }

    /// <summary>
    /// 转化金额
    /// </summary>
    /// <param name="str"></param>
    public static string ChangeMoney(string str) {
        // Rounds to four decimals with ties to even, e.g. "1.234567" gives "1.2346".
        return Math.Round(Convert.ToDouble(str), 4).ToString();
    }

    #region 辅助函数

    public static string ChanagePage(string page1, string page2) {
        string pageindex = "";
        try
        {
            // Joins the two values as "current/total", e.g. "2" and "5" give "2/5".
            pageindex = page1 + "/" + page2;
        }
        catch { }
        return pageindex;
    }

    /// <summary>
    /// 电子信封是否已被浏览
    /// </summary>
    /// <param name="flag"></param>
    public static string getPicUrl(string flag) {
        string imgPath;
        // Only the exact value "1" selects the viewed image; any other value, null included,
        // selects the new-mail image.
        if (flag == "1") imgPath = "images/status_6.gif";
        else imgPath = "images/newmail.gif";

        return imgPath;
    }
    #endregion

    #region MessageBox.信息提示框
    /// <summary>
    /// 弹出提示信息
    /// </summary>
    /// <param name="page"></param>
    /// <param name="name">object</param>
    /// <param name="MsgInfo">string</param>
    public static void MessageBox(System.Web.UI.Page page, string name, string MsgInfo)
    {
        string strJavaClientScript;
        strJavaClientScript = "<script language=javascript>";
        strJavaClientScript = strJavaClientScript + "window.alert('" + MsgInfo + "');";
        strJavaClientScript = strJavaClientScript + "</script>";
        // The name is the script's registration key, so a second registration with the same name
        // on one page does not add another alert.
        page.RegisterStartupScript(name, strJavaClientScript);
    }
    public static void MessageBox(string MsgInfo)
    {
        string strJavaClientScript;
        strJavaClientScript = "<script language=javascript>";
        // After the alert the browser is sent back one step in history, so the current page is
        // left.
        strJavaClientScript = strJavaClientScript + "window.alert('" + MsgInfo + "');" + "history.go(-1);";
        strJavaClientScript = strJavaClientScript + "</script>";
        HttpResponse myresponse = System.Web.HttpContext.Current.Response;
        myresponse.Write(strJavaClientScript);
    }

    #endregion


    #region 定义pagerbind

    /// <summary>
    /// 分页使用函数
    /// </summary>
    public static void pagerbind(AspNetPager AspNetPager1, int allcount, int pagecount)
    {
        // RecordCount is set before the caption is built because the caption reads RecordCount and
        // PageCount back from the pager.
        AspNetPager1.RecordCount = allcount;
        AspNetPager1.CustomInfoHTML = "记录总数：<font color=\"blue\"><b>" + AspNetPager1.RecordCount.ToString() + "</b></font>";
        AspNetPager1.CustomInfoHTML += " 总页数：<font color=\"blue\"><b>" + AspNetPager1.PageCount.ToString() + "</b></font>";
        AspNetPager1.CustomInfoHTML += " 当前页：<font color=\"red\"><b>" + AspNetPager1.CurrentPageIndex.ToString() + "</b></font>";
    }

    #endregion

    #region CheckMoney 验证金额是否合法
    /// <summary>
    /// 验证所输入的金额是否合法
    /// </summary>
    public static string CheckMoney(string strMoney)
    {
        // Results: "0" for empty input, "error" for more than two decimals, more than four integer
        // digits or anything that fails to parse, "error2" when nothing comes before the point,
        // otherwise the normalised number.
        string check = "error";
        string[] Array;
        try
        {
            if (strMoney == "")
            {
                check = "0";
            }
            else
            {
                string pat = strMoney;
                string strChk = null;
                strChk = ".";
                Array = pat.Split(strChk.ToCharArray());
                // E.g. "12.345" and "12345" give "error", ".5" gives "error2", and "12.50" gives
                // "12.5".
                if (Array.Length == 2 && Array[1].Length > 2)
                {
                    check = "error";
                }
                else if (Array[0].Length > 4)
                {
                    check = "error";
                }
                else if (Array[0].Length == 0)
                {
                    check = "error2";
                }
                else
                {
                    // Input such as "1.2.3" or "ab" passes the length checks but throws here, and
                    // the catch leaves check at "error"; null input throws at Split and also ends
                    // as "error".
                    check = Convert.ToDouble(strMoney).ToString();
                }
            }
        }
        catch
        { }
        return check;
    }
    #endregion

    #region ConvertMoney 转换金额
    /// <summary>
    /// 转换金额0.00元为0分
    /// </summary>
    public static int ConvertMoney(string strMoney)
    {
        int cvtMoney = 0;
        // Convert.ToInt32 rounds instead of truncating, so the double 0.29 * 100 =
        // 28.999999999999996 still gives 29 cents.
        cvtMoney = Convert.ToInt32(Convert.ToDouble(strMoney) * 100);
        return cvtMoney;
    }
    #endregion

    #region GetAddMounth 获取套餐对应的费用
    /// <summary>
    /// 获取套餐对应的费用
    /// </summary>
    public static int GetAddMounth(int fee)
    {
        int addMounth = 0;
        // Fees not listed here give 0 months.
        switch (fee)
        {
            case 50:
                addMounth = 1;
                break;
            case 100:
                addMounth = 2;
                break;
            case 150:
                addMounth = 3;
                break;
            case 200:
                addMounth = 4;
                break;
            case 300:
                addMounth = 6;
                break;
            case 500:
                addMounth = 12;
                break;

        }
        return addMounth;
    }

    public static int GetAddMounth(string fee)
    {
        int addMounth = 0;
        // Matches only exact two-decimal text, so "50" or "50.0" gives 0 while "50.00" gives 1.
        switch (fee)
        {
            case "50.00":
                addMounth = 1;
                break;
            case "100.00":
                addMounth = 2;
                break;
            case "150.00":
                addMounth = 3;
                break;
            case "200.00":
                addMounth = 4;
                break;
            case "300.00":
                addMounth = 6;
                break;
            case "500.00":
                addMounth = 12;
                break;

        }
        return addMounth;
    }

    /// <summary>
    /// 计算续费后的到期日期
    /// </summary>
    public static string GetShortAddMounthData(string strOldDate, int addMounth)
    {
        DateTime toRenewDate = Convert.ToDateTime(strOldDate);
        // AddMonths clamps to the end of the target month, so day 31 plus one month into a 30-day
        // month lands on day 30.
        toRenewDate = toRenewDate.AddMonths(addMounth);
        return toRenewDate.ToShortDateString();
    }

    public static string GetShortAddMounthDate(string strOldDate, int addMounth)
    {
        DateTime toRenewDate = Convert.ToDateTime(strOldDate);
        toRenewDate = toRenewDate.AddMonths(addMounth);
        // One day is taken off so the period ends the day before the same day of the month is
        // reached again.
        toRenewDate = toRenewDate.AddDays(-1);
        return toRenewDate.ToShortDateString();
    }

    public static string GetLastDay(string strOldDate, int addMounth)
    {
        DateTime toRenewDate = Convert.ToDateTime(strOldDate);
        toRenewDate = toRenewDate.AddMonths(addMounth);
        // Steps back to the first of the month reached, adds one month and subtracts one day,
        // which gives the last day of that month whatever the starting day.
        DateTime lastDate = toRenewDate.AddDays(1 - toRenewDate.Day);
        lastDate = lastDate.AddMonths(1);
        lastDate = lastDate.AddDays(-1);
        return lastDate.ToShortDateString();
    }

    #endregion

    #region SignatureFun 异常账单签名函数
    /// <summary>
    /// 对异常账单参数集合排序并签名
    /// </summary>
    /// <returns></returns>
    public static string SignatureFun(SortedList mySL, string certcode)
    {
        string strSignature = null;
        StringBuilder sb = new StringBuilder();
        // A null certcode also passes this test, and appending null adds nothing.
        if (certcode != "")
        {
            sb.Append(certcode);
        }
        //MD5加密
        foreach (DictionaryEntry s in mySL)
        {
            ListItem item = new ListItem();
            sb.Append(s.Key.ToString());//添加字段名称
            if (s.Value != null)
            {
                // A null value adds only its key to the signed string.
                sb.Append(s.Value.ToString());//添加字段值
            }
        }
        string strAllVal = sb.ToString();
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        // BitConverter writes "AB-CD-..."; removing the dashes leaves 32 uppercase hex characters
        // for the 16-byte MD5 digest of the GBK bytes.
        strSignature = BitConverter.ToString(md5.ComputeHash(Encoding.GetEncoding("GBK").GetBytes(strAllVal))).Replace("-", "");
        return strSignature;
    }
    #endregion

    #region dateCompare 判断时间的逻辑关系
    /// <summary>
    /// 判断时间的逻辑关系
    /// </summary>
    public static bool dateCompare(string date1, string date2)
    {
        bool ok = false;
        // Returns true when date1 is earlier than or equal to date2; unparseable text throws.
        if (DateTime.Compare(Convert.ToDateTime(date1), Convert.ToDateTime(date2)) < 0)
        {
            ok = true;
        }
        else if (DateTime.Compare(Convert.ToDateTime(date1), Convert.ToDateTime(date2)) == 0)
        {
            ok = true;
        }
        return ok;
    }
    #endregion

    #region Alert 通用弹出框
    /// <summary>
    /// 通用弹出框
    /// </summary>
    public static void MsgBoxGoBack(string strMsg)
    {
        HttpContext.Current.Response.Write("<script>alert('" + strMsg + "');</script>");
        HttpContext.Current.Response.Write("<SCRIPT language=JavaScript>JavaScript:history.go(-1)</SCRIPT>");
        // Response.End stops the request here, so nothing after this call in the page runs.
        HttpContext.Current.Response.End();
    }

    /// <summary>
    /// 获取某天最后一刻时间(23:59:59)，当参数为空时，则取当前系统时间
    /// </summary>
    /// <param name="strShortDateTime"></param>
    /// <returns></returns>
    public static DateTime GetDayLastDateTime(string strShortDateTime)
    {
        // With empty input the result is the current moment, not the end of today.
        DateTime dt = DateTime.Now;
        if (strShortDateTime != "")
        {
            dt = Convert.ToDateTime(strShortDateTime + " 23:59:59");
        }
        return dt;
    }

    public static void windowalert(string strMsg)
    {
        HttpResponse myresponse = System.Web.HttpContext.Current.Response;
        // Shows the alert and then asks the browser to close the window.
        myresponse.Write("<script>alert('" + strMsg + "');window.close(true);</script>");
    }

    /// <summary>
    /// 通过字符串形式返回table的typeID
    /// </summary>
    /// <param name="events"></param>
    /// <returns></returns>
    public static int Gettype(string events)
    {
        int typeid = 0;
        // Any unlisted event name gives 0.
        switch (events)
        {
            case "subsc"://正常来往帐户开通，包月产品的首次开通记录
                typeid = 1;
                break;
            case "renewAhead"://续费提前时间开通，包月产品续费期内开通记录
                typeid = 2;
                break;
            case "renew"://续费，仅仅续费时产生
                typeid = 3;
                break;
            case "resource"://资源加购，赠送产品、增加单号、增加容量的订购记录
                typeid = 4;
                break;
            case "break"://提前终止
                typeid = 5;
                break;
            case "upgrade"://升级记录
                typeid = 6;
                break;
        }
        return typeid;
    }

    //查询当月资费最低（按天折算）
    public static long GetlowestFee(string _strLowestConsumeFee)
    {
        long lowestfee = 0;
        DateTime dtm = DateTime.Now;
        int intCountThisMonth = System.DateTime.DaysInMonth(dtm.Year, dtm.Month);
        // Today is counted, so on day 10 of a 31-day month 22 days remain.
        int dayCount = GetDayCountFromDateToMonthEnd(dtm);
        try
        {
            long tempFee = System.Convert.ToInt64(_strLowestConsumeFee);
            // E.g. a monthly fee of 31000 with 22 of 31 days left gives floor(31000 * 22 / 31) =
            // 22000; text that cannot be parsed gives 0.
            lowestfee = GetFeeFromDateToMonthEnd(dayCount, intCountThisMonth, tempFee);
        }
        catch { }
        return lowestfee;
    }
    //传入 dt，获取该月还剩余几天
    public static int GetDayCountFromDateToMonthEnd(DateTime _dt)
    {
        int monthCount = System.DateTime.DaysInMonth(_dt.Year, _dt.Month);
        return (monthCount - _dt.Day + 1);
    }

    //传入 目前还剩余天数（_dayCountRemanent）、月天数、当月完整资费，返回当日至月末折算资费
    //_feeInOneMonth 单位 厘
    public static System.Int64 GetFeeFromDateToMonthEnd(int _dayCountRemanent, int _dayCountInOneMonth, System.Int64 _feeInOneMonth)
    {
        // The product is formed as a long before converting to double, then floored, so fractions
        // of a unit are always dropped.
        return Convert.ToInt64(Math.Floor(Convert.ToDouble(_feeInOneMonth * _dayCountRemanent) / _dayCountInOneMonth));
    }

    /// <summary>
    /// 从ReferenceID中读取相应的应用和该应用下的应用实例
    /// </summary>
    /// <param>refid</param>
    public static string GetAppInstanceId(string refId)
    {
        string returnInfo = "";
        // "app+inst" gives "inst" and "a+b+c" gives "b"; without a '+', the whole string is
        // returned.
        if (refId.Split('+').Length > 1)
        {
            returnInfo = refId.Split('+')[1].ToString();
        }
        else
        {
            returnInfo = refId.Split('+')[0].ToString();
        }
        return returnInfo;
    }

    public static string GetAppId(string refId)
    {
        string returnInfo = "";
        // "app+inst" gives "app"; without a '+', the result is empty.
        if (refId.Split('+').Length>1)
        {
            returnInfo = refId.Split('+')[0].ToString();
        }        
        return returnInfo;
    }


    ///   <summary>   
    ///   计算子字符串长度   
    ///   </summary>   
    ///   <param   name=”str”>要计算长度的字符串</param>   
    ///   <param   name=”length”>指定的长度</param>   
    ///   <returns>子字符串长度</returns>   
    public static string StringSub(string str, int length)
    {
        // Length is measured in bytes of the Default encoding on the trimmed text, so double-byte
        // characters count twice against the limit.
        int intRe = System.Text.Encoding.Default.GetByteCount(str.Trim());
        if (intRe > length)
        {
            // ".." is added only when text was cut.
            return Public.ByteSubString(str, 0, length) + "..";
        }
        else
        {
            return str;
        }
    }

    ///   <summary>   
    ///   截取子字符串   
    ///   </summary>   
    ///   <param   name=”str”>源字符串</param>   
    ///   <param   name=”startIndex”>截取的起始位置</param>   
    ///   <param   name=”length”>截取字符串长度</param>   
    ///   <returns>子字符串</returns>   
    public static string ByteSubString(string strInput, int startIndex, int length)
    {
        int intRe = System.Text.Encoding.Default.GetByteCount(strInput.Trim());
        if (intRe > length)
        {
            string tmp = string.Empty;
            // The start is halved as if every character took two bytes, so startIndex counts
            // bytes, not characters.
            for (int i = (startIndex / 2); i < strInput.Length; i++)
            {
                // A character is added while the copy is still under the limit, so the last
                // character added can carry the byte count past length by one byte.
                if (System.Text.Encoding.Default.GetByteCount(tmp) < length)
                {
                    tmp += strInput.Substring(i, 1);
                }
                else
                {
                    break;
                }
            }
            return tmp;

        }
        return strInput;
    }
    #endregion

}
