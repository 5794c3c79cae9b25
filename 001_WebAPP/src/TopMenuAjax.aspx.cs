/*
 * Builds, for an AjaxPro call, an iframe whose source is the top-menu page looked up for the
 * session's service path and user type.
 */
using System.Linq;
using System.Text;

public partial class TopMenuAjax : BasePage
{
    /// <summary>
    /// 底层函数类
    /// </summary>
    public Fax.BLL.User_GetMenu getUserMenu = null;

    public Fax.Model.Sys_Common_MenuInf menuInf = null;

    public Fax.Model.Fax_LoginInf faxLoginInf = null;

    /// <summary>
    ///获取菜单栏
    ///参数名 类型 说明
    ///req 无 无
    ///成功返回
    ///参数名 类型 说明
    ///menu string 菜单
    /// </summary>
    [AjaxPro.AjaxMethod]
    public string GetTopMenu()
    {
        StringBuilder v_sb = new StringBuilder();

        getUserMenu = new Fax.BLL.User_GetMenu();
        //获取传值条件
        string Filepath = SessionInfo.getServicepath();

        //获取流程标识
        int Session_UserType = SessionInfo.getUserType();

        // User type 3 maps to menu flag 1 and every other type maps to 0 before the lookup.
        if (Session_UserType == 3)
        {
            Session_UserType = 1;
        }
        else
        {
            Session_UserType = 0;
        }
        //获取页面菜单路径
        menuInf = getUserMenu.GetTreeList(Global.UserPathReplace(Filepath), Session_UserType);

        // ExField1 of the returned menu record becomes the iframe src; the result is an HTML
        // fragment for the caller to insert.
        string menuPath = menuInf.ExField1;

        v_sb.Append("<iframe style=\"BORDER-RIGHT: 0px inset; BORDER-TOP:"
                     + " 0px inset; VISIBILITY: inherit; BORDER-LEFT: 0px inset; BORDER-BOTTOM: 0px inset; height:110;\""
                     + " src=\"" + menuPath + "\" frameborder=\"0\" width=\"100%\""
                     + " scrolling=\"no\" runat=\"server\" height=\"110px\"></iframe>");
        return v_sb.ToString();
    }
}
