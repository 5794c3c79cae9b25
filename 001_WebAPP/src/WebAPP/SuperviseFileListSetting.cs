/*
 * Request wrapper over the supervise-file list. InitUI, GetListData and InitUICount each build a
 * SuperviseFileList from the request, and GoNext hands the request to SuperviseFileSPJG.
 * GetListData returns its rows as JSON through JSONHelper.DataSetToJSON, under the t_supervisefile
 * name and with the count filled in by ref.
 */
using System.Data;
using Supervision.Biz;
using Supervision.Common;
using Supervision.Common.Web;
using Supervision.DataAccess;
using Supervision.Common.GarveVikSecurity;
using Supervision.Common.Web.JSON;
using Supervision.Biz.Common;
using Supervision.Biz.CaseManagement.Supervise;

namespace WebApp
{
    public class SuperviseFileListSetting : PageBase
    {
        public string InitUI(RequestParams RP)
        {
            SuperviseFileList rpt = new SuperviseFileList(RP);
            string R = rpt.InitUI(RP).ToString();
            return R;
        }

        public string GetListData(RequestParams RP)
        {
            Encrypt_DES DesService = new Encrypt_DES();
            int count = 0;
            SuperviseFileList tf = new SuperviseFileList(RP);
            // count is set by GetListData through ref before the JSON is built.
            DataSet dt = tf.GetListData(RP, ref count);
            return JSONHelper.DataSetToJSON(dt, "t_supervisefile", count);
        }
        public string GoNext(RequestParams param)
        {
            SuperviseFileSPJG rep = new SuperviseFileSPJG(param);
            return rep.GoNext(param);
        }
        public string InitUICount(RequestParams RP)
        {
            SuperviseFileList rpt = new SuperviseFileList(RP);
            string pageCount = rpt.GetRowCount(RP).ToString();
            return pageCount;
        }
    }
}
