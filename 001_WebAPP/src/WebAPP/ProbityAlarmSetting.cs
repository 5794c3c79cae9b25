/*
 * Request wrapper over ProbityAlarm for a list screen. InitUI returns the screen setup,
 * GetListData returns the rows with their count, and InitUICount returns the count alone. Each
 * method builds its own ProbityAlarm, so calls share no state.
 */
using System.Data;
using Supervision.Biz;
using Supervision.Common;
using Supervision.Common.Web;
using Supervision.DataAccess;
using Supervision.Common.GarveVikSecurity;
using Supervision.Common.Web.JSON;
using Supervision.Biz.Common;
using Supervision.Biz.BasicInfo;
namespace WebApp
{
    public class ProbityAlarmSetting : PageBase
    {
        /// <summary>
        /// 加载界面
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUI(RequestParams RP)
        {
            ProbityAlarm rpt = new ProbityAlarm();
            string R = rpt.InitUI(RP).ToString();
            return R;
        }

        /// <summary>
        /// 获取界面数据
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string GetListData(RequestParams RP)
        {
            int count = 0;
            ProbityAlarm rdi = new ProbityAlarm();
            // count comes back through ref and is set as TableTotalRows on the
            // tab_person_awardpunish table, which the returned DataSet must contain, or the
            // indexer below fails.
            DataSet dt = rdi.GetListData(RP, ref count);
            JsonDataSet aa = new JsonDataSet();
            aa.JsonDataSetCopyDataSet(dt);
            aa["tab_person_awardpunish"].TableTotalRows = count;
            return aa.ToString();
        }

        /// <summary>
        /// 初始界面查询结果数量
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string InitUICount(RequestParams RP)
        {
            ProbityAlarm rpt = new ProbityAlarm();
            return rpt.GetRowCount(RP).ToString();
        }
    }
}
