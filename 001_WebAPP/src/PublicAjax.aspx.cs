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
            if (System.IO.File.Exists(path))
            {
                System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open);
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
