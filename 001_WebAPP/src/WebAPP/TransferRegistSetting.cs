/*
 * Thin request wrapper over TransferRegist. Each method creates a fresh TransferRegist, passes the
 * RequestParams through unchanged and returns the result as a string, so nothing is kept between
 * calls. InitUI and Save convert their result with ToString, while the navigation and delegate
 * methods return the business object's string as is.
 */
using Supervision.Biz;
using Supervision.Common;
using Supervision.Common.Web;
using Supervision.DataAccess;
using Supervision.Biz.CaseDetect.Transfer;
using Supervision.Biz.Common;

namespace WebApp
{
    public class TransferRegistSetting
    {
        public string InitUI(RequestParams param)
        {
            TransferRegist rep = new TransferRegist();
            return rep.InitUI(param).ToString();
        }

        public string Save(RequestParams param)
        {
            TransferRegist rep = new TransferRegist();
            return rep.Save(param).ToString();
        }

        public string GoNext(RequestParams param)
        {
            TransferRegist rep = new TransferRegist();
            return rep.GoNext(param);
        }

        public string GoBack(RequestParams param)
        {
            TransferRegist rep = new TransferRegist();
            return rep.GoBack(param);
        }

        /// <summary>
        /// The four delegate methods differ only in which TransferRegist method they forward to.
        /// </summary>
        public string SetDelegate(RequestParams param)
        {
            TransferRegist rep = new TransferRegist();
            return rep.SetDelegate(param);
        }
        public string CancelDelegate(RequestParams param)
        {
            TransferRegist rep = new TransferRegist();
            return rep.CancelDelegate(param);
        }

        public string CompleteDelegate(RequestParams param)
        {
            TransferRegist rep = new TransferRegist();
            return rep.CompleteDelegate(param);
        }

        public string ExistsDelegate(RequestParams param)
        {
            TransferRegist rep = new TransferRegist();
            return rep.ExistsDelegate(param);
        }
    }
}
