/*
 * Adds a new electronic seal image for the signed-in user, or edits the name and remark of an
 * existing one. When a sealid is given, Page_Load switches the form to edit mode by disabling the
 * upload control and storing the id in a hidden field. btn_save_Click uses exactly those two facts
 * to choose between updating the record and saving an uploaded image. A new image is stored on
 * disk along with a grayscale JPG and two TIF copies, and all four relative paths go to the seal
 * list through Fax_UserSealListDb. Three AjaxPro methods let client script check a seal name,
 * count seals and delete old temporary images.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.IO;
using System.Web.UI.WebControls.WebParts;
using System.Xml.XPath;
using System.Data.SqlClient;
using System.Timers;
using Fax.Model;
using Fax.SQLServerDAL;
using Fax.BLL;
using System.Data;

namespace WebAPP.ElecSignature
{
    public partial class AddSignature : BasePage
    {
        private Fax_UserSealListDb db = new Fax_UserSealListDb();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack && Request.QueryString["sealid"] != null)
            {
                int sealId = Convert.ToInt32(Request.QueryString["sealid"]);
                // The lookup is scoped to the current user, so a sealid belonging to someone else
                // yields no rows and the form stays in add mode.
                DataTable dtSealInfo = db.GetUserSealBySealID(sealId, SessionInfo.getSeqNo1());
                if (dtSealInfo != null && dtSealInfo.Rows.Count > 0)
                {
                    this.txt_sealName.Text = dtSealInfo.Rows[0]["SealName"].ToString();
                    this.txt_seqlRemark.Text = dtSealInfo.Rows[0]["Remark"].ToString();
                    // Stored paths use backslashes; they are turned into URL slashes and made
                    // relative to the parent folder for the preview.
                    this.previewImg.Src = "../" + FaxVirtualPath + dtSealInfo.Rows[0]["SrcFile"].ToString().Replace("\\", "/");
                    this.upImgFile.Enabled = false;
                    this.hd_sealId.Value = dtSealInfo.Rows[0]["SealID"].ToString();
                    this.tr_1.Attributes["style"] = "display:none;";
                    this.tr_2.Attributes["style"] = "display:none;";
                    this.td_1.InnerText = "印章图像：";
                    this.lbl_title.InnerText = "修改签章信息";
                }
            }
            // Registered on every request, postbacks included, so the AjaxMethod members below
            // stay callable from the page's script.
            AjaxPro.Utility.RegisterTypeForAjax(typeof(AddSignature));
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            // Edit mode is recognised only by the disabled upload control together with a
            // non-empty hidden seal id, both set in Page_Load.
            if (upImgFile.Enabled == false && this.hd_sealId.Value.Length > 0)
            {
                string sealName = txt_sealName.Text.Trim();
                string seqlRemark = txt_seqlRemark.Text.Trim();
                int sealId = Convert.ToInt32(this.hd_sealId.Value);
                if (db.UpdateUserSealInfo(sealId, sealName, seqlRemark, SessionInfo.getSeqNo1()))             //修改印章信息成功
                {
                    Response.Redirect("~/ElecSignature/SignatureManager.aspx");
                }
                else
                {
                    this.ClientScript.RegisterStartupScript(this.GetType(), "", "alert('修改签章信息失败！');", true);
                }
            }
            else
            {
                string sealName = txt_sealName.Text.Trim();
                int seqno = SessionInfo.getSeqNo1();
                try
                {
                    // Paths are kept relative to FilePath: the relative form goes to the database,
                    // while FilePath is prepended for every disk operation.
                    string filePathCenter = SysFile.GetSealFilePath(seqno, SessionInfo.getCompID(), 8);
                    if (!System.IO.Directory.Exists(FilePath + filePathCenter))
                    {
                        System.IO.Directory.CreateDirectory(FilePath + filePathCenter);
                    }
                    string url = upImgFile.FileName;
                    if (url == "")
                    {
                        this.ClientScript.RegisterStartupScript(this.GetType(), "", "alert('上传文件URL错误！');", true);
                        return;
                    }
                    // The extension comes from the last dot, so "seal.v2.png" gives ".png"; a name
                    // with no dot makes Substring throw, which the catch below reports.
                    string ext = url.Substring(url.LastIndexOf("."));
                    // Each saved file gets a new GUID name, so repeated uploads of the same image
                    // do not overwrite each other.
                    string fileName = filePathCenter + System.Guid.NewGuid().ToString() + ext;
                    this.upImgFile.PostedFile.SaveAs(FilePath + fileName);


                    #region 获取公章，并转换成黑白，保存成jpg格式
                    BitmapConverter BmpConverter = new BitmapConverter();

                    string fileNameJpg = filePathCenter + System.Guid.NewGuid().ToString() + ".jpg";
                    // The converted copies are all made from the saved upload, so it has to be
                    // written to disk first.
                    BmpConverter.Bitmap2Gray(FilePath +fileName, FilePath +fileNameJpg);
                    #endregion

                    #region 被叫发送 横版

                    string fileNameTif200_100 = filePathCenter + System.Guid.NewGuid().ToString() + ".tif"; //横版
                    BmpConverter.Bitmap2Tif(FilePath +fileName, FilePath + fileNameTif200_100, 204, 98);

                    #endregion

                    #region 被叫发送 竖版  暂时调成204*196,因为qualitynp内网转换出优图的tiff会是139长。
                    string fileNameTif200_200 = filePathCenter + System.Guid.NewGuid().ToString() + ".tif";
                    BmpConverter.Bitmap2Tif(FilePath +fileName, FilePath +fileNameTif200_200, 204, 196);
                    #endregion

                    string seqlRemark = txt_seqlRemark.Text.Trim();
                    string result = "";
                    // The record is added only after all four files exist; on success the redirect
                    // carries the user's new seal count.
                    if (db.AddUserSeal(sealName, seqno, fileName, fileNameJpg, fileNameTif200_100, fileNameTif200_200, seqlRemark))
                    {

                        int signNum = GetUserSealCount();
                        Response.Redirect("~/ElecSignature/sendOK.html?count=" + signNum);
                    }
                    else
                    {
                        this.ClientScript.RegisterStartupScript(this.GetType(), "", "alert('添加签章失败！" + result + "');", true);
                    }
                }
                catch (Exception ex)
                {
                    log.Error("添加、保存签章错误：" + ex.ToString());
                    this.ClientScript.RegisterStartupScript(this.GetType(), "", "alert('修改签章失败！');", true);
                }
            }
        }

        /// <summary>
        /// 判断是否存在的印章名称
        /// </summary>
        /// <param name="sealName"></param>
        /// <returns></returns>
        [AjaxPro.AjaxMethod()]
        public bool IsExistsTheSealName(string sealName)
        {
            return db.IsExistsTheSealName(sealName, SessionInfo.getSeqNo1());
        }

        /// <summary>
        /// 获取客户的印章数量
        /// </summary>
        /// <returns></returns>
        [AjaxPro.AjaxMethod()]
        public int GetUserSealCount()
        {
            return db.GetUserSealCount(SessionInfo.getSeqNo1());
        }

        /// <summary>
        /// 清除上传的30分钟后的图片
        /// </summary>
        [AjaxPro.AjaxMethod()]
        public void ClearUploadImages()
        {
            string imgFilePath = Server.MapPath("TmpImages");
            System.IO.DirectoryInfo dir = new DirectoryInfo(imgFilePath);
            FileInfo[] lstFile = dir.GetFiles();
            DateTime nowTime = DateTime.Now;
            foreach (FileInfo file in lstFile)
            {
                TimeSpan timeSpan = nowTime.Subtract(file.LastWriteTime);
                // Age is measured from the last write time and must exceed 30 minutes: a file
                // written at 10:00 is deleted by a call at 10:31 but kept by one at 10:30.
                if (timeSpan.TotalMinutes > 30)     //删除30分钟以前的图片文件
                {
                    file.Delete();
                }
            }
        }
    }
}
