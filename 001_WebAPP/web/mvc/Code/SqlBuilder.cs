/*
 * Checks that the models inherit and run before a write. Each check counts live rows (isdeleted=0)
 * in a table. When the count is positive, it stores a message in ValidationMessage instead of
 * throwing, so several checks can run one after another. ValidateResult then throws an Exception
 * carrying the last message set. These checks only ever set the message, never clear it.
 */
using System;
using System.Data.SqlClient;

namespace DAL
{
    /// <summary>
    /// SqlHelper plus the checks the forms run before a write: a failed check sets ValidationMessage,
    /// and ValidateResult throws it.
    /// </summary>
    public class SqlBuilder : SqlHelper
    {
        public void ValidateDuplicateField(string value, string displayName, string column, string table, string keyColumn, string keyValue)
        {
            ValidateDuplicateField(value, displayName, column, table, keyColumn, keyValue, false, "");
        }

        /// <summary>With <paramref name="withCondition"/> the rows are also filtered by <paramref name="condition"/>.</summary>
        public void ValidateDuplicateField(string value, string displayName, string column, string table, string keyColumn, string keyValue, bool withCondition, string condition)
        {
            SqlCommand cmd = new SqlCommand();
            // Table and column names are bracketed and the value is a parameter. For example,
            // value "ACME", table Company, column Name and key Sysid=5 give: select count(*) from
            // [Company] where [Name]=@value and isdeleted=0 and [Sysid]<>@key.
            cmd.CommandText = "select count(*) from [" + table + "] where [" + column + "]=@value and isdeleted=0";
            cmd.Parameters.AddWithValue("@value", (object)value ?? "");
            // With a key value (an existing row), that row is excluded so the record does not
            // clash with itself; with a null or empty key, every live row counts.
            if (!string.IsNullOrEmpty(keyValue))
            {
                cmd.CommandText += " and [" + keyColumn + "]<>@key";
                cmd.Parameters.AddWithValue("@key", keyValue);
            }
            // condition is appended as written after " and ", and only when withCondition is true.
            if (withCondition && !string.IsNullOrEmpty(condition))
                cmd.CommandText += " and " + condition;
            if (Convert.ToInt32(ExecuteScalar(cmd)) > 0)
                ValidationMessage = displayName + " already exists";
        }

        public void ValidateDuplicateField1(string value, string displayName, string table, string column)
        {
            // The argument order differs from the other overloads: table comes before column here.
            ValidateDuplicateField(value, displayName, column, table, null, null);
        }

        public void Check_Foreignkey_Reference(string table, string column, string keyValue, string message)
        {
            SqlCommand cmd = new SqlCommand();
            // Any live row whose column holds keyValue counts; a null key is sent as empty text.
            cmd.CommandText = "select count(*) from [" + table + "] where [" + column + "]=@key and isdeleted=0";
            cmd.Parameters.AddWithValue("@key", (object)keyValue ?? "");
            if (Convert.ToInt32(ExecuteScalar(cmd)) > 0)
                ValidationMessage = message;
        }

        public void ValidateResult()
        {
            // A null or empty message means every check passed, and nothing happens.
            if (!string.IsNullOrEmpty(ValidationMessage))
                throw new Exception(ValidationMessage);
        }
    }
}
