// Stand-in for AjaxPro (the AjaxPro.2 client-call library, not served by any registry): the
// [AjaxMethod] attribute, Utility.RegisterTypeForAjax (writes the script tags) and the handler that
// serves the JS runtime, a JS proxy per registered type and runs an [AjaxMethod] posted as JSON
// (header X-AjaxPro-Method) with the session, answering {"value":...} or {"error":{"Message":...}}.
// Register in web.config: <add verb="*" path="ajaxpro/*.ashx" type="AjaxPro.AjaxHandlerFactory"/>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AjaxPro
{
    public enum HttpSessionStateRequirement { None, Read, ReadWrite }

    [AttributeUsage(AttributeTargets.Method)]
    public class AjaxMethodAttribute : Attribute
    {
        public AjaxMethodAttribute() { }
        /// <summary>
        /// The session requirement is ignored in this stub, and its handler always takes the
        /// session read-write. In AjaxPro, the requirement decides whether a method gets the
        /// session and with which access.
        /// </summary>
        public AjaxMethodAttribute(HttpSessionStateRequirement requirement) { }
    }

    public static class Utility
    {
        public static void RegisterTypeForAjax(Type type)
        {
            Page page = HttpContext.Current.Handler as Page;
            if (page == null) return;
            string root = HttpContext.Current.Request.ApplicationPath.TrimEnd('/') + "/ajaxpro/";
            page.ClientScript.RegisterClientScriptInclude(typeof(Utility), "core", root + "core.ashx");
            page.ClientScript.RegisterClientScriptInclude(typeof(Utility), type.FullName,
                root + HttpUtility.UrlEncode(type.FullName + "," + type.Assembly.GetName().Name) + ".ashx");
        }
    }

    public class AjaxHandlerFactory : IHttpHandlerFactory
    {
        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            return new AjaxHandler();
        }

        public void ReleaseHandler(IHttpHandler handler) { }
    }

    public class AjaxHandler : IHttpHandler, IRequiresSessionState
    {
        const string Core =
            "var AjaxPro={ns:function(n){var o=window;n.split('.').forEach(function(p){o=o[p]=o[p]||{};});return o;}," +
            "invoke:function(url,m,args,cb){var x=new XMLHttpRequest();x.open('POST',url,!!cb);" +
            "x.setRequestHeader('X-AjaxPro-Method',m);x.setRequestHeader('Content-Type','text/plain; charset=utf-8');" +
            "var done=function(){var r;try{r=JSON.parse(x.responseText);}catch(e){r={value:null,error:{Message:x.responseText}};}r.request=x;return r;};" +
            "if(cb){x.onreadystatechange=function(){if(x.readyState==4)cb(done());};x.send(JSON.stringify(args));return null;}" +
            "x.send(JSON.stringify(args));return done();}};";

        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            string name = HttpUtility.UrlDecode(Path.GetFileNameWithoutExtension(context.Request.FilePath));
            context.Response.ContentEncoding = Encoding.UTF8;
            if (name == "core")
            {
                context.Response.ContentType = "application/x-javascript";
                context.Response.Write(Core);
                return;
            }
            Type type = FindType(name);
            if (type == null) { context.Response.StatusCode = 404; return; }
            string method = context.Request.Headers["X-AjaxPro-Method"];
            if (method == null) WriteProxy(context, type);
            else Invoke(context, type, method);
        }

        static Type FindType(string name)
        {
            string[] parts = name.Split(',');
            Type t = null;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                if (parts.Length < 2 || a.GetName().Name == parts[1].Trim())
                    if ((t = a.GetType(parts[0].Trim())) != null) break;
            return t;
        }

        static IEnumerable<MethodInfo> AjaxMethods(Type type)
        {
            return type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Where(m => m.IsDefined(typeof(AjaxMethodAttribute), true));
        }

        static void WriteProxy(HttpContext context, Type type)
        {
            string url = context.Request.FilePath;
            StringBuilder js = new StringBuilder();
            js.Append("(function(){var o=AjaxPro.ns('" + type.FullName + "');");
            foreach (MethodInfo m in AjaxMethods(type))
            {
                string[] ps = m.GetParameters().Select(p => p.Name).ToArray();
                js.AppendFormat("o.{0}=function({1}cb){{return AjaxPro.invoke('{2}','{0}',{{{3}}},cb);}};",
                    m.Name, string.Concat(ps.Select(p => p + ",")), url, string.Join(",", ps.Select(p => p + ":" + p)));
            }
            js.Append("})();");
            context.Response.ContentType = "application/x-javascript";
            context.Response.Write(js.ToString());
        }

        static void Invoke(HttpContext context, Type type, string name)
        {
            context.Response.ContentType = "text/plain";
            object result;
            try
            {
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                JObject args = string.IsNullOrEmpty(body) ? new JObject() : JObject.Parse(body);
                MethodInfo m = AjaxMethods(type).First(x => x.Name == name && x.GetParameters().Length == args.Count);
                object[] values = m.GetParameters().Select(p => args[p.Name] == null || args[p.Name].Type == JTokenType.Null
                    ? null : args[p.Name].ToObject(p.ParameterType)).ToArray();
                object target = m.IsStatic ? null : Activator.CreateInstance(type);
                result = new { value = m.Invoke(target, values) };
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                result = new { value = (object)null, error = new { Message = inner.Message, Type = inner.GetType().FullName } };
            }
            context.Response.Write(JsonConvert.SerializeObject(result));
        }
    }
}
