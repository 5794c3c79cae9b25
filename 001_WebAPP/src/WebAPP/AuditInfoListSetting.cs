/*
 * Serves three request handlers for a list page, each building a fresh AuditInfoList from the
 * request parameters and returning text: the page's initial setup, a set of list rows converted to
 * JSON with the overall row count attached, and the row count by itself. No state is kept between
 * calls, so each handler depends only on the RequestParams it receives.
 */
using System.Data;
using Supervision.Biz.Common;
using Supervision.Biz.BasicInfo;
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;

namespace WebApp
{
    /// <summary>
    /// 法人单位基本信息
    /// </summary>
    public class AuditInfoListSetting : PageBase
    {
        /// <summary>
        /// 初始化UI
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUI(RequestParams RP)
        {
            AuditInfoList eSupervise = new AuditInfoList(RP);

            string sResult = eSupervise.InitUI(RP).ToString();

            return sResult;
        }

        #region "查询法人单位详细"

        /// <summary>
        /// 查询法人单位详细列表
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string GetListData(RequestParams RP)
        {
            Supervision.Common.GarveVikSecurity.Encrypt_DES desExecute = new Supervision.Common.GarveVikSecurity.Encrypt_DES();

            // The starting value is replaced by the out argument of GetListData.
            int iTotalCount = 1;

            DataSet dsResult = new AuditInfoList(RP).GetListData(RP, out iTotalCount);

            JsonDataSet jds = new JsonDataSet();
            jds.JsonDataSetCopyDataSet(dsResult);
            // The total rows figure comes from the separate count rather than from the copied
            // rows, and it is set on the table with this name in the result.
            jds["tab_s_auditinfo"].TableTotalRows = iTotalCount;

            return jds.ToString();
        }
        #endregion


        #region "初始化法人单位个数数量信息"
        /// <summary>
        /// 初始化法人单位个数数量信息。
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUICount(RequestParams RP)
        {
            var count = new AuditInfoList(RP).GetRowCount(RP);

            return count.ToString();
        }
        #endregion
    }
}
