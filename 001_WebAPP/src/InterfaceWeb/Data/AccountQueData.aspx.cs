/*
 * On a first load, reads the posted SeqNo and productId and checks SeqNo against the session user.
 * It then writes the account lookup result as the whole response body; the fields carry the form
 * values from Page_Load to BingData.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace InterfaceWeb.Data
{
    public class AccountQueData : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        #region 字段
        private string seqNo = "";
        private string productId = "";
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Request.Form["SeqNo"] != null)
                {
                    seqNo = Renravex.Comm.InterfaceValidate.Validate.GetKey(Server.UrlDecode(Request.Form["SeqNo"].ToString()));
                }
                if (Request.Form["productId"] != null)
                {
                    productId = Server.UrlDecode(Request.Form["productId"].ToString());
                }
                else
                {
                    // Without productId, nothing is queried or written.
                    return;
                }
                InterfaceDAL.LoginInfo info = Session["UserInfo"] as InterfaceDAL.LoginInfo;
                // A nonzero CompID is compared instead of SeqNo; e.g. CompID 0 and SeqNo 15
                // require SeqNo to be "15".
                if (info == null || seqNo != (info.CompID != 0 ? info.CompID : info.SeqNo).ToString())
                {
                    return;
                }
                BingData();
            }
        }

        // 执行查询
        protected void BingData()
        {
            string result = "";
            // Any lookup failure leaves result empty, so an empty body is sent.
            try
            {
                result = InterfaceDAL.IClientCostDB.GetAccountBySeqNoAndProductId(seqNo, productId);
            }
            catch (Exception)
            {
            }
            Response.Write(result);
            // Ending here keeps page markup out of the written result.
            Response.End();

        }
    }
}
