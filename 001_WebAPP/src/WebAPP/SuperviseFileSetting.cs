/*
 * Forwards supervision-file requests to the SuperviseFile business class. Every method builds a
 * new SuperviseFile from the request parameters and also hands the same parameters to the method
 * it calls. Results come back as strings, as objects converted with ToString, or as DataSets that
 * are copied into a JsonDataSet and serialized. The workflow steps cover moving forward and back
 * plus setting, cancelling, completing and checking delegates.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Supervision.Biz.CaseManagement.Supervise;
using Supervision.Common.Web;
using System.Data;

namespace WebApp
{
    public class SuperviseFileSetting : PageBase
    {

        public string SaveSuperviseFile(RequestParams RP)
        {
            // Save's result object is turned into response text with ToString.
            var result = new SuperviseFile(RP).Save(RP);
            return result.ToString();
        }

        public string InitUI(RequestParams param)
        {
            string result = new SuperviseFile(param).InitUI(param).ToString();
            return result;
        }

        public string GetLeader(RequestParams param)
        {
            // GetLeader returns a DataSet, so it is wrapped in a JsonDataSet before being sent,
            // whereas GetReceiveUnit below already returns text.
            var ds = new SuperviseFile(param).GetLeader(param);
            var json = new JsonDataSet();
            json.JsonDataSetCopyDataSet(ds);
            return json.ToString();
        }
        public string GetReceiveUnit(RequestParams param)
        {
            string result = new SuperviseFile(param).GetReceiveUnit(param);
            return result;
        }
        public string GoNext(RequestParams param)
        {
            string result = new SuperviseFile(param).GoNext(param);
            return result;
        }
        public string GoBack(RequestParams param)
        {
            string result = new SuperviseFile(param).GoBack(param);
            return result;
        }
        public string SetDelegate(RequestParams param)
        {
            string result = new SuperviseFile(param).SetDelegate(param);
            return result;
        }
        public string CancelDelegate(RequestParams param)
        {
            string result = new SuperviseFile(param).CancelDelegate(param);
            return result;
        }
        public string CompleteDelegate(RequestParams param)
        {
            string result = new SuperviseFile(param).CompleteDelegate(param);
            return result;
        }
        public string ExistsDelegate(RequestParams param)
        {
            string result = new SuperviseFile(param).ExistsDelegate(param);
            return result;
        }

        public string GetSuperviseFileAttachmentList(RequestParams RP)
        {
            DataSet sourceDataSet;
            // The attachment list is selected by the id form field, which is passed on its own as
            // well as inside RP.
            sourceDataSet = new SuperviseFile(RP).GetSuperviseFileAttachmentList(RP, RP.RequestForm["id"]);
            JsonDataSet jdoDataSet = new JsonDataSet();
            jdoDataSet.JsonDataSetCopyDataSet(sourceDataSet);

            return jdoDataSet.ToString();
        }
    }
}
