/*
 * Holds named tables, each a JsonTable copied from a DataTable, plus string key-value pairs, and
 * serializes them into one JavaScript-style object string. Table names are stored lower-cased in a
 * Hashtable, so lookups ignore case and two names that differ only in case collide. ToString
 * writes totaltable, then a rowscount entry and a row array per table, then the pairs, with a
 * success flag. Any exception during serialization switches the output to success:false with the
 * message.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace WebApp
{
    #region JSON格式的DataSet

    public class JsonDataSet
    {
        /// <summary>
        /// JSON格式的DataSet
        /// </summary>
        public JsonDataSet()
        {
        }

        #region 公共属性
        /// <summary>
        /// Counts tables only, not key-value pairs.
        /// </summary>
        public int TablesCount
        {
            get
            {
                return tables.Count;
            }
        }

        /// <summary>
        /// 获取所有表名
        /// </summary>
        protected List<string> Tablenames
        {
            // Builds a new list on every access, so each indexer lookup scans all names.
            get
            {
                List<string> list = new List<string>();
                foreach (string str in tables.Keys)
                {
                    list.Add(str.ToString());
                }
                return list;
            }
        }
        #endregion

        #region 公共方法
        /// <summary> 
        ///  添加一个JsonTable
        /// </summary>
        /// <param name="table">JsonTable</param>
        public void AddTable(JsonTable table)
        {
            // Hashtable.Add throws ArgumentException if a table with the same lower-cased name is
            // already present.
            tables.Add(table.TableName.ToLower(), table);
        }
        /// <summary> 
        ///  移除一个JsonTable
        /// </summary>
        /// <param name="table">JsonTable</param>
        public void RemoveTable(JsonTable table)
        {
            tables.Remove(table.TableName.ToLower());
        }
        /// <summary> 
        ///  添加一个键值对
        /// </summary>
        /// <param name="key">键名</param>
        /// <param name="value">键值</param>
        public void AddKeyValue( string key,string value)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new Exception("键名不存在");
            }
            // A duplicate key throws from Hashtable.Add. A null value is stored, but it makes
            // ToString fail and report success:false.
            keyValues.Add(key, value);
        }

        /// <summary>
        /// 清空JsonTable
        /// </summary>
        public void JsonTableClear()
        {
            tables.Clear();
        }

        /// <summary>
        /// 获取或设置JsonTable
        /// </summary>
        /// <param name="tablename">获取或设置接结果集表名称</param>
        /// <returns>JsonTable</returns>
        public JsonTable this[string tablename]
        {
            get
            {
                // Names are compared lower-cased, so this["T_Case"] finds a table added as t_case.
                // An unknown name throws instead of returning null.
                if (!Tablenames.Contains(tablename.ToLower()))
                {
                    throw new Exception("表名不存在");
                }
                return (tables[tablename.ToLower()] as JsonTable);

            }
            set
            {
                // The setter only replaces existing tables; a new table must be added with
                // AddTable.
                if (!Tablenames.Contains(tablename.ToLower()))
                {
                    throw new Exception("表名不存在");
                }
                tables[tablename.ToLower()] = value as JsonTable;
            }
        }

        /// <summary>
        /// 复制包含Datatable对象的DataSet对象
        /// </summary>
        /// <param name="ds">DataSet对象</param>
        public void JsonDataSetCopyDataSet(DataSet ds)
        {
            // Replaces all tables but keeps any key-value pairs already added.
            JsonTableClear();
            foreach ( DataTable dt in ds.Tables)
            {
                JsonTable jsondatatable = new JsonTable();
                jsondatatable.JsonTableCopyDataTable(dt, dt.TableName);
                AddTable(jsondatatable);
            }

           
        }

        /// <summary>
        /// 复制DataTable
        /// </summary>
        /// <param name="dt">DataTable</param>
        public void  JsonDatasetAddDataTable(DataTable dt)
        {
            // Adds to the existing tables without clearing them; a duplicate name throws.
            JsonTable jsondatatable = new JsonTable();
            jsondatatable.JsonTableCopyDataTable(dt, dt.TableName);
            AddTable(jsondatatable);
        }

        

        /// <summary>
        /// 获取序列化的Json字符串
        /// </summary>
        /// <returns>Json格式字符串</returns>
        public override string ToString()
        {
            StringBuilder jsonstring = new StringBuilder();

            jsonstring.Append("{");
            jsonstring.Append("totaltable:" + TablesCount.ToString() + ",");
            StringBuilder tempstring = new StringBuilder();

            try
            {
                foreach (String tablename in tables.Keys)
                {
                    JsonTable jsondatatable = this[tablename];
                    // A table t_case with TableTotalRows 25 writes t_case_rowscount:25, followed
                    // by t_case:[...].
                    tempstring.Append(jsondatatable.TableName.ToLower() + "_rowscount:" + jsondatatable.TableTotalRows.ToString() + ",");
                    tempstring.Append(jsondatatable.TableName.ToLower());
                    tempstring.Append(":[");
                    if (jsondatatable.RowCount > 0)
                    {
                        for (int i = 0; i < jsondatatable.RowCount; i++)
                        {
                            JsonDatarow jsondatarow = jsondatatable[i];
                            tempstring.Append("{");
                            foreach (string str in jsondatarow.ColumnNames)
                            {
                                // Column names are lower-cased and quoted, and every value is
                                // written as a quoted string whatever its type.
                                tempstring.Append("\"" + str.ToLower() + "\":\"" + jsondatarow[str] + "\",");
                            }

                            // Removes the comma after the row's last column; Replace is limited to
                            // the final character.
                            tempstring = tempstring.Replace(",", "", tempstring.Length - 1, 1);
                            tempstring.Append("},");
                        }
                        // Removes the comma after the last row.
                        tempstring = tempstring.Replace(",", "", tempstring.Length - 1, 1);
                    }
                    tempstring.Append("],");
                }

                //加入键值对
                foreach (string str in keyValues.Keys)
                {
                    // Keys are written without quotes.
                    tempstring.Append(str.ToString());
                    tempstring.Append(":\"" + keyValues[str].ToString() + "\",");
                }

                jsonstring.Append("success:true,");
                jsonstring.Append(tempstring.ToString());
            }
            catch (Exception ee)
            {
                // On error, the tables and pairs built so far are discarded and only the message
                // is sent, encoded as a JavaScript string.
                jsonstring.Append("success:false,");
                jsonstring.Append("errMsg:'" + System.Web.HttpUtility.JavaScriptStringEncode(ee.Message) + "',");
            }
            // There is always a trailing comma here, at least the one after totaltable. An empty
            // set gives {totaltable:0,success:true}.
            jsonstring = jsonstring.Replace(",", "", jsonstring.Length - 1, 1);
            jsonstring.Append("}");
            return jsonstring.ToString();

        }
        #endregion

        #region 属性成员
        /// <summary>
        /// Keyed by lower-cased table name. Hashtable order is unspecified, so tables may be
        /// serialized in any order.
        /// </summary>
        protected Hashtable tables = new Hashtable();
        protected Hashtable keyValues = new Hashtable();
        #endregion
    }
    #endregion
}
