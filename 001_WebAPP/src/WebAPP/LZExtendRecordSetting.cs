/*
 * Exposes LZExtendRecord form actions to the web client. Each method creates a fresh
 * LZExtendRecord, passes the request parameters through and returns its result as a string,
 * keeping no state between calls. Initialization, save, stepping forward and the delegate
 * operations (set, cancel, complete, check) all follow this same pass-through shape.
 */
using System.Web;
using Supervision.Biz.CaseDetect.LZ;
using Supervision.Common.Web;

namespace WebApp
{
    public class LZExtendRecordSetting : PageBase
    {
        public string InitUI(RequestParams param)
        {
            // InitUI and Save return objects that become response text through ToString, while the
            // workflow methods already return strings.
            string result = new LZExtendRecord().InitUI(param).ToString();
            return result;
        }

        #region  保存
        public string Save(RequestParams param)
        {
            var result = new LZExtendRecord().Save(param);
            return result.ToString();
        }

        /// <summary>
        /// 向下一步
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GoNext(RequestParams param)
        {
            string result = new LZExtendRecord().GoNext(param);
            return result;
        }
        #endregion
        #region 流程操作
        /// <summary>
        /// 设置代办
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string SetDelegate(RequestParams param)
        {
            // Each delegate action gets its own LZExtendRecord instance, so any state shared by
            // SetDelegate, CancelDelegate, CompleteDelegate and ExistsDelegate has to live outside
            // this class.
            string result = new LZExtendRecord().SetDelegate(param);
            return result;
        }
        /// <summary>
        /// 取消代办
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string CancelDelegate(RequestParams param)
        {
            string result = new LZExtendRecord().CancelDelegate(param);
            return result;
        }

        /// <summary>
        /// 完成代办
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string CompleteDelegate(RequestParams param)
        {
            string result = new LZExtendRecord().CompleteDelegate(param);
            return result;
        }

        /// <summary>
        /// 检查代办
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string ExistsDelegate(RequestParams param)
        {
            string result = new LZExtendRecord().ExistsDelegate(param);
            return result;
        }

        #endregion
    }
}
