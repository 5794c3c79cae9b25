/*
 * Routes each request for this sub-page to a fresh FormalApply object, passing the RequestParams
 * straight through. InitUI and Save convert the business result with ToString, while the step
 * actions GoNext and GoBack and the four delegate actions return the business layer's string
 * untouched. Because a new object is made on every call and the class has no fields, any state
 * that must persist across calls, such as progress through the steps or a delegation set earlier,
 * has to live in the request or behind FormalApply.
 */
using Supervision.Biz.Common;
using Supervision.Biz.CaseManagement.Supervise;
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;

namespace WebApp
{
    /// <summary>
    /// 立案信息子页面
    /// </summary>
    public class FormalApplySetting
    {
        #region "初始化UI"
        /// <summary>
        /// 初始化UI
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string InitUI(RequestParams param)
        {
            Supervision.Biz.CaseDetect.Formal.FormalApply eLegalpersonSimple = new Supervision.Biz.CaseDetect.Formal.FormalApply();

            string sResult = eLegalpersonSimple.InitUI(param).ToString();

            return sResult;
        }
        #endregion

        #region "保存"
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string Save(RequestParams param)
        {
            // Save's result is turned into a string with ToString, as in InitUI, rather than
            // returned as is.
            Supervision.Biz.CaseDetect.Formal.FormalApply eLegalpersonSimple = new Supervision.Biz.CaseDetect.Formal.FormalApply();

            string sResult = eLegalpersonSimple.Save(param).ToString();

            return sResult;
        }
        #endregion

        public string GoNext(RequestParams param)
        {
            Supervision.Biz.CaseDetect.Formal.FormalApply eExecute = new Supervision.Biz.CaseDetect.Formal.FormalApply();
            return eExecute.GoNext(param);
        }

        public string GoBack(RequestParams param)
        {
            Supervision.Biz.CaseDetect.Formal.FormalApply eExecute = new Supervision.Biz.CaseDetect.Formal.FormalApply();
            return eExecute.GoBack(param);
        }

        /// <summary>
        /// The four delegate handlers below each build their own FormalApply, so a SetDelegate and
        /// a later CancelDelegate share nothing in this class.
        /// </summary>
        public string SetDelegate(RequestParams param)
        {
            Supervision.Biz.CaseDetect.Formal.FormalApply eExecute = new Supervision.Biz.CaseDetect.Formal.FormalApply();
            return eExecute.SetDelegate(param);
        }

        public string CancelDelegate(RequestParams param)
        {
            Supervision.Biz.CaseDetect.Formal.FormalApply eExecute = new Supervision.Biz.CaseDetect.Formal.FormalApply();
            return eExecute.CancelDelegate(param);
        }

        public string CompleteDelegate(RequestParams param)
        {
            Supervision.Biz.CaseDetect.Formal.FormalApply eExecute = new Supervision.Biz.CaseDetect.Formal.FormalApply();
            return eExecute.CompleteDelegate(param);
        }

        public string ExistsDelegate(RequestParams param)
        {
            Supervision.Biz.CaseDetect.Formal.FormalApply eExecute = new Supervision.Biz.CaseDetect.Formal.FormalApply();
            return eExecute.ExistsDelegate(param);
        }
    }
}
