/*
 * Backs the units list grid. Each handler builds a new UnitsList from the request and returns its
 * UI definition, its row count as text, or the tab_unit table as grid JSON with the total reported
 * by the business layer.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Supervision.Common.Web.JSON;
using Supervision.Common.Web;
using Supervision.Biz.BasicInfo;
using Supervision.Common.GarveVikSecurity;

namespace WebApp
{
    public partial class UnitsListSetting : PageBase
    {

        public string InitUI(RequestParams RP)
        {
            string uijson = new UnitsList(RP).InitUI(RP).ToString();
            return uijson;
        }

        public String GetListData(RequestParams RP)
        {
            Supervision.Common.GarveVikSecurity.Encrypt_DES des = new Supervision.Common.GarveVikSecurity.Encrypt_DES();
            int totalcount = 0;
            // totalcount is set through the out parameter and need not match the number of rows in
            // ds.
            DataSet ds = new UnitsList(RP).GetListData(RP, out totalcount);
            return JSONHelper.DataSetToJSON(ds, "tab_unit", totalcount, true);
        }
        public String InitUICount(RequestParams RP)
        {
            return new UnitsList(RP).GetRowCount(RP).ToString();
        }
    }
}
