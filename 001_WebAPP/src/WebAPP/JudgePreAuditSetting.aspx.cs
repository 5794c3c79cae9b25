/*
 * Page methods for the pre-audit step of the judge workflow. Each one creates a new JudgePreAudit
 * and returns its result as a string. They cover UI setup, save or submit, moving the flow forward
 * or back, and setting, cancelling, completing or checking a delegated spot check.
 */
using System;
using Supervision.Common.Web;
using Supervision.Biz;
using Supervision.Biz.Common;
using Supervision.Biz.CaseDetect.Judge;

namespace WebApp
{
    public partial class JudgePreAuditSetting
    {
        #region  加载任务信息
        #region 初始化流程信息
        public string InitUI(RequestParams param)
        {
            string result = new JudgePreAudit().InitUI(param).ToString();
            return result;
        }
        #endregion
        #endregion

        #region  保存或提交
        /// <summary>
        /// Save's result object is converted with ToString, like InitUI's; the flow and delegate
        /// calls already return strings.
        /// </summary>
        public String Save(RequestParams param)
        {
            string result = new JudgePreAudit().Save(param).ToString();
            return result;
        }
        #endregion

        #region 流程转向
        public string GoNext(RequestParams param)
        {
            return new JudgePreAudit().GoNext(param);
        }

        public string GoBack(RequestParams param)
        {
            return new JudgePreAudit().GoBack(param);
        }
        #endregion

        #region 抽查
        public string SetDelegate(RequestParams param)
        {
            return new JudgePreAudit().SetDelegate(param);
        }
        public string CancelDelegate(RequestParams param)
        {
            return new JudgePreAudit().CancelDelegate(param);
        }
        public string CompleteDelegate(RequestParams param)
        {
            return new JudgePreAudit().CompleteDelegate(param);
        }
        public string ExistsDelegate(RequestParams param)
        {
            return new JudgePreAudit().ExistsDelegate(param);
        }
        #endregion
    }
}
