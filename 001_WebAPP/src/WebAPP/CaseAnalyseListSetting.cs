/*
 * Serves the case-analysis list page. Every public method builds a new CaseAnalyseList business
 * object and hands it the request parameters. It then returns the result as a string: page setup
 * text, a row count, or JSON made by JSONHelper.DataSetToJSON from either the analysis table or
 * the case table. The methods keep no state between calls, so the page can send its setup, count
 * and list requests in any order.
 */
using System.Data;
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;
using Supervision.Common;
using Supervision.Biz;
using Supervision.Biz.Common;
using Supervision.Biz.Task;
using Supervision.Biz.CaseDetect.CaseAnalyse;
using Supervision.Biz.FileManagement;

namespace WebApp
{
    #region CaseAnalyseList
    /// <summary>
    /// 案件分析列表
    /// </summary>
    public class CaseAnalyseListSetting : PageBase
    {
        #region InitUI(初始化UI)
        /// <summary>
        /// 初始化界面上的内容
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUI(RequestParams RP)
        {
            // A new business object is made on every call, so nothing from an earlier request
            // carries over.
            Supervision.Biz.CaseDetect.CaseAnalyse.CaseAnalyseList CaseAnalyseList = new Supervision.Biz.CaseDetect.CaseAnalyse.CaseAnalyseList();
            string strUI = CaseAnalyseList.InitUI(RP).ToString();
            return strUI;
        }
        #endregion

        #region GetListData(取得列表数据)
        /// <summary>
        /// 取得列表数据
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string GetListData(RequestParams RP)
        {
            Supervision.Biz.CaseDetect.CaseAnalyse.CaseAnalyseList CaseAnalyseList = new Supervision.Biz.CaseDetect.CaseAnalyse.CaseAnalyseList();

            // GetListData must assign iChecked through its out parameter, so its value, not this
            // 0, goes to DataSetToJSON along with the t_caseanalyse table.
            int iChecked = 0;
            DataSet DS = CaseAnalyseList.GetListData(RP, out iChecked);

            return JSONHelper.DataSetToJSON(DS, "t_caseanalyse", iChecked);
        }
        #endregion

        #region GetCaseListData(取得案件列表数据)
        /// <summary>
        /// 取得案件列表数据
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string GetCaseListData(RequestParams RP)
        {
            DataSetCase DS = new DataSetCase();
            int iChecked = 0;
            // This overload takes RP in its constructor, unlike the parameterless one used
            // elsewhere here. Cases are scoped by the unit ID read from the cookie named by
            // EnumCookiesName.UnitID. The DataSetCase created above is replaced by this result.
            DS = new CaseAnalyseList(RP).GetCaseListData(RP.Cookies[EnumCookiesName.UnitID.ToString()].Value);
            // The count sent is simply the number of rows returned, so 7 rows in t_case give 7.
            // The result must hold a table named t_case, because the name lookup yields null
            // otherwise and reading Rows would then throw.
            iChecked = DS.Tables["t_case"].Rows.Count;
            return JSONHelper.DataSetToJSON(DS, "t_case", iChecked, true);
        }

        #endregion

        #region 初始化查询条数
        /// <summary>
        /// 初始化查询条数
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUICount(RequestParams RP)
        {
            Supervision.Biz.CaseDetect.CaseAnalyse.CaseAnalyseList CaseAnalyseList = new Supervision.Biz.CaseDetect.CaseAnalyse.CaseAnalyseList();
            // GetRowCount's result is sent back only as text.
            return CaseAnalyseList.GetRowCount(RP).ToString();
        }
        #endregion
    }
    #endregion
}
