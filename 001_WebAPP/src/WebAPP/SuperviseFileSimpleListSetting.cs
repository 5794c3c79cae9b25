/*
 * Serves the supervision-file short list: page setup, the list data and the total row count, each
 * through a new SuperviseFileSimpleList built from the request.
 */
using Supervision.Common.Web;
using Supervision.Biz.Common;
using Supervision.Biz.CaseManagement.Supervise;
using Supervision.Common.Web.JSON;

namespace WebApp
{
    public class SuperviseFileSimpleListSetting : PageBase
    {
        /// <summary>
        /// 得到督办基本页面
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUI(RequestParams RP)
        {
            string result = new SuperviseFileSimpleList(RP).InitUI(RP).ToString();
            return result;
        }

        /// <summary>
        /// 查询督办列表
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string GetListData(RequestParams RP)
        {
            int tablecount = 0;
            // GetListData fills tablecount through its out parameter. That total is passed to
            // JSONHelper.DataSetToJSON together with the rows, under the table name
            // t_supervisefilesimple.
            System.Data.DataSet dataSet = new SuperviseFileSimpleList(RP).GetListData(RP, out tablecount);

            string tableName = "t_supervisefilesimple";
            return JSONHelper.DataSetToJSON(dataSet, tableName, tablecount, true);
        }

        /// <summary>
        /// 查询督办总数
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUICount(RequestParams RP)
        {
            // Returns only the count, as text.
            string result = new SuperviseFileSimpleList(RP).GetRowCount(RP).ToString();
            return result;
        }
    }
}
