using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OracleClient; 
using Supervision.Common.Web.JSON;
using Supervision.Biz.CaseClue;
using Supervision.Common.Web;
using Supervision.Biz.Common;
using Supervision.Common;
using Supervision.Biz.Common.FlowChart;

namespace WebApp
{
    public partial class ClueRegDoneSetting
    {
        /// <summary>
        /// 初始化页面
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string InitUI(RequestParams param)
        {
            // The result object is sent as its ToString text, so the client receives whatever that
            // form produces.
            return new ClueRegDone().InitUI(param).ToString();
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string Save(RequestParams param)
        {
            // The save result also reaches the client only as its ToString text.
            return new ClueRegDone().Save(param).ToString();
        }

        /// <summary>
        /// 进入下一步
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GoNext(RequestParams param)
        {
            // GoNext already returns a string, which is passed on unchanged.
            return new ClueRegDone().GoNext(param);
        }

        /// <summary>
        /// 获取核查单位名称
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GetVerifyDepart(RequestParams param)
        {
            // The whole request is handed over. Which fields select the unit is decided inside
            // ClueRegDone.
            return new ClueRegDone().GetVerifyDepart(param);
        }

        /// <summary>
        /// 获取核查单位承办人姓名
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GetVerifyUser(RequestParams param)
        {
            // As with GetVerifyDepart, field selection is left to ClueRegDone.
            return new ClueRegDone().GetVerifyUser(param);
        }

        /// <summary>
        /// 设置代办事宜
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string SetDelegate(RequestParams param)
        {
            // Each delegate call builds a fresh ClueRegDone. Set, cancel, complete and exists
            // share no state here, only what ClueRegDone stores.
            return new ClueRegDone().SetDelegate(param);
        }

        /// <summary>
        /// 取消代办事宜
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string CancelDelegate(RequestParams param)
        {
            return new ClueRegDone().CancelDelegate(param);
        }

        /// <summary>
        /// 完成代办事宜
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string CompleteDelegate(RequestParams param)
        {
            return new ClueRegDone().CompleteDelegate(param);
        }

        /// <summary>
        /// 是否找到代办事宜
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string ExistsDelegate(RequestParams param)
        {
            // The existence check returns a string, not a bool, and it is passed through as is.
            return new ClueRegDone().ExistsDelegate(param);
        }
    }
}
