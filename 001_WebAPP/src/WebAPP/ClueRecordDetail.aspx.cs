/*
 * Exposes save and UI-initialization entry points for a clue receipt form. Each builds a
 * SupervisionClueRecordDetail from the request parameters and returns its result as a string.
 */
using Supervision.Biz.CaseManagement;
using Supervision.Biz.Common;
using Supervision.Common.Web;

namespace WebApp
{
    public class ClueRecordDetailSetting : PageBase
    {

       /// <summary>
       /// 保存线索回执单
       /// </summary>
       /// <param name="RP"></param>
       /// <returns></returns>
        public string SaveClueRecordDetail(RequestParams RP)
        {
            // The request parameters go both to the constructor and to Save.
            SaveResult result = new SupervisionClueRecordDetail(RP).Save(RP);
            return result.ToString();
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string InitUI(RequestParams param)
        {
            string result = new SupervisionClueRecordDetail(param).InitUI(param).ToString();
            return result;
        }
    }
}
