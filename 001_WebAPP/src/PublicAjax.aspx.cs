/*
 * Two AjaxPro methods are called from client script: IsLogin returns "success" when the session
 * holds a Fax_LoginInf under "faxLoginInf" and "fail" otherwise, and checkSize returns a file's
 * length as text.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class PublicAjax : BasePage
{
    public PublicAjax()
    { }
    [AjaxPro.AjaxMethod]
    public string IsLogin()
    {
        Fax.Model.Fax_LoginInf loginInfo = new Fax.Model.Fax_LoginInf();
        loginInfo = (Fax.Model.Fax_LoginInf)Session["faxLoginInf"];
        if (loginInfo != null)
            return "success";
        else
            return "fail";
    }

    [AjaxPro.AjaxMethod]
    public string checkSize(string path)
    {
        long size = 0;
        try
        {
            string fullPath = System.IO.Path.GetFullPath(path);
            string rootPath = System.IO.Path.GetFullPath(FilePath);
            // Both paths are made absolute before the prefix comparison; a path outside the
            // FilePath root or a missing file returns "-1", and any exception returns "0".
            if (!fullPath.StartsWith(rootPath, System.StringComparison.OrdinalIgnoreCase))
                size = -1;
            else if (System.IO.File.Exists(fullPath))
            {
                System.IO.FileStream fs = new System.IO.FileStream(fullPath, System.IO.FileMode.Open);
                size = fs.Length;
                fs.Close();
            }
            else
                size = -1;
        }
        catch
        {
            size = 0;
        }
        return size.ToString();
    }

}
