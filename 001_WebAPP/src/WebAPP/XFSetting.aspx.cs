/*
 * Saves and loads the XF form through a new XF object built from the request, returning each
 * result as text through ToString.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OracleClient;
using Supervision.Biz.Common;
using Supervision.Biz.CaseDetect;
using Supervision.Common.Web.JSON;
using Supervision.Common.Web;

namespace WebApp
{
    public partial class XFSetting : PageBase
    {
        public string SaveXF(RequestParams RP)
        {
            // SaveXF shares nothing with InitUI, because each method creates its own XF.
            SaveResult ret = new XF(RP).Save(RP);
            return ret.ToString();
        }

        public string InitUI(RequestParams param)
        {
            string uijson = new XF(param).InitUI(param).ToString();
            return uijson;
        }
    }
}
