using Supervision.Biz.CaseDetect.Transfer;
using Supervision.Common.Web;

namespace WebApp
{
    /// <summary>
    /// Thin wrapper over TransferApply; a new instance per call, so no workflow state is held here.
    /// </summary>
    public class TransferApplySetting
    {
        /// <summary>
        /// 初始化界面
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string InitUI(RequestParams param)
        {
            // InitUI and Save results are turned into text with ToString.
            return new TransferApply().InitUI(param).ToString();
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string Save(RequestParams param)
        {
            return new TransferApply().Save(param).ToString();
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
            return new TransferApply().GoNext(param);
        }

        /// <summary>
        /// 退回
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GoBack(RequestParams param)
        {
            return new TransferApply().GoBack(param);
        }

        /// <summary>
        /// 授权
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string SetDelegate(RequestParams param)
        {
            return new TransferApply().SetDelegate(param);
        }

        /// <summary>
        /// 取消授权
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string CancelDelegate(RequestParams param)
        {
            return new TransferApply().CancelDelegate(param);
        }

        /// <summary>
        /// 完成授权
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string CompleteDelegate(RequestParams param)
        {
            return new TransferApply().CompleteDelegate(param);
        }

        /// <summary>
        /// 是否存在授权记录
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string ExistsDelegate(RequestParams param)
        {
            return new TransferApply().ExistsDelegate(param);
        }
    }
}
