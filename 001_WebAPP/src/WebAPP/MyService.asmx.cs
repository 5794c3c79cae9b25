/*
 * ASMX service, callable from script through the ScriptService attribute, whose HelloWorld method
 * returns the given Age unchanged.
 */
using System.Web;
using System.Web.Services;

namespace WebApp
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class MyService : System.Web.Services.WebService
    {

        [WebMethod]
        public int HelloWorld(int Age)
        {
            return Age;
        }
    }
}
