/*
 * Serves the supervision clue list: initial UI data, a page of rows as JSON, and the total row
 * count. Each comes through a new SupervisionClueRecord built from the request parameters.
 */
using Supervision.Biz.CaseManagement;
using Supervision.Biz.Common;
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;

namespace WebApp
{
    public class SupervisionClueRecordSetting : PageBase
    {
        /// <summary>
        /// 初始化列表视图
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUI(RequestParams RP)
        {
            string result = new SupervisionClueRecord(RP).InitUI(RP).ToString();
            return result;
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="RP"></param>
        public string GetListData(RequestParams RP)
        {
            // count receives the total number of matching rows and is written, with the page of
            // data, into JSON under the table name tab_suprvisionclue.
            int count = 0;
            var data = new SupervisionClueRecord(RP).GetListData(RP, out count);

            return JSONHelper.DataSetToJSON(data, "tab_suprvisionclue", count);
        }

        /// <summary>
        /// 获取条数
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUICount(RequestParams RP)
        {
            string result = (new SupervisionClueRecord(RP)).GetRowCount(RP).ToString();
            return result;
        }
    }
}
