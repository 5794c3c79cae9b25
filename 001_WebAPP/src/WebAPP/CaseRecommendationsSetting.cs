/*
 * Forwards save, initial-UI and attachment-list requests to a CaseRecommendations built from the
 * same request parameters it is then called with. Unlike several neighbouring handler classes it
 * does not derive from PageBase.
 */
using Supervision.Biz.CaseRecommendations;
using Supervision.Common.Web;
using Supervision.Biz.Common;
using System.Data;
using Supervision.Common.Web.JSON;

namespace WebApp
{
    /// <summary>
    /// 案件建议
    /// </summary>
    public class CaseRecommendationsSetting
    {
        #region "保存对象"
        /// <summary>
        /// 保存对象
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string SaveCaseRecommendations(RequestParams RP)
        {
            CaseRecommendations sExecute = new CaseRecommendations(RP);

            // The SaveResult is returned through its ToString form, so the caller receives
            // whatever text that type produces.
            SaveResult sResult = sExecute.Save(RP);

            return sResult.ToString();
        }
        #endregion

        #region "初始化UI"
        public string InitUI(RequestParams param)
        {
            CaseRecommendations eCaseRecommendations = new CaseRecommendations(param);

            string sResult = eCaseRecommendations.InitUI(param).ToString();

            return sResult;
        }
        #endregion

        #region "附件列表"
        public string GetRecommendationsAttachmentList(RequestParams RP)
        {
            CaseRecommendations eCaseRecommendations = new CaseRecommendations(RP);

            DataSet sResult = eCaseRecommendations.GetRecommendationsAttachmentList(RP);

            // The attachment DataSet is copied into a JsonDataSet so it can be returned as a JSON
            // string; no total-row figure is set here.
            Supervision.Common.Web.JSON.JsonDataSet jds = new Supervision.Common.Web.JSON.JsonDataSet();
            jds.JsonDataSetCopyDataSet(sResult);
            return jds.ToString();
        }
        #endregion
    }
}
