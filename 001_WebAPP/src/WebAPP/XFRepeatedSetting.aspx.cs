/*
 * Loads and saves the XFRepeated form, creating the business object from the request each time and
 * returning text.
 */
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;
using Supervision.Biz.Common;
using Supervision.Biz.CaseDetect;

namespace WebApp
{
    public partial class XFRepeatedSetting : PageBase
    {
        public string InitUI(RequestParams RP)
        {
            string uijson = new XFRepeated(RP).InitUI(RP).ToString();
            return uijson;
        }

        public string SaveXFRepeated(RequestParams RP)
        {
            // The save result is converted to text with ToString.
            SaveResult ret = new XFRepeated(RP).Save(RP);
            return ret.ToString();
        }
    }
}
