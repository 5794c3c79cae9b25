/*
 * Dispatches file-level requests for the LZ forms. GetNode picks which LZEntity subtype to
 * initialize from the lgmenu caption the client posts. Save, delete and extension cancelling go to
 * LZFile, and person lookup goes to LZTakeAudit. The class derives from System.Web.UI.Page
 * directly rather than PageBase.
 */
using System;
using Supervision.Biz.CaseDetect.LZ;

using Supervision.Biz.CaseDetect;
using Supervision.Common.Web;

namespace WebApp
{
    public class LZFileSetting : System.Web.UI.Page
    {
        public string GetNode(RequestParams param)
        {
            // An lgmenu value that matches none of the five captions, or is missing, leaves the
            // result empty.
            string result = "";
            switch (param.RequestForm["lgmenu"])
            {
                case "使用“两指”措施呈批表":
                    result = InitUI<LZTakeAudit>(param);
                    break;
                case "使用“两指”措施备案表":
                    result = InitUI<LZTakeRecord>(param);
                    break;
                case "延长“两指”措施呈批表":
                    result = InitUI<LZExtendAudit>(param);
                    break;
                case "延长“两指”措施备案表":
                    result = InitUI<LZExtendRecord>(param);
                    break;
                case "解除“两指”措施备案表":
                    result = InitUI<LZRelieveRecord>(param);
                    break;
            }
            return result;
        }

        private string InitUI<T>(RequestParams param) where T : LZEntity
        {
            // The constraint does not require new(), so a T without a public parameterless
            // constructor fails here at runtime with MissingMethodException.
            return Activator.CreateInstance<T>().InitUI(param).ToString();
        }

        public string Save(RequestParams param)
        {
            var result = new LZFile().Save(param);
            return result.ToString();
        }

        public string GetPersonInfo(RequestParams param)
        {
            string result="";
            result=new LZTakeAudit().GetPersonInfo(param.RequestForm["personid"]);
            return result;
        }

        public string Delete(RequestParams param)
        {
            string result = "";
            result = new LZFile().Delete(param);
            return result;
        }

        public string CancelExtend(RequestParams param)
        {
            string result = "";
            result = new LZFile().CancelExtend(param);
            return result;
        }


    }
}
