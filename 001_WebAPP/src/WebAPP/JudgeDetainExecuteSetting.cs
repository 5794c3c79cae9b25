/*
 * Exposes the judicial-detention execution step (司法拘留执行) by forwarding each request to a fresh
 * JudgeDetainExecute. It covers UI setup, save, moving forward, and setting, cancelling,
 * completing and checking a delegate. There is no step-back method, so a back request sent through
 * PageInvokeMethod finds no method and gets its {success:false} reply. Nothing is kept between
 * calls, and only InitUI and Save convert their results with ToString.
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
    /// 司法拘留执行
    /// </summary>
    public class JudgeDetainExecuteSetting
    {
       #region InitUI(初始化频道)

        /// <summary>
        /// 初始化页面UI
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string InitUI(RequestParams param)
        {
            Supervision.Biz.CaseDetect.Judge.JudgeDetainExecute biz = new Supervision.Biz.CaseDetect.Judge.JudgeDetainExecute();
            // The UI object is converted to text before returning.
            return biz.InitUI(param).ToString();
        }

        #endregion
        #region 保存司法拘留执行
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string Save(RequestParams param)
        { 
            Supervision.Biz.CaseDetect.Judge.JudgeDetainExecute biz = new Supervision.Biz.CaseDetect.Judge.JudgeDetainExecute();

            // The save result reaches the page as its ToString text.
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
          
            Supervision.Biz.CaseDetect.Judge.JudgeDetainExecute biz = new Supervision.Biz.CaseDetect.Judge.JudgeDetainExecute();
            // Moving forward uses only param, and the business string is returned unchanged.
            return biz.GoNext(param);
            
        }

       


        /// <summary>
        /// 设置代理
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string SetDelegate(RequestParams param)
        {
                Supervision.Biz.CaseDetect.Judge.JudgeDetainExecute biz = new Supervision.Biz.CaseDetect.Judge.JudgeDetainExecute();
                // A new instance serves each delegation call, so delegation state lives outside
                // this class.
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
           
                Supervision.Biz.CaseDetect.Judge.JudgeDetainExecute biz = new Supervision.Biz.CaseDetect.Judge.JudgeDetainExecute();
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
            Supervision.Biz.CaseDetect.Judge.JudgeDetainExecute biz = new Supervision.Biz.CaseDetect.Judge.JudgeDetainExecute();
            // Completing the delegation returns the business string as it is.
            return biz.CompleteDelegate(param);
    

        }

        /// <summary>
        /// 是否已有委托
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string ExistsDelegate(RequestParams param)
        {
            Supervision.Biz.CaseDetect.Judge.JudgeDetainExecute biz = new Supervision.Biz.CaseDetect.Judge.JudgeDetainExecute();
            // The existence check is answered as text, not as a bool.
            return biz.ExistsDelegate(param);
        }
      
    }
}
