// The Json.NET 1.x API that AddressBook.cs and Handler.ashx.cs call (JavaScriptConvert, JavaScriptObject,
// JavaScriptArray), absent from every served Json.NET; it forwards to the served Json.NET 13.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Newtonsoft.Json
{
    public class JavaScriptObject : Dictionary<string, object> { }

    public class JavaScriptArray : List<object> { }

    public static class JavaScriptConvert
    {
        public static string SerializeObject(object value) { return JsonConvert.SerializeObject(value); }

        public static object DeserializeObject(string json) { return Convert(JToken.Parse(json)); }

        static object Convert(JToken t)
        {
            if (t is JObject)
            {
                JavaScriptObject o = new JavaScriptObject();
                foreach (JProperty p in ((JObject)t).Properties()) o[p.Name] = Convert(p.Value);
                return o;
            }
            if (t is JArray)
            {
                JavaScriptArray a = new JavaScriptArray();
                foreach (JToken i in (JArray)t) a.Add(Convert(i));
                return a;
            }
            return ((JValue)t).Value;
        }
    }
}
