using Supervision.Biz.CaseDetect.Formal;
using Supervision.Common.Web;

namespace WebApp
{
    /// <summary>
    /// Thin wrapper over FormalApply2; a new instance per call, so no workflow state is held here.
    /// </summary>
    public class FormalApply2Setting
    {
        /// <summary>
        /// 初始化界面
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string InitUI(RequestParams param)
        {
            // InitUI and Save results are turned into text with ToString.
            return new FormalApply2().InitUI(param).ToString();
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string Save(RequestParams param)
        {
            return new FormalApply2().Save(param).ToString();
        }

        /// <summary>
        /// 办理
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GoNext(RequestParams param)
        {
            // GoNext, GoBack and the delegate methods already return strings and are passed
            // through unchanged.
            return new FormalApply2().GoNext(param);
        }

        /// <summary>
        /// 退回
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GoBack(RequestParams param)
        {
            return new FormalApply2().GoBack(param);
        }

        /// <summary>
        /// 授权
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string SetDelegate(RequestParams param)
        {
            return new FormalApply2().SetDelegate(param);
        }

        /// <summary>
        /// 取消授权
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string CancelDelegate(RequestParams param)
        {
            return new FormalApply2().CancelDelegate(param);
        }

        /// <summary>
        /// 完成授权
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string CompleteDelegate(RequestParams param)
        {
            return new FormalApply2().CompleteDelegate(param);
        }

        /// <summary>
        /// 是否存在授权记录
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string ExistsDelegate(RequestParams param)
        {
            return new FormalApply2().ExistsDelegate(param);
        }
    }
}
