/*
 * Serves the LG file list grid through a new LGFileList on each call: UI setup, rows as JSON, an
 * Excel export and a row count. The grid reads its filter from the posted form. The export reads
 * the same kind of filter from the query string, along with the headers, dataindexs and title
 * values used to lay out the sheet.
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
using Supervision.Biz.CaseDetect.LG;
using Supervision.Common.Web;
using Supervision.Common.GarveVikSecurity;
namespace WebApp
{
    public partial class LGFileListSetting : System.Web.UI.Page
    {

        public string InitUI(RequestParams RP)
        {
            string uijson = new LGFileList().InitUI(RP).ToString();
            return uijson;
        }

        public String GetListData(RequestParams RP)
        {
            Supervision.Common.GarveVikSecurity.Encrypt_DES des = new Supervision.Common.GarveVikSecurity.Encrypt_DES();
            int totalcount = 0;
            // Only RequestForm is passed, whereas InitUI and InitUICount receive the whole
            // request.
            DataSet ds = new LGFileList().GetListData(RP.RequestForm, out totalcount);
            // The table name is taken from the first table in ds rather than fixed, so ds needs at
            // least one table.
            return JSONHelper.DataSetToJSON(ds, ds.Tables[0].TableName, totalcount, true);
        }

        public string ExportLGExcel(RequestParams RP)
        {
            int totalcount = 0;
            DataSet ds = new LGFileList().GetListData(RP.QueryString, out totalcount);
            // The headers, dataindexs and title values come straight from the query string and
            // reach ExportExcelByDataGrid unparsed.
            return Supervision.Common.Web.ExportExcel.ExportExcelByDataGrid(ds,
                RP.QueryString["headers"], RP.QueryString["dataindexs"],
                RP.QueryString["title"]);
        }

        public String InitUICount(RequestParams RP)
        {
            return new LGFileList().GetRowCount(RP).ToString();
        }
    }
}
