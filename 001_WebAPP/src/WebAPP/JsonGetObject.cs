/*
 * Turns enum types and exceptions into the JSON-style text returned to the browser. The enum
 * helpers read every member name of a type into a "data" table of id/text rows, and can leave out
 * the names "资产增加" and "资产减少". The table then goes to JsonDataSet or JsonTree for output. The
 * exception helpers wrap a message in a {success:false,errMsg:'...'} object; for SOAP faults the
 * message is first cut down to the inner exception's text. All members are static and share no
 * state.
 */
using System;
using System.Data;
using Supervision.Common.Web;
using System.Text.RegularExpressions;

namespace WebApp
{
    public class JsonGetObject
    {
        /// <summary>
        /// Bool
        /// </summary>
        /// <param name="bl"></param>
        /// <returns></returns>
        public static string JsonBoolValue(bool bl)
        {
            // The key is unquoted, so the text is a JavaScript object literal rather than strict
            // JSON.
            if (bl)
                return "{success: true}";
            else
                return "{success: false}";
        }
        /// <summary>
        /// 根据type类型，得到相应的情况说明Table
        /// </summary>
        /// <param name="ISDel"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static JsonDataSet JsonDataSetGetEnum(bool ISDel, System.Type type)
        {
            // Rows follow Enum.GetNames order, which sorts members by underlying value; for an
            // enum with A = 2 and B = 1 the rows are {id:1,text:"B"} then {id:2,text:"A"}.
            DataTable dt = new DataTable("data");
            dt.Columns.Add(new DataColumn("id", typeof(int)));
            dt.Columns.Add(new DataColumn("text", typeof(string)));

            string enumDisplayStatus;
            DataRow dr;
            JsonDataSet ds;
            //记录判断是否初始化界面
            if (ISDel)
            {
                //初始化状态不包含 "资产增加" 和 "资产减少"
                foreach (string s in System.Enum.GetNames(type))
                {
                    enumDisplayStatus = s;
                    dr = dt.NewRow();
                    // When ISDel is true the two names are skipped, and the row made by NewRow is
                    // never added, so it stays detached and is dropped.
                    if (enumDisplayStatus != "资产增加" && enumDisplayStatus != "资产减少")
                    {
                        // The (int) unbox needs the enum's underlying type to be int, and any
                        // other type throws InvalidCastException; aliases sharing one value give
                        // rows with the same id.
                        dr["id"] = (int)System.Enum.Parse(type, enumDisplayStatus);
                        dr["text"] = enumDisplayStatus;
                        dt.Rows.Add(dr);
                    }
                }
            }
            else
            {
                foreach (string s in System.Enum.GetNames(type))
                {
                    enumDisplayStatus = s;
                    dr = dt.NewRow();
                    dr["id"] = (int)System.Enum.Parse(type, enumDisplayStatus);
                    dr["text"] = enumDisplayStatus;
                    dt.Rows.Add(dr);
                }
            }

            ds = new JsonDataSet();
            ds.JsonDatasetAddDataTable(dt);

            return ds;
        }

        public static string JsonStringGetEnum(bool ISDel, System.Type type)
        {
            JsonDataSet ds = JsonDataSetGetEnum(ISDel, type);
            return ds.ToString();
        }

        public static string JsontreeGetEnum(bool ISDel, System.Type type)
        {
            DataTable dt = new DataTable("data");
            dt.Columns.Add(new DataColumn("id", typeof(int)));
            dt.Columns.Add(new DataColumn("text", typeof(string)));
            // With fatherid 0 and isleaf 1 on every row, the tree is flat, with one level; qtip
            // repeats the member name.
            dt.Columns.Add(new DataColumn("fatherid", typeof(int)));
            dt.Columns.Add(new DataColumn("isleaf", typeof(int)));
            dt.Columns.Add(new DataColumn("qtip", typeof(string)));

            string enumDisplayStatus;
            DataRow dr;
            //记录判断是否初始化界面
            if (ISDel)
            {
                //初始化状态不包含 "资产增加" 和 "资产减少"
                foreach (string s in System.Enum.GetNames(type))
                {
                    enumDisplayStatus = s;
                    dr = dt.NewRow();
                    if (enumDisplayStatus != "资产增加" && enumDisplayStatus != "资产减少")
                    {
                        dr["id"] = (int)System.Enum.Parse(type, enumDisplayStatus);
                        dr["text"] = enumDisplayStatus;
                        dr["fatherid"] = 0;
                        dr["isleaf"] = 1;
                        dr["qtip"] = enumDisplayStatus;
                        dt.Rows.Add(dr);
                    }
                }
            }
            else
            {
                foreach (string s in System.Enum.GetNames(type))
                {
                    enumDisplayStatus = s;
                    dr = dt.NewRow();
                    dr["id"] = (int)System.Enum.Parse(type, enumDisplayStatus);
                    dr["text"] = enumDisplayStatus;
                    dr["fatherid"] = 0;
                    dr["isleaf"] = 1;
                    dr["qtip"] = enumDisplayStatus;
                    dt.Rows.Add(dr);
                }
            }

            // The column names passed here must match those added above.
            return JsonTree.JsonTreeWithoutChild(dt, "id", "text", "fatherid", "isleaf", "qtip");
        }

        /// <summary>
        /// 出错时这是错误信息
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static string JsonException(Exception ex)
        {
            // JavaScriptStringEncode escapes quotes, backslashes and control characters, so the
            // message stays inside the single-quoted errMsg literal.
            return "{success:false,errMsg:'" + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message) + "'}";
        }
        /// <summary>
        ///  SOAP出错时的提示方法JsonSoapException
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static string JsonSoapException(Exception ex)
        {
            string s = JsonSoapExceptionMessage(ex);
            return "{success:false,errMsg:'" + System.Web.HttpUtility.JavaScriptStringEncode(s) + "'}";
        }
        public static string JsonSoapExceptionMessage(Exception ex)
        {
            string strMsg = string.Empty;
            // Captures the text after the first colon that follows "---> ", up to the line feed.
            // For example, "... ---> System.Exception: Record locked\n at ..." gives " Record
            // locked" with its leading space, and a \r before the \n stays in the capture.
            MatchCollection matches = Regex.Matches(ex.Message, "---> [^:]+:(.*)\n");
            if (matches.Count > 0)
            {
                strMsg = matches[0].Groups[1].Value;
            }
            // With no match, or an empty capture, the whole original message is returned.
            return string.IsNullOrEmpty(strMsg) ? ex.Message : strMsg;
        }
    }
}
