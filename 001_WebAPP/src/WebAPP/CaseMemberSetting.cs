/*
 * Handles the 审核领导分配 page through the CaseMember business object: building the UI, saving the
 * assignment, and moving the workflow to its next step. Every method creates a new CaseMember with
 * no arguments and passes it the whole RequestParams.
 */
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;
using Supervision.Common;
using Supervision.Biz;
using Supervision.Biz.Common;
using Supervision.Biz.Task;
using Supervision.Biz.CaseDetect.Common;
using Supervision.Biz.CaseDetect.Verify;

namespace WebApp
{
    #region CaseMember
    /// <summary>
    /// 审核领导分配
    /// </summary>
    public class CaseMemberSetting : PageBase
    {
        #region InitUI
        /// <summary>
        /// 初始化界面上的内容
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string InitUI(RequestParams param)
        {
            //案源初审交办单
            CaseMember Biz = new CaseMember();
            return Biz.InitUI(param).ToString();
        }
        #endregion
        #region Save
        /// <summary>
        /// 交办案件用UI
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string Save(RequestParams param)
        {
            //案源初审交办单
            CaseMember Biz = new CaseMember();
            // Save's result is sent back as its ToString text.
            return Biz.Save(param).ToString();
        }

        #endregion
        #region 前往下一个步骤
        /// <summary>
        /// 前往下一个步骤
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GoNext(RequestParams param)
        {
            CaseMember Biz = new CaseMember();
            // GoNext already returns a string, so it is passed straight through, unlike the InitUI
            // and Save results, which are converted.
            return Biz.GoNext(param);
        }
        #endregion
    }
    #endregion
}
