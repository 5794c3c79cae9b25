/*
 * Request wrapper over the transfer-file list. InitUI, GetListData and InitUICount each build a
 * TransferFileList from the request, and GoNext hands the request to TransferFileSPJG. GetListData
 * returns its rows as JSON through JSONHelper.DataSetToJSON, under the t_transferfile name and
 * with the count filled in by ref.
 */
using System.Data;
using Supervision.Biz;
using Supervision.Common;
using Supervision.Common.Web;
using Supervision.DataAccess;
using Supervision.Common.GarveVikSecurity;
using Supervision.Common.Web.JSON;
using Supervision.Biz.Common;
using Supervision.Biz.CaseManagement.Transfer;

namespace WebApp
{
    public class TransferFileListSetting : PageBase
    {
        public string InitUI(RequestParams RP)
        {
            TransferFileList rpt = new TransferFileList(RP);
            string R = rpt.InitUI(RP).ToString();
            return R;
        }

        public string GetListData(RequestParams RP)
        {
            Encrypt_DES DesService = new Encrypt_DES();
            int count = 0;
            TransferFileList tf = new TransferFileList(RP);
            // count is set by GetListData through ref before the JSON is built.
            DataSet dt = tf.GetListData(RP, ref count);
            return JSONHelper.DataSetToJSON(dt, "t_transferfile", count);
        }
        public string GoNext(RequestParams param)
        {
            TransferFileSPJG rep = new TransferFileSPJG(param);
            return rep.GoNext(param);
        }
        public string InitUICount(RequestParams RP)
        {
            TransferFileList rpt = new TransferFileList(RP);
            string pageCount = rpt.GetRowCount(RP).ToString();
            return pageCount;
        }
    }
}
