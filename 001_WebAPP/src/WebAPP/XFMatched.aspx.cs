/*
 * Initializes and saves the matching form by building an XFMatched from the request parameters and
 * returning its result as a string.
 */
using Supervision.Biz.CaseDetect;
using Supervision.Biz.Common;
using Supervision.Common.Web;

namespace WebApp
{
    public class XFMatchedSetting : PageBase
    {
        /// <summary>
        /// 初始化界面
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUI(RequestParams RP)
        {
            string result = new XFMatched(RP).InitUI(RP).ToString();
            return result;
        }

        //保存
        public string SaveMatched(RequestParams RP)
        {
            // The SaveResult's ToString is what the client receives.
            SaveResult result = new XFMatched(RP).Save(RP);
            return result.ToString();
        }
    }
}
