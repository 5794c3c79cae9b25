/*
 * Forwards case-analysis requests to a CaseAnalyse business object and returns the results as
 * strings: the save outcome, the initial UI data and the attachment list. Each call creates a
 * fresh CaseAnalyse, so nothing is shared between calls.
 */
using System.Data;
using Supervision.Biz.CaseDetect.CaseAnalyse;
using Supervision.Biz.Common;
using Supervision.Common.Web;
using Supervision.Common.Web.JSON;

namespace WebApp
{
    public class CaseAnalyseSetting
    {
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string SaveCaseAnalyse(RequestParams RP)
        {
            SaveResult result = new CaseAnalyse().Save(RP);
            return result.ToString();
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string InitUI(RequestParams param)
        {
            string result = new CaseAnalyse().InitUI(param).ToString();
            return result;
        }

        /// <summary>
        /// 获取附件列表
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string GetAttachmentList(RequestParams RP)
        {
            DataSet data = new CaseAnalyse().GetAttachmentList(RP);
            JsonDataSet jds = new JsonDataSet();
            // The DataSet is copied into a JsonDataSet, whose ToString produces the JSON returned
            // to the client.
            jds.JsonDataSetCopyDataSet(data);
            return jds.ToString();
        }
    }
}
