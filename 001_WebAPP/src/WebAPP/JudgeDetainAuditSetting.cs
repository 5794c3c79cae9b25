/*
 * Exposes the judicial-detention approval flow (司法拘留审批流程) to the page by forwarding each request
 * to a fresh JudgeDetainAudit. It covers UI setup, save, next and previous steps, and setting,
 * cancelling, completing and checking a delegate. Calls share no state, so each workflow action
 * depends only on what RequestParams carries. Only InitUI and Save convert their results with
 * ToString; the others already return strings and pass them straight back. The class does not
 * derive from PageBase.
 */
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;
using Supervision.Common;
using Supervision.Biz;
using Supervision.Biz.Common;
using Supervision.Biz.Task;
using Supervision.DataAccess;
using System.Data.OracleClient;

namespace WebApp
{
    /// <summary>
    /// 司法拘留审批流程
    /// </summary>
    public class JudgeDetainAuditSetting
    {
       #region InitUI(初始化频道)

        /// <summary>
        /// 初始化页面UI
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string InitUI(RequestParams param)
        {
            Supervision.Biz.CaseDetect.Judge.JudgeDetainAudit biz = new Supervision.Biz.CaseDetect.Judge.JudgeDetainAudit();
            // InitUI's result is turned into text for the page.
            return biz.InitUI(param).ToString();
        }

        #endregion
        #region 保存调查
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string Save(RequestParams param)
        { 
            Supervision.Biz.CaseDetect.Judge.JudgeDetainAudit biz = new Supervision.Biz.CaseDetect.Judge.JudgeDetainAudit();

            // Save returns an object that is sent back as its ToString text.
            return biz.Save(param).ToString();
        }
        #endregion

        /// <summary>
        /// 前往下一个步骤
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GoNext(RequestParams param)
        {
          
            Supervision.Biz.CaseDetect.Judge.JudgeDetainAudit biz = new Supervision.Biz.CaseDetect.Judge.JudgeDetainAudit();
            // The next-step result is the business object's own string, returned unchanged.
            return biz.GoNext(param);
            
        }

        /// <summary>
        /// 回退步骤
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GoBack(RequestParams param)
        {
            Supervision.Biz.CaseDetect.Judge.JudgeDetainAudit biz = new Supervision.Biz.CaseDetect.Judge.JudgeDetainAudit();
            // Stepping back uses a separate instance from GoNext, so nothing from a previous step
            // call is remembered here.
            return biz.GoBack(param);
        }

        /// <summary>
        /// 设置代理
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string SetDelegate(RequestParams param)
        {
                Supervision.Biz.CaseDetect.Judge.JudgeDetainAudit biz = new Supervision.Biz.CaseDetect.Judge.JudgeDetainAudit();
                // Setting a delegate needs nothing but param, so the target of the delegation must
                // be in the request.
                return biz.SetDelegate(param);
          
        }

        #region 取消代理
        /// <summary>
        /// 取消代理
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string CancelDelegate(RequestParams param)
        {
           
                Supervision.Biz.CaseDetect.Judge.JudgeDetainAudit biz = new Supervision.Biz.CaseDetect.Judge.JudgeDetainAudit();
                // The cancel result passes through as it is.
                return biz.CancelDelegate(param);
           
        }
        #endregion

        /// <summary>
        /// 完成委托
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string CompleteDelegate(RequestParams param)
        {
            Supervision.Biz.CaseDetect.Judge.JudgeDetainAudit biz = new Supervision.Biz.CaseDetect.Judge.JudgeDetainAudit();
            // Completing the delegation returns the business string unchanged.
            return biz.CompleteDelegate(param);
    
        }

        /// <summary>
        /// 是否已有委托
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string ExistsDelegate(RequestParams param)
        {
            Supervision.Biz.CaseDetect.Judge.JudgeDetainAudit biz = new Supervision.Biz.CaseDetect.Judge.JudgeDetainAudit();
            // The existence check comes back as a string, so the page reads its answer from text.
            return biz.ExistsDelegate(param);
        }
    }
}
