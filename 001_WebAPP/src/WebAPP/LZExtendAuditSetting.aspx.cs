/*
 * Routes requests for the LZExtendAudit workflow form to its business class. Each handler creates
 * a new LZExtendAudit, gives it the whole RequestParams, and returns text. Loading and saving
 * convert their result objects with ToString. Moving to the next step and the four to-do item
 * handlers (set, cancel, complete, exists) return the strings they receive unchanged. The LG form
 * pages in this project use the same shape, with only the business class changed.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OracleClient; 
using Supervision.Common.Web.JSON;
using Supervision.Biz.CaseDetect;
using Supervision.Biz.CaseDetect.LZ;
using Supervision.Common.Web;
using Supervision.Biz.Common;


namespace WebApp
{
    public partial class LZExtendAuditSetting : PageBase
    {
        /// <summary>
        /// 初始化页面
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string InitUI(RequestParams param)
        {
            // ToString converts the InitUI result into the reply text.
            return new LZExtendAudit().InitUI(param).ToString();
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string Save(RequestParams param)
        {
            // The result object from Save is turned into text the same way.
            return new LZExtendAudit().Save(param).ToString();
        }

        /// <summary>
        /// 进入下一步
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GoNext(RequestParams param)
        {
            // GoNext's string passes through without conversion.
            return new LZExtendAudit().GoNext(param);
        }

        /// <summary>
        /// 设置代办事宜
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string SetDelegate(RequestParams param)
        {
            // A fresh instance per call means this class carries nothing over between the set,
            // cancel, complete and exists requests.
            return new LZExtendAudit().SetDelegate(param);
        }

        /// <summary>
        /// 取消代办事宜
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string CancelDelegate(RequestParams param)
        {
            return new LZExtendAudit().CancelDelegate(param);
        }

        /// <summary>
        /// 完成代办事宜
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string CompleteDelegate(RequestParams param)
        {
            return new LZExtendAudit().CompleteDelegate(param);
        }

        /// <summary>
        /// 是否找到代办事宜
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string ExistsDelegate(RequestParams param)
        {
            return new LZExtendAudit().ExistsDelegate(param);
        }
    }
}
