/*
 * Serves the LGAuditList page and creates a new LGAuditList for every call. InitUI returns its
 * setup result as text, GetListData returns rows plus a total as JSON, and InitUICount returns the
 * row count alone.
 */
using System.Web;
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;
using System.Data;
using Supervision.Biz.CaseDetect.LG;

namespace WebApp
{
    public class LGAuditListSetting : System.Web.UI.Page
    {
        /// <summary>
        /// 初始化页面数据
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUI(RequestParams RP)
        {
            string json = new LGAuditList().InitUI(RP).ToString();
            return json;
        }

        /// <summary>
        /// 获取题纲审批记录分页数据
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string GetListData(RequestParams RP)
        {
            int totalCount = 0;
            // totalCount is filled through the out parameter and sent in the JSON next to the
            // rows. The JSON is named after the first table, so the DataSet needs at least one
            // table.
            DataSet ds_tgspjl = new LGAuditList().GetListData(RP, out totalCount);

            return JSONHelper.DataSetToJSON(ds_tgspjl, ds_tgspjl.Tables[0].TableName, totalCount, true);
        }

        /// <summary>
        /// 获取题纲审批记录数据统计
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUICount(RequestParams RP)
        {
            int recordCount = new LGAuditList().GetRowCount(RP);

            // Returned as bare digits, so 42 becomes "42", not wrapped in JSON.
            return recordCount.ToString();
        }
    }
}
