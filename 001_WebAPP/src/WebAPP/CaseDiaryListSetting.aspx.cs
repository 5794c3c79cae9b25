/*
 * Serves the case diary list page: every handler builds a new CaseDiaryList from the request and
 * either returns its UI definition or row count as text, or turns a DataSet into grid JSON with
 * JSONHelper.DataSetToJSON. The grid handlers pass the serializer a table name, a total and a
 * final true flag. The total comes from the business layer through an out parameter, except in
 * GetCase, where it is counted here.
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
using Supervision.Common.Web;
using Supervision.Biz.FileManagement;
using Supervision.Common;
using Supervision.Biz.Common;
using Supervision.Biz.CaseDiary;

namespace WebApp
{
    public partial class CaseDiaryListSetting : PageBase
    {
        /// <summary>
        /// 初始化页面
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUI(RequestParams RP)
        {
            // The business object is given the request both in its constructor and in the call.
            string uijson = new CaseDiaryList(RP).InitUI(RP).ToString();
            return uijson;
        }

        /// <summary>
        /// 获得GRID数据源
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public String GetListData(RequestParams RP)
        {
            Supervision.Common.GarveVikSecurity.Encrypt_DES des = new Supervision.Common.GarveVikSecurity.Encrypt_DES();
            int totalcount = 0;
            // totalcount starts at 0 and is overwritten through the out parameter; the JSON
            // carries this value as the total, which need not equal the number of rows in ds.
            DataSet ds = new CaseDiaryList(RP).GetListData(RP, out totalcount);
            // Only the table named t_casediary is serialized from ds.
            return JSONHelper.DataSetToJSON(ds, "t_casediary", totalcount, true);
        }
        /// <summary>
        /// 获取总数量
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public String InitUICount(RequestParams RP)
        {
            // Returns the count as plain text, not JSON.
            return new CaseDiaryList(RP).GetRowCount(RP).ToString();
        }

        /// <summary>
        /// 获得GRID数据源
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public String GetCaseListData(RequestParams RP)
        {
            int totalcount = 0;
            // Same pattern as GetListData, but the rows are read from the t_case table.
            DataSet ds = new CaseDiaryList(RP).GetCaseListData(RP, out totalcount);
            return JSONHelper.DataSetToJSON(ds, "t_case", totalcount, true);
        }

        /// <summary>
        /// 获得案件
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public String GetCase(RequestParams RP)
        {
            DataSetCase ds = new DataSetCase();
            int totalcount = 0;

            // The department id comes from the cookie named EnumCookiesName.DeptID.ToString(), not
            // from any posted form field, so the case list follows the caller's cookie.
            ds = new CaseDiaryList(RP).GetCase(RP.Cookies[EnumCookiesName.DeptID.ToString()].Value);
            // Here the total is simply the number of rows returned: for example, 12 rows in t_case
            // give a total of 12.
            totalcount = ds.Tables["t_case"].Rows.Count;

            return JSONHelper.DataSetToJSON(ds, "t_case", totalcount, true);
        }
    }
}
