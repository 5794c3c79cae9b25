/*
 * Helpers for the MVC forms. Extension methods turn session, cookie and row values into text,
 * flags and numbers, giving blank or zero for null, DBNull or unparsable input. Json.NET converts
 * JSON to objects and tables to JSON. Common builds the stored password form and a link id, and
 * NotificationMessage builds the JsonMessage answers that writes return. None of the classes keeps
 * state, so their methods can be called in any order.
 */
using System;
using System.Data;
using System.Text;
using Newtonsoft.Json;
using WebApp;

namespace Config
{
    /// <summary>Conversions of loosely typed values (session, cookie and row values).</summary>
    public static class DatatypeEx
    {
        public static string AsString(this object value)
        {
            // Null and DBNull both become the empty string, so the conversions below never see
            // null.
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }

        public static bool AsBoolean(this object value)
        {
            string s = AsString(value).Trim();
            // After trimming, only "1" or "true" in any letter case count as true; "yes", "0",
            // empty and anything else give false.
            return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        public static int AsInt(this object value)
        {
            int i;
            // Text that does not parse or overflows gives 0: " 42 " gives 42, while "4.2" and
            // "3000000000" give 0.
            return int.TryParse(AsString(value).Trim(), out i) ? i : 0;
        }

        public static decimal AsDecimal(this object value)
        {
            decimal d;
            // Parsing uses the current culture's number format, and a failure gives 0.
            return decimal.TryParse(AsString(value).Trim(), out d) ? d : 0;
        }

        public static DateTime GetDbDateTime
        {
            // Local time of the machine running this code.
            get { return DateTime.Now; }
        }

        public static object JsonToObject(string json, Type type)
        {
            // The result is typed object, so the caller casts it to the requested type.
            return JsonConvert.DeserializeObject(json, type);
        }
    }

    public static class Serializer
    {
        public static string SearilizetoString(DataTable dt)
        {
            // Json.NET writes a DataTable as an array of row objects keyed by column name.
            return JsonConvert.SerializeObject(dt);
        }
    }

    public static class Common
    {
        /// <summary>Stored form of a password: the MD5 hex of the text (seed users use the same).</summary>
        public static string EncryptPassword(string password)
        {
            // A null password is hashed as empty text.
            return WebApp.Common.CommonUtil.MD5(password ?? "");
        }

        /// <summary>Opaque id for a link: the id, Base64url-encoded.</summary>
        public static string EncryptURL(string value)
        {
            // Standard Base64 is made link-friendly by dropping the '=' padding and swapping '+'
            // and '/' for '-' and '_'; for example "1" becomes "MQ==", which becomes "MQ".
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value ?? "")).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }

    public static class NotificationMessage
    {
        public static JsonMessage AddedMessage() { return Make("Saved Successfully", true); }
        public static JsonMessage UpdatedMessage() { return Make("Updated Successfully", true); }
        public static JsonMessage DeletedMessage() { return Make("Deleted Successfully", true); }
        public static JsonMessage ErrorMessage(string message) { return Make(message, false); }

        static JsonMessage Make(string message, bool status)
        {
            // Id is left null; a caller that returns an id sets it afterwards.
            return new JsonMessage { Message = message, Status = status };
        }
    }
}
