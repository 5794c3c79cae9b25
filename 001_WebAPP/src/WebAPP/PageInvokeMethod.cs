/*
 * Dispatches a page request by name. It finds a class by joining a configured namespace prefix to
 * the class name, creates an instance, calls the named public method with the RequestParams, and
 * returns the result. Any failure along the way becomes the text {success:false}.
 */
using System;
using Supervision.Common.Web;
using System.Reflection;


namespace WebApp
{
    /// <summary>
    /// 实现XML配置DLL中的类的方法
    /// </summary>
    public class PageInvokeMethod
    {
        /// <summary>
        /// 通过类的全名和方法名称动态创建类提供的public方法
        /// </summary>
        /// <param name="classname">类的类名</param>
        /// <param name="methodname">方法名</param>
        /// <param name="RP">RequestParams参数</param>
        /// <returns></returns>
        public static object InvokeMethod(string classname, string methodname, RequestParams RP)
        {
            try
            {
                // The prefix and classname are joined with no separator added, so a prefix of
                // "WebApp." and "CaseDiarySetting" give "WebApp.CaseDiarySetting". An unknown name
                // makes GetType return null, and the next line then throws.
                Type classtype = Type.GetType(PublicMethod.AppSetting("DllNameSpace") + classname);//获得类的对象
                // The class needs a public parameterless constructor, which every class in this
                // document has.
                object obj = Activator.CreateInstance(classtype);//创建该类型的实例

                // GetMethod with only a name is case-sensitive and finds public methods only. If
                // the class has overloads of that name, it throws an AmbiguousMatchException,
                // which the catch turns into {success:false}.
                MethodInfo add = classtype.GetMethod(methodname);//从指定类型获得协议
                // The method must take exactly one RequestParams argument. Exceptions thrown
                // inside it come back wrapped and also end in the catch.
                object x = add.Invoke(obj, new object[] { RP });//执行协议
                return x;
            }
            catch (Exception)
            {
                // Every failure gives this same fixed text, so callers cannot tell a missing class
                // from a failing method.
                return "{success:false}";
            }
        }
    }
}
