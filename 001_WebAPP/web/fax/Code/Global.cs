// Site-wide helpers the fax pages call (missing from the first commit): Global, SysFile, Constant,
// the enums, Fax_Theme, AddrPublic and the seal image converter.
using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using Fax.Model;
using Fax.SQLServerDAL;
using Wuqi.Webdiyer;

public static class Global
{
    /// <summary>Pages that post a send form are never cached.</summary>
    public static void addHead()
    {
        HttpResponse r = HttpContext.Current.Response;
        r.Cache.SetCacheability(HttpCacheability.NoCache);
        r.Expires = -1;
    }

    /// <summary>Text kept in the fax rows holds no single quotes.</summary>
    public static string ReplaceToDB(string s)
    {
        return (s ?? "").Replace("'", "’");
    }

    public static long ChangeRateToDb(decimal money) { return InterfaceWeb.InterfaceWeb_Globals.ChangeRateToDb(money); }

    public static decimal ChangeRateFromDb(long money) { return InterfaceWeb.InterfaceWeb_Globals.ChangeRateFromDb(money); }

    public static void pagerbind(AspNetPager pager, int allcount, int pagecount) { Public.pagerbind(pager, allcount, pagecount); }

    public static string SetKey(string s) { return InterfaceWeb.InterfaceWeb_Globals.SetKey(s); }

    /// <summary>Type 1: the last five years; type 0: the last twelve months as yyyyMM.</summary>
    public static void BindDropDownList(DropDownList ddl, int type)
    {
        ddl.Items.Clear();
        DateTime now = DateTime.Now;
        for (int i = 0; i < (type == 1 ? 5 : 12); i++)
        {
            string v = type == 1 ? (now.Year - i).ToString() : now.AddMonths(-i).ToString("yyyyMM");
            ddl.Items.Add(new ListItem(type == 1 ? v : v.Substring(0, 4) + "-" + v.Substring(4), v));
        }
    }

    public static string GetMD5String(string s) { return UserAjax.GetMD5String(s); }

    /// <summary>True when the user's area code is in the comma list.</summary>
    public static bool getBanState(string list)
    {
        string area = SessionInfo.getAreacode();
        return (list ?? "").Split(',').Any(a => a.Trim() != "" && a.Trim() == area);
    }

    /// <summary>A RIFF/WAVE file in A-law (format 6), one channel, 8000 Hz.</summary>
    public static bool IsMyWaveFile(Stream s)
    {
        byte[] h = new byte[28];
        long pos = s.Position;
        int n = s.Read(h, 0, h.Length);
        s.Position = pos;
        return n == 28 && Encoding.ASCII.GetString(h, 0, 4) == "RIFF" && Encoding.ASCII.GetString(h, 8, 4) == "WAVE"
            && BitConverter.ToInt16(h, 20) == 6 && BitConverter.ToInt16(h, 22) == 1 && BitConverter.ToInt32(h, 24) == 8000;
    }

    /// <summary>The service path as the menu table keys it.</summary>
    public static string UserPathReplace(string path)
    {
        return (path ?? "").Replace("\\", "/").Trim();
    }

    public static void ShowErr(string msg)
    {
        HttpContext.Current.Response.Write("<script>alert('" + msg + "');</script>");
    }

    public static Sys_Common_AppInf Get_Sys_Common_AppInf_Model(string appCode)
    {
        return DbHelperSQL.First<Sys_Common_AppInf>("SELECT * FROM Sys_Common_App WHERE AppCode=@p0", appCode) ?? new Sys_Common_AppInf();
    }
}

/// <summary>Where a user's files lie under AppSettings["FilePath"]: type 5 fax files, 8 address lists and seals.
/// The pages split stored file lists on '/' and take names after the last '\\', as on Windows, so the parts are
/// joined by '\\'. Mono opens such paths as nested folders but creates folders with '\\' in their names, so the
/// nested folder is made here.</summary>
public static class SysFile
{
    static string Made(string path)
    {
        Directory.CreateDirectory(ConfigurationManager.AppSettings["FilePath"] + path.Replace('\\', '/'));
        return path;
    }

    public static string GetFilePath(int seqNo, int compID, int type)
    {
        return Made((compID != 0 ? compID : seqNo) + "\\" + seqNo + "\\" + type + "\\" + DateTime.Now.ToString("yyyyMM") + "\\");
    }

    public static string GetSealFilePath(int seqNo, int compID, int type)
    {
        return Made((compID != 0 ? compID : seqNo) + "\\" + seqNo + "\\seal\\");
    }
}

public static class Constant
{
    /// <summary>Account types: 1 the fax (cash) account, 2 the hire account.</summary>
    public const int FaxAccount = 1;
    public const int HireAccount = 2;
    public const string send_channel_internet = "1";
}

public enum IB_UNIT { 元 = 1 }

namespace Fax.Common
{
    public enum DeviceType { Fax = 50 }
}

public class Fax_Theme
{
    public static void setThemeToDb(int seqNo, int theme)
    {
        DbHelperSQL.Execute("UPDATE IB_SerUser SET Theme=@p1 WHERE SeqNo=@p0", seqNo, theme);
    }
}

public class AddrPublic
{
    public static string md5Encrypt(string s)
    {
        return Global.GetMD5String(s).ToLower();
    }
}

/// <summary>Turns an uploaded seal image into a grey JPEG and into black-and-white fax TIFFs (paths as SysFile gives them, see there).</summary>
public class BitmapConverter
{
    public void Bitmap2Gray(string src, string dest)
    {
        src = src.Replace('\\', '/');
        dest = dest.Replace('\\', '/');
        using (Bitmap b = new Bitmap(src))
        using (Bitmap g = Gray(b, b.Width, b.Height))
            g.Save(dest, ImageFormat.Jpeg);
    }

    public void Bitmap2Tif(string src, string dest, int dpiX, int dpiY)
    {
        src = src.Replace('\\', '/');
        dest = dest.Replace('\\', '/');
        using (Bitmap b = new Bitmap(src))
        using (Bitmap g = Gray(b, b.Width * dpiX / 100, b.Height * dpiY / 100))
        {
            g.SetResolution(dpiX, dpiY);
            g.Save(dest, ImageFormat.Tiff);
        }
    }

    static Bitmap Gray(Bitmap b, int w, int h)
    {
        Bitmap g = new Bitmap(Math.Max(1, w), Math.Max(1, h));
        using (Graphics gr = Graphics.FromImage(g))
        {
            ColorMatrix m = new ColorMatrix(new[] { new[] { .3f, .3f, .3f, 0, 0 }, new[] { .59f, .59f, .59f, 0, 0 },
                new[] { .11f, .11f, .11f, 0, 0 }, new float[] { 0, 0, 0, 1, 0 }, new float[] { 0, 0, 0, 0, 1 } });
            ImageAttributes a = new ImageAttributes();
            a.SetColorMatrix(m);
            gr.DrawImage(b, new Rectangle(0, 0, g.Width, g.Height), 0, 0, b.Width, b.Height, GraphicsUnit.Pixel, a);
        }
        return g;
    }
}
