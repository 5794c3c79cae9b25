/*
 * Converts a TIFF file named in configuration into one JPEG per frame each time the page loads.
 * Page_Load calls TifToJpg, which reads the TifUrl and JpgUrl settings, creates the output
 * directory if needed and saves frame i as the TIFF's base name plus _i.jpg; the frame count is
 * left in totFrame.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using System.IO;   //IO必须这样

using System.Drawing;
using System.Drawing.Imaging;   //Image每帧的读取需要这2个包

/// <summary>
/// 婚庆行业定制界面，在线查看TIF
/// </summary>
public class ShowOnlineTif : System.Web.UI.Page
{
    protected string TiffileName; //存储被加载的tif图片路径
    protected string ConfigPath;  //配置文件的地址（转换后的JPG图片存储目录）
    protected string JpgfileName; //被转换的jpg图片名称


    protected string PathStr;   //存放路径和文件名
    protected int totFrame = 0; //存储tif的帧数量
    protected void Page_Load(object sender, EventArgs e)
    {
        TifToJpg();
    }

    public void TifToJpg()
    {
        TiffileName = System.Configuration.ConfigurationManager.AppSettings["TifUrl"].ToString(); //存储被加载的tif图片路径
        ConfigPath = System.Configuration.ConfigurationManager.AppSettings["JpgUrl"].ToString();  //配置文件的地址（转换后的JPG图片存储目录）
        JpgfileName = System.IO.Path.GetFileNameWithoutExtension(TiffileName);                      //被转换的jpg图片名称

        //判断目录存在,没有则创建    
        if (!System.IO.Directory.Exists(ConfigPath))
        {
            DirectoryInfo di = System.IO.Directory.CreateDirectory(ConfigPath);
        }
        //存放路径和文件名
        PathStr = ConfigPath + JpgfileName;
        FileStream fs = System.IO.File.OpenRead(TiffileName);

        Bitmap bm = new Bitmap(fs);
        System.Drawing.Image TmpImg = bm;
        // The first frame dimension is used both to count frames and to select them, so each page
        // of a multi-page TIFF becomes one JPEG.
        Guid objGuid = TmpImg.FrameDimensionsList[0];                             //可一个tif含有多个图片
        FrameDimension frameDimension = new FrameDimension(objGuid);              //可一个tif含有多个图片  
        totFrame = TmpImg.GetFrameCount(frameDimension);                          //指定当前的帧数量

        // Only the frame saving is inside the try; a failure to open or decode the TIFF propagates
        // out of the page.
        try
        {
            for (int i = 0; i < totFrame; i++)
            {
                TmpImg.SelectActiveFrame(frameDimension, i);                              //指定当前页面
                TmpImg.Save(PathStr + "_" + i + ".jpg", System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            fs.Close();
        }
        catch (Exception ex)
        {
            log4net.ILog mylog = log4net.LogManager.GetLogger("File");
            mylog.Error("tif转换jpg失败,保存路径无效:" + ex);
        }
        finally
        {
            bm.Dispose();
        }
    }
}
