/*
 * Exposes three handlers over CaseHandling, each constructing a new instance per call with no
 * arguments, so nothing is shared between calls and the request parameters carry everything. They
 * return initial UI data as a string, a set of list rows converted to JSON together with a total
 * count, and the count by itself.
 */
using System.Data;
using Supervision.Biz.Common;
using Supervision.Biz.CaseManagement.Supervise;
using Supervision.Biz.CaseDetect;
using Supervision.Biz.CaseManagement;
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;

namespace WebApp
{
    /// <summary>
    /// 审核处理
    /// </summary>
    public class CaseHandlingSetting : PageBase
    {
        /// <summary>
        ///   初始化UI
        ///   2015-05-15
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUI(RequestParams RP)
        {
            CaseHandling eCasefileTreating = new CaseHandling();

            string sResult = eCasefileTreating.InitUI(RP).ToString();

            return sResult;
        }

        /// <summary>
        ///   加载列表数据
        ///   2015-05-15
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string GetListData(RequestParams RP)
        {
            CaseHandling eCasefileTreating = new CaseHandling();

            int iTotalCount = 0;

            // GetListData fills the total through the out argument, overwriting the zero set just
            // above.
            DataSet dsResult = eCasefileTreating.GetListData(RP, out iTotalCount);
            // The rows and the total travel together under the name case, so the client gets both
            // in one reply.
            return JSONHelper.DataSetToJSON(dsResult, "case", iTotalCount, true);

        }

        /// <summary>
        ///   初始化UI总共条数
        ///   2015-05-15
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUICount(RequestParams RP)
        {
            var count = new CaseHandling().GetRowCount(RP);

            return count.ToString();
        }
    }
}
