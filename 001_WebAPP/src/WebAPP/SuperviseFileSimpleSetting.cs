/*
 * Handles save, initial-UI and attachment-delete requests by building a SuperviseFileSimple from
 * the request parameters and calling the matching method on it. Save and InitUI return the
 * result's ToString text; FileDeleted wraps the returned text in a small object literal.
 */
using Supervision.Biz.CaseManagement.Supervise;
using Supervision.Common.Web;
using Supervision.Biz.Common;
using Supervision.Common.Web.JSON;

namespace WebApp
{
    /// <summary>
    /// 立案信息子页面
    /// </summary>
    public class SuperviseFileSimpleSetting : PageBase
    {

        #region "保存对象"
        /// <summary>
        /// 保存对象
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string SaveSuperviseFileSimple(RequestParams RP)
        {
            SuperviseFileSimple sExecute = new SuperviseFileSimple(RP);

            SaveResult sResult = sExecute.Save(RP);

            return sResult.ToString();
        }
        #endregion

        #region "初始化UI"
        public string InitUI(RequestParams param)
        {
            SuperviseFileSimple eSupervise = new SuperviseFileSimple(param);

            string sResult = eSupervise.InitUI(param).ToString();

            return sResult;
        }
        #endregion

        #region "删除案件信息中单位信息附件"
        /// <summary>
        /// 删除附件记录
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string FileDeleted(RequestParams param)
        {
            SuperviseFileSimple eSupervise = new SuperviseFileSimple(param);
            string ret = eSupervise.FileDeleted(param);
            // The returned text is inserted unquoted, so a result of true yields {success:true}.
            string sResult = "{success:" + ret + "}";
            return sResult;
        }
        #endregion
    }
}
