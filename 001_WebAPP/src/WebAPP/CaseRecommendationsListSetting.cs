/*
 * Serves the case-recommendation (案件建议书) list page. Every method builds a CaseRecommendationsList
 * from the request parameters and returns its result as a string. That result is UI setup text, a
 * row count, or JSON from JSONHelper.DataSetToJSON for either the recommendation table or the case
 * table. Calls share nothing, so they may arrive in any order.
 */
using System.Data;
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;
using Supervision.Common;
using Supervision.Biz;
using Supervision.Biz.Common;
using Supervision.Biz.Task;
using Supervision.DataAccess;
using Supervision.Common.GarveVikSecurity;
using Supervision.Biz.CaseRecommendations;
using Supervision.Biz.FileManagement;
using Supervision.Biz.CaseDetect.Common;


namespace WebApp
{
    #region CaseRecommendationsList(案件建议书)
    /// <summary>
    /// 案件建议书
    /// </summary>
    public class CaseRecommendationsListSetting : PageBase
    {
        #region InitUI(初始化UI)
        /// <summary>
        /// 初始化界面上的内容
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUI(RequestParams RP)
        {
           CaseRecommendationsList CaseRecommendationsList = new CaseRecommendationsList(RP);
           string strUI = CaseRecommendationsList.InitUI(RP).ToString();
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
           Encrypt_DES ed = new Encrypt_DES();

           int iChecked = 0;
            // GetListData fills iChecked through its out parameter, and that value travels with
            // the t_caserecommendations table into DataSetToJSON.
            DataSet DS = new CaseRecommendationsList(RP).GetListData(RP, out iChecked);
            return JSONHelper.DataSetToJSON(DS, "t_caserecommendations", iChecked); 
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
            // Cases are filtered by the unit ID stored in the cookie named by
            // EnumCookiesName.UnitID. The empty DataSetCase built just above is replaced by this
            // result.
            DS = new CaseRecommendationsList(RP).GetCaseListData(RP.Cookies[EnumCookiesName.UnitID.ToString()].Value);
            // The count sent is the number of t_case rows returned, so 3 rows give 3. A result
            // without a t_case table makes this lookup return null, and the Rows access would then
            // throw.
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
          // A fresh object is built only to ask for the row count, which is returned as text.
          return new CaseRecommendationsList(RP).GetRowCount(RP).ToString();
            
        }
        #endregion
    }
    #endregion
}
