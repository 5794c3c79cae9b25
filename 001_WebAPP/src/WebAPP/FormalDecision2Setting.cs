/*
 * Routes the 立案审查呈批表 page to a new Supervision.Biz.CaseDetect.Formal.FormalDicision2 object per
 * call. It covers building the UI, saving, stepping the workflow forward or back, and setting,
 * cancelling, completing or checking a delegation. Unlike most page classes here, it does not
 * derive from PageBase and writes every type with its full namespace. InitUI and Save convert
 * their results with ToString, while the workflow and delegation calls already return strings and
 * pass them back unchanged.
 */
namespace WebApp
{
    /// <summary>
    /// 立案审查呈批表
    /// </summary>
    public class FormalDecision2Setting
    {
        /// <summary>
        /// 初始化页面UI
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string InitUI(Supervision.Common.Web.RequestParams param)
        {
            // The business object lives only for this call, and its InitUI result is stringified.
            return new Supervision.Biz.CaseDetect.Formal.FormalDicision2().InitUI(param).ToString();
        }

        #region 保存处罚意见
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string Save(Supervision.Common.Web.RequestParams param)
        {
            // The save result reaches the page only as its ToString text.
            return new Supervision.Biz.CaseDetect.Formal.FormalDicision2().Save(param).ToString();
        }
        #endregion

        /// <summary>
        /// 前往下一个步骤
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GoNext(Supervision.Common.Web.RequestParams param)
        {
            // Only param is passed, so everything the step change needs must be carried in the
            // request.
            return new Supervision.Biz.CaseDetect.Formal.FormalDicision2().GoNext(param);
        }

        /// <summary>
        /// 回退步骤
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GoBack(Supervision.Common.Web.RequestParams param)
        {
            // Stepping back likewise depends only on what param carries, and its string is
            // returned as is.
            return new Supervision.Biz.CaseDetect.Formal.FormalDicision2().GoBack(param);
        }

        /// <summary>
        /// 设置代理
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string SetDelegate(Supervision.Common.Web.RequestParams param)
        {

            // Each delegation call builds its own FormalDicision2, so no delegation state is held
            // in this class.
            return new Supervision.Biz.CaseDetect.Formal.FormalDicision2().SetDelegate(param);
        }

        #region 取消代理
        /// <summary>
        /// 取消代理
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string CancelDelegate(Supervision.Common.Web.RequestParams param)
        {

            // The cancel result string is passed straight through.
            return new Supervision.Biz.CaseDetect.Formal.FormalDicision2().CancelDelegate(param);
        }
        #endregion

        /// <summary>
        /// 完成委托
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string CompleteDelegate(Supervision.Common.Web.RequestParams param)
        {
            // Completing a delegation returns the business string unchanged.
            return new Supervision.Biz.CaseDetect.Formal.FormalDicision2().CompleteDelegate(param);
        }

        /// <summary>
        /// 是否已有委托
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string ExistsDelegate(Supervision.Common.Web.RequestParams param)
        {
            // The existence check is answered as a string, not a bool, so the page has to
            // interpret that text.
            return new Supervision.Biz.CaseDetect.Formal.FormalDicision2().ExistsDelegate(param);
        }

    }
}
