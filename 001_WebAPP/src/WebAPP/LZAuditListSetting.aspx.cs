/*
 * Backs the LZ audit list grid with a new LZAuditList on each call, returning its UI definition, a
 * JSON page of rows, or a row count.
 */
using System;
using System.Data;
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;
using Supervision.Biz.Common;
using Supervision.Biz.CaseDetect.LZ;

namespace WebApp
{
    public partial class LZAuditListSetting : System.Web.UI.Page
    {

        public string InitUI(RequestParams RP)
        {
            string uijson = new LZAuditList().InitUI(RP).ToString();
            return uijson;
        }

        public String GetListData(RequestParams RP)
        {
            int totalcount = 0;
            DataSet ds = new LZAuditList().GetListData(RP, out totalcount);
            // The serializer uses the first table's own name and the out-parameter total, not the
            // row count of ds.
            return JSONHelper.DataSetToJSON(ds, ds.Tables[0].TableName, totalcount, true);
        }

        public String InitUICount(RequestParams RP)
        {
            return new LZAuditList().GetRowCount(RP).ToString();
        }
    }
}
