/*
 * Exposes VerifyApply form actions to the client, creating a new VerifyApply for each call and
 * returning its result as text. Besides initialization and save, it passes through the forward and
 * back workflow steps and the four delegate operations.
 */
using System.Web;
using Supervision.Common.Web;
using Supervision.Biz.CaseDetect.Verify;

namespace WebApp
{
    public class VerifyApplySetting : PageBase
    {

        public string InitUI(RequestParams param)
        {
            // InitUI and Save results are converted with ToString, while the other methods return
            // strings directly.
            string result = new VerifyApply().InitUI(param).ToString();
            return result;
        }

        public string Save(RequestParams param)
        {
            var result = new VerifyApply().Save(param);
            return result.ToString();
        }
        public string GoNext(RequestParams param)
        {
            string result = new VerifyApply().GoNext(param);
            return result;
        }
        public string GoBack(RequestParams param)
        {
            string result = new VerifyApply().GoBack(param);
            return result;
        }
        public string SetDelegate(RequestParams param)
        {
            // No VerifyApply instance is reused, so the delegate calls share nothing through this
            // class.
            string result = new VerifyApply().SetDelegate(param);
            return result;
        }
        public string CancelDelegate(RequestParams param)
        {
            string result = new VerifyApply().CancelDelegate(param);
            return result;
        }
        public string CompleteDelegate(RequestParams param)
        {
            string result = new VerifyApply().CompleteDelegate(param);
            return result;
        }
        public string ExistsDelegate(RequestParams param)
        {
            string result = new VerifyApply().ExistsDelegate(param);
            return result;
        }
    }
}
