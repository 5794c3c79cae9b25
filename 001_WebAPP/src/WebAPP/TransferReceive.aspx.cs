using Supervision.Biz.CaseDetect.Transfer;
using Supervision.Common.Web;

namespace WebApp
{
    /// <summary>
    /// Offers only init, save, next and back; there are no delegate operations here.
    /// </summary>
    public class TransferReceiveSetting
    {
        /// <summary>
        /// 初始化界面
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string InitUI(RequestParams param)
        {
            // A new TransferReceive per call; InitUI and Save go through ToString.
            return new TransferReceive().InitUI(param).ToString();
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string Save(RequestParams param)
        {
            return new TransferReceive().Save(param).ToString();
        }

        /// <summary>
        /// 办理
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GoNext(RequestParams param)
        {
            // GoNext and GoBack results are already strings.
            return new TransferReceive().GoNext(param);
        }

        /// <summary>
        /// 退回
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GoBack(RequestParams param)
        {
            return new TransferReceive().GoBack(param);
        }
    }
 
}
