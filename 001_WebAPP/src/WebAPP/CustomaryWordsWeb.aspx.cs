/*
 * Lists, adds and deletes common phrases, each time through a new CustomaryWords object, with the
 * phrase text taken from the words form field.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Supervision.Common.Web.JSON;
using Supervision.Common.Web;
using Supervision.Biz.Common;
namespace WebApp
{
    /// <summary>
    /// 常用语管理
    /// </summary>
    public partial class CustomaryWordsWeb : PageBase
    {
        public string GetWords(RequestParams RP)
        {
            return new CustomaryWords().GetWords();
        }

        public string AddWord(RequestParams RP)
        {
            // A missing or empty phrase is skipped without error, and the caller still receives
            // true.
            if (!string.IsNullOrEmpty(RP.RequestForm["words"]))
                new CustomaryWords().AddWord(RP.RequestForm["words"]);
            return JsonGetObject.JsonBoolValue(true);
        }

        public string DeleteWord(RequestParams RP)
        {
            // There is no empty check here, so the form value goes to DeleteWord as it is.
            new CustomaryWords().DeleteWord(RP.RequestForm["words"]);
            // True is returned whenever DeleteWord returns without throwing.
            return JsonGetObject.JsonBoolValue(true);
        }
    }
}
