/*
 * Returns fax-company account data as page text. The query-string seqNo is checked against the
 * session owner before the lookup, an empty result is rewritten to a zero-row form, and the
 * response ends once the text is written.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using InterfaceDAL;
using Renravex.Comm.InterfaceValidate;

namespace InterfaceWeb.Data
{
    public partial class ChargeFaxCompToSubData : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing seqNo falls back to "-1" before going through GetKey.
            int seqNo = Convert.ToInt32(Renravex.Comm.InterfaceValidate.Validate.GetKey(Request.QueryString["seqNo"] == null ? "-1" : Request.QueryString["seqNo"].ToString()));
            // Session identity is the company ID when it is nonzero, otherwise the session seqNo;
            // any other requested value becomes -1.
            if (seqNo != (SessionInfo.getCompID() != 0 ? SessionInfo.getCompID() : SessionInfo.getSeqNo()))
            {
                seqNo = -1;
            }
            GetAccountBySeqNo(seqNo);
        }

        #region private method
        /// <summary>
        /// 查询信息
        /// </summary>
        /// <param name="seqNo">客户号</param>
        protected void GetAccountBySeqNo(int seqNo)
        {
            string rlt = "";
            try
            {
                rlt = IClientCostDB.GetFaxCompAccount(seqNo, 50, 1, -1);
            }
            catch (Exception ex)
            {
                // After a failure rlt stays "", so an empty body is written.
                Renravex.Comm.SysUtility.SysLog.Error("查询企业用户金额账户信息异常：" + ex.ToString());
            }
            //无记录则输出空值"{page: 1,total: 0,rows: []}"

            if (rlt == "{page:1,total:,rows:]}")
            {
                rlt = "{page: 1,total: 0,rows: []}";
            }
            // Response.End stops the page, so nothing else is written after this text.
            Response.Write(rlt);
            //输出相应值后，页面结束
            Response.End();
        }
        #endregion
    }
}
