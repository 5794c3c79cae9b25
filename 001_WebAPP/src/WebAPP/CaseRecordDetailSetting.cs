/*
 * Links the case-record detail page to SupervisionCaseRecordDetail, offering a save call and a
 * UI-setup call. Each call builds its own SupervisionCaseRecordDetail from the request parameters
 * and returns the business result as a string.
 */
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;
using Supervision.Common;
using Supervision.Biz;
using Supervision.Biz.Common;
using Supervision.Biz.Task;
using Supervision.Biz.CaseManagement;
using System.Web;

namespace WebApp
{
    #region CaseRecordDetail
    /// <summary>
    /// CaseRecordDetail
    /// </summary>
    public class CaseRecordDetailSetting : PageBase
    {
        #region SaveCaseRecordDetail(保存)
        
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string SaveCaseRecordDetail(RequestParams RP)
        {
            Supervision.Biz.CaseManagement.SupervisionCaseRecordDetail SupervisionCaseRecordDetail = new Supervision.Biz.CaseManagement.SupervisionCaseRecordDetail(RP);
            // RP is given to both the constructor and Save. The SaveResult goes back through its
            // ToString.
            Supervision.Biz.Common.SaveResult saveResult = SupervisionCaseRecordDetail.Save(RP);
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
            Supervision.Biz.CaseManagement.SupervisionCaseRecordDetail SupervisionCaseRecordDetail = new Supervision.Biz.CaseManagement.SupervisionCaseRecordDetail(param);
            // InitUI's return value is converted to text before it is returned.
            string strUI = SupervisionCaseRecordDetail.InitUI(param).ToString();
            return strUI;
        }
        #endregion
    }
    #endregion
}
