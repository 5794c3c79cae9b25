/*
 * Handles the judge punishment execution form. InitUI, Save and GoNext forward the request to a
 * new JudgePunishExecute, and the four to-do item handlers do the same. GetCrimeType serves a
 * cascading crime-type lookup: it reads a parent code and a level from the form, asks the business
 * object for the matching entries, and wraps the returned text in a small JSON object keyed
 * CrimeType.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OracleClient; 
using Supervision.Common.Web.JSON;
using Supervision.Biz.CaseDetect;
using Supervision.Biz.CaseDetect.Judge;
using Supervision.Common.Web;
using Supervision.Biz.Common;
using Supervision.Biz.Common.FlowChart;

namespace WebApp
{
    public partial class JudgePunishExecuteSetting
    {
        /// <summary>
        /// 初始化页面
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string InitUI(RequestParams param)
        {
            // ToString turns the returned object into the response text.
            return new JudgePunishExecute().InitUI(param).ToString();
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string Save(RequestParams param)
        {
            // Save's result is converted to text the same way.
            return new JudgePunishExecute().Save(param).ToString();
        }

        /// <summary>
        /// 进入下一步
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GoNext(RequestParams param)
        {
            return new JudgePunishExecute().GoNext(param);
        }


        /// <summary>
        /// 获得罪名级联触发
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string GetCrimeType(RequestParams param)
        {
            // Convert.ToInt32 maps a missing nlevel (null) to 0 and throws FormatException on
            // non-numeric text. The inner value is spliced in raw, so the reply is valid JSON only
            // when that ToString output is itself a JSON value: if it printed [], the reply would
            // be {"CrimeType":[]}.
            string strCrime = "{\"CrimeType\":" +
                new JudgePunishExecute().GetCrimeType(
                    param.RequestForm["parentcode"],
                    Convert.ToInt32(param.RequestForm["nlevel"])).ToString()
                + "}";

            return strCrime;
        }
        /// <summary>
        /// 设置代办事宜
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string SetDelegate(RequestParams param)
        {
            // Like the other to-do handlers, this passes the whole request and returns the
            // business layer's string unchanged.
            return new JudgePunishExecute().SetDelegate(param);
        }

        /// <summary>
        /// 取消代办事宜
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string CancelDelegate(RequestParams param)
        {
            return new JudgePunishExecute().CancelDelegate(param);
        }

        /// <summary>
        /// 完成代办事宜
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string CompleteDelegate(RequestParams param)
        {
            return new JudgePunishExecute().CompleteDelegate(param);
        }

        /// <summary>
        /// 是否找到代办事宜
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string ExistsDelegate(RequestParams param)
        {
            return new JudgePunishExecute().ExistsDelegate(param);
        }
    }
}
