/*
 * Backs the XF report-by-date grid. Each call builds a new XFReportByDate from the request and
 * returns its UI definition, its row count, or the tab_person_xf table as grid JSON.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OracleClient; 
using Supervision.Common.Web.JSON;
using Supervision.Biz.CaseDetect;
using Supervision.Common.Web;
using Supervision.Biz.Common;
using Supervision.Common;
using Supervision.Common.GarveVikSecurity;

namespace WebApp
{
    public partial class XFReportByDateSetting : PageBase
    {
        public string InitUI(RequestParams RP)
        {
            string uijson = new XFReportByDate(RP).InitUI(RP).ToString();
            return uijson;
        }

        public String GetListData(RequestParams RP)
        {
            Supervision.Common.GarveVikSecurity.Encrypt_DES des = new Supervision.Common.GarveVikSecurity.Encrypt_DES();
            int totalcount = 0;
            // totalcount, set through the out parameter, is the total that the JSON reports.
            DataSet ds = new XFReportByDate(RP).GetListData(RP, out totalcount);
            return JSONHelper.DataSetToJSON(ds, "tab_person_xf", totalcount, true);
        }
        public String InitUICount(RequestParams RP)
        {
            // ToString gives the count as plain text, not JSON.
            return new XFReportByDate(RP).GetRowCount(RP).ToString();
        }
    }
}
