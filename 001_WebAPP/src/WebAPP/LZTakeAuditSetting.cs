/*
 * Exposes the 历年强制取证审批流程 approval page by forwarding each request to a fresh LZTakeAudit. It
 * covers UI setup, save, moving forward, and setting, cancelling, completing and checking a
 * delegate. Like the execution step, it offers no step-back method, so such a request through
 * PageInvokeMethod ends in {success:false}. Every call builds its own instance, and only InitUI
 * and Save stringify their results.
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
    /// 历年强制取证审批流程
    /// </summary>
    public class LZTakeAuditSetting : PageBase
    {
       #region InitUI(初始化频道)

        /// <summary>
        /// 初始化页面UI
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string InitUI(RequestParams param)
        {
            Supervision.Biz.CaseDetect.LZ.LZTakeAudit biz = new Supervision.Biz.CaseDetect.LZ.LZTakeAudit();
            // InitUI's result is returned as text.
            return biz.InitUI(param).ToString();
        }

        #endregion
        #region 保存强制取证审批
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string Save(RequestParams param)
        { 
            Supervision.Biz.CaseDetect.LZ.LZTakeAudit biz = new Supervision.Biz.CaseDetect.LZ.LZTakeAudit();

            // The save outcome is sent back through ToString.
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
          
            Supervision.Biz.CaseDetect.LZ.LZTakeAudit biz = new Supervision.Biz.CaseDetect.LZ.LZTakeAudit();
            // The next-step string from LZTakeAudit is returned unchanged.
            return biz.GoNext(param);
            
        }

       


        /// <summary>
        /// 设置代理
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string SetDelegate(RequestParams param)
        {
                Supervision.Biz.CaseDetect.LZ.LZTakeAudit biz = new Supervision.Biz.CaseDetect.LZ.LZTakeAudit();
                // The delegation call depends only on what param carries.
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
           
                Supervision.Biz.CaseDetect.LZ.LZTakeAudit biz = new Supervision.Biz.CaseDetect.LZ.LZTakeAudit();
                 // The cancel result passes straight through.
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
            Supervision.Biz.CaseDetect.LZ.LZTakeAudit biz = new Supervision.Biz.CaseDetect.LZ.LZTakeAudit();
            // The completion result is returned as is.
            return biz.CompleteDelegate(param);
    

        }

        /// <summary>
        /// 是否已有委托
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string ExistsDelegate(RequestParams param)
        {
            Supervision.Biz.CaseDetect.LZ.LZTakeAudit biz = new Supervision.Biz.CaseDetect.LZ.LZTakeAudit();
            // The answer to whether a delegation exists comes back as a string.
            return biz.ExistsDelegate(param);
        }
      
    }
}
