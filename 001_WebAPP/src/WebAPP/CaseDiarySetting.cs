/*
 * Links the case-report (案情汇报) page to the CaseDiary business object: one method saves the posted
 * report and the other builds the page UI. Each call constructs its own CaseDiary from the request
 * parameters, so no state is shared.
 */
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;
using Supervision.Common;
using Supervision.Biz;
using Supervision.Biz.Common;
using Supervision.Biz.Task;
using Supervision.Biz.CaseDetect.CaseDiary;

namespace WebApp
{
    #region CaseDiary
    /// <summary>
    /// 案情汇报
    /// </summary>
    public class CaseDiarySetting : PageBase
    {
        #region SaveCaseDiary(保存案情汇报)
        
        /// <summary>
        /// 保存案情汇报
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string SaveCaseDiary(RequestParams RP)
        {
            Supervision.Biz.CaseDetect.CaseDiary.CaseDiary CaseDiary = new Supervision.Biz.CaseDetect.CaseDiary.CaseDiary(RP);

            // The same RP goes to both the constructor and Save. The SaveResult is returned
            // through its ToString, so that text is exactly what the page receives.
            Supervision.Biz.Common.SaveResult saveResult = CaseDiary.Save(RP);

            return saveResult.ToString();
        }
        #endregion

        #region 初始化页面UI
        /// <summary>
        /// 初始化页面UI
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string InitUI(RequestParams param)
        {
            Supervision.Biz.CaseDetect.CaseDiary.CaseDiary CaseDiary = new Supervision.Biz.CaseDetect.CaseDiary.CaseDiary(param);
            // InitUI's result is turned into text before it leaves this layer.
            string strUI = CaseDiary.InitUI(param).ToString();
            return strUI;
        }
        #endregion
    }
    #endregion
}
