/*
 * Serves the XFRepeatedList list view: initial UI data, a page of rows as JSON from table
 * tbl_xf_repeated, and a row count. Each comes through a new XFRepeatedList built from the request
 * parameters.
 */
using System.Data;
using Supervision.Biz.CaseDetect;
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;

namespace WebApp
{
    public class XFRepeatedListSetting : PageBase
    {
        /// <summary>
        /// 初始化列表视图
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUI(RequestParams RP)
        {
            string result = new XFRepeatedList(RP).InitUI(RP).ToString();
            return result;
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="RP"></param>
        public string GetListData(RequestParams RP)
        {
            // count receives the total number of matching rows and is passed with the page to the
            // JSON helper.
            int count = 0;
            DataSet data = new XFRepeatedList(RP).GetListData(RP, out count);

            return JSONHelper.DataSetToJSON(data, "tbl_xf_repeated", count, true);
        }

        /// <summary>
        /// 获取条数
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUICount(RequestParams RP)
        {
            return new XFRepeatedList(RP).GetRowCount(RP).ToString();
        }
    }
}
