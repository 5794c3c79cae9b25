/*
 * Shows the session user's seals in a repeater and lets the user manage them. AjaxPro methods
 * rename a seal or change its remark without a postback, while repeater commands delete a seal or
 * open it for editing. Every request shares one static data-access object, and the list is bound
 * only on first load or after a successful delete.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using Fax.BLL;
using Fax.Model;
using Fax.SQLServerDAL;

namespace WebAPP.ElecSignature
{
    public partial class SignatureManager : System.Web.UI.Page
    {
        public static string FaxVirtualPath = System.Configuration.ConfigurationManager.AppSettings["FaxPath"];//文件相对路径

        private static Fax_UserSealListDb db = new Fax_UserSealListDb();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Registered on every load so the page emits client proxies for the AjaxMethod members
            // below.
            AjaxPro.Utility.RegisterTypeForAjax(typeof(SignatureManager));
            if (!IsPostBack)
                SealListDataBind();
        }

        /// <summary>
        /// 绑定“印章列表”
        /// </summary>
        private void SealListDataBind()
        {
            // A null DataSet shows the "no records" notice and a count of "0".
            DataSet ds = db.GetUserSealList(SessionInfo.getSeqNo1());
            if (ds == null)
            {
                Literal_Notice.Text = "<br /> 没有记录！";
                Rpt_UserSealList.DataSource = null;
                Rpt_UserSealList.DataBind();
                lbl_notice.InnerText = "0";
            }
            else
            {
                Literal_Notice.Text = "";
                Rpt_UserSealList.DataSource = ds;
                Rpt_UserSealList.DataBind();
                // The displayed count is the row count of the first table only.
                lbl_notice.InnerText = ds.Tables[0].Rows.Count.ToString();
            }
        }

        [AjaxPro.AjaxMethod]
        public static void UpdateUserSealName(int sealID, string newSealname)
        {
            db.UpdateUserSealName(sealID, newSealname, SessionInfo.getSeqNo1());
        }

        [AjaxPro.AjaxMethod]
        public static void UpdateUserSealRemark(int sealID, string newSealRemark)
        {
            db.UpdateUserSealRemark(sealID, newSealRemark, SessionInfo.getSeqNo1());
        }

        /// <summary>
        /// 根据印章ID，删除印章信息 
        /// </summary>
        /// <param name="sealID"></param>
        /// <returns></returns>
        public bool DeleteUserSeal(int sealID)
        {
            // Success means exactly one affected row, so 0 or 2 rows both report failure.
            return (db.DeleteUserSeal(sealID) == 1);
        }

        protected void Rpt_UserSealList_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            int sealID;
            if (e.CommandName == "delete")
            {
                sealID = Convert.ToInt32(e.CommandArgument);
                if (DeleteUserSeal(sealID))
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "", "alert('删除成功！')", true);
                    // Rebinding after a successful delete removes the row, while a failed delete
                    // leaves the list untouched.
                    SealListDataBind();
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "", "alert('删除失败！')", true);
                }
            }
            if (e.CommandName == "edit")
            {
                sealID = Convert.ToInt32(e.CommandArgument);
                // Editing reuses AddSignature.aspx, passing the seal ID in the sealid query
                // string.
                Response.Redirect("~/ElecSignature/AddSignature.aspx?sealid=" + sealID);
            }
        }
    }
}
