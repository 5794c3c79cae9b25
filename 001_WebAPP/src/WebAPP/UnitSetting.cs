/*
 * Handles requests about units: saving and loading a unit, its attachment summaries and detail
 * lists, area and unit lookups, and summary search, all delegated to a Units object built from the
 * request. DataSet results are copied into a JsonDataSet or passed to JSONHelper. Paged lookups
 * also copy a total row count onto the first table's TableTotalRows. Attachment data is read from
 * HttpRuntime.Cache when an entry exists under the unit's key, and otherwise loaded from Units.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;

using Supervision.Common.Web;
using Supervision.Biz.BasicInfo;
using Supervision.Common.Db;

using Supervision.Common.Web.JSON;
using System.Web.SessionState;
using Supervision.Biz.Common;

namespace WebApp
{
    public class UnitSetting : PageBase
    {
        public string SaveUnit(RequestParams RP)
        {
            SaveResult result;
            Units unit = new Units(RP);
            // Save returns a SaveResult whose ToString becomes the response body.
            result = unit.Save(RP);
            return result.ToString();
        }

        public string InitUI(RequestParams param)
        {
            
            string  result = new Units(param).InitUI(param).ToString();
            return result;
        }

        public string GetUnit(RequestParams RP)
        {
            DataSet ds;
            ds = new Units(RP).GetUnit(RP.RequestForm["unitid"]);
            JsonDataSet jdoDataSet = new JsonDataSet();
            jdoDataSet.JsonDataSetCopyDataSet(ds);
            return jdoDataSet.ToString();
        }

        public string GetAttachData(RequestParams RP)
        {
            DataSet ds = new DataSet();
            Newtonsoft.Json.Linq.JObject json = new Newtonsoft.Json.Linq.JObject();
            // The cache key is the unit id followed by _UnitAttachData, the same key
            // GetAttachDetailData uses.
            string key = RP.RequestForm["unitid"].ToString() + "_UnitAttachData";

            if (HttpRuntime.Cache[key] == null)
            {
                ds = new Units(RP).GetAttachData(RP);
            }
            else
            {
                // A cached entry must be a DataSetUnit, or this cast throws InvalidCastException.
                ds = (DataSetUnit)HttpRuntime.Cache[key];
            }

            string databaseTables;
            // Only the four table names below are reported. A table missing from the DataSet
            // leaves its key out of the JSON instead of writing zero.
            foreach (DataTable dt in ds.Tables)
            {
                databaseTables = dt.TableName;
                switch (databaseTables)
                {
                    case "tab_unit_assets":

                        int CarCount = 0;
                        int HouseCount = 0;
                        // Rows are split by FLAG: 汽车 rows add to CarCount, 房产 rows add to
                        // HouseCount, and any other FLAG value is ignored. For example, FLAG
                        // values 汽车, 房产, 房产 and blank give tab_unit_assets_car = 1 and
                        // tab_unit_assets = 2.
                        foreach (DataRow dr in ds.Tables[databaseTables].Rows)
                        {
                            if (dr["FLAG"].ToString() == "汽车")
                            {
                                CarCount++;
                            }
                            else if (dr["FLAG"].ToString() == "房产")
                            {
                                HouseCount++;
                            }
                        }
                        json.Add("tab_unit_assets_car", CarCount);
                        json.Add("tab_unit_assets", HouseCount);
                        break;
                    case "tab_person":
                        // The remaining tables report only their row count.
                        json.Add("tab_person", ds.Tables[databaseTables].Rows.Count);
                        break;
                    case "tab_unit_examination":
                        json.Add("tab_unit_examination", ds.Tables[databaseTables].Rows.Count);
                        break;
                    case "t_attachment":
                        json.Add("t_attachment", ds.Tables[databaseTables].Rows.Count);
                        break;
                    default:
                        break;
                }
            }
            string result = json.ToString(); ;
            return result;
        }

        public string GetAttachDetailData(RequestParams RP)
        {
            DataSet ds = new DataSet();
            string key = RP.RequestForm["unitid"].ToString() + "_UnitAttachData";

            if (HttpRuntime.Cache[key] == null)
            {
                // Same cache lookup as GetAttachData, but here the whole DataSet is serialized,
                // every table and row included.
                ds = new Units(RP).GetAttachData(RP);
            }
            else
            {
                ds = (DataSetUnit)HttpRuntime.Cache[key];
            }
            string result = JSONHelper.DataSetToJSON(ds);
            return result;
        }


        public string GetArea(RequestParams RP)
        {
            int tablecount = 0;
            string query = "";
            // An empty or missing query means no filter. Otherwise the text becomes a substring
            // match, so query a'b gives where area like'%a''b%'.
            if (string.IsNullOrEmpty(RP.RequestForm["query"]))
            {
                query = string.Empty;
            }
            else
            {
                query = "where area like'%" + EscapeSqlValue(RP.RequestForm["query"]) + "%'";
            }

            // Convert.ToInt32 turns a missing start or limit into 0 and throws FormatException on
            // non-numeric text. GetArea reports the total match count through tablecount, which is
            // stored on the first table so the client receives it alongside the returned rows.
            DataSet ds = new Units(RP).GetArea(query, System.Convert.ToInt32(RP.RequestForm["start"]), System.Convert.ToInt32(RP.RequestForm["limit"]), out tablecount);
            JsonDataSet jdoDataSet = new JsonDataSet();
            jdoDataSet.JsonDataSetCopyDataSet(ds);
            jdoDataSet[ds.Tables[0].TableName].TableTotalRows = tablecount;

            return jdoDataSet.ToString();
        }

        public string GetUnitsRightTree(RequestParams RP)
        {
            string result = new Units(RP).GetUnitsRightTree(RP);
            return result;
        }

        public string GetUnitByQuery(RequestParams RP)
        {
            int RowCount = 1;
            DataSet RtnDateSet; JsonDataSet data = new JsonDataSet();
            // RowCount's initial 1 is always overwritten by the out argument. The query text goes
            // to Units.GetUnitByQuery as received.
            RtnDateSet = new Units(RP).GetUnitByQuery(RP.RequestForm["query"], System.Convert.ToInt32(RP.RequestForm["start"]), System.Convert.ToInt32(RP.RequestForm["limit"]), out RowCount);
            data.JsonDataSetCopyDataSet(RtnDateSet);
            data[RtnDateSet.Tables[0].TableName].TableTotalRows = RowCount;

            return data.ToString();
        }

        public string GetUnitByQueryStr(RequestParams RP)
        {
            string strQuery = "";
            // isjqcx 1 builds exact = matches, 0 builds LIKE '%value%' substring matches, and any
            // other or missing value returns an empty string. Fields are checked in the order
            // name, organnum, address, corporate, phone, property. Each non-empty field appends
            // and plus its clause, so a non-empty result begins with and and can only follow an
            // existing condition. For example, isjqcx 1 with name abc and phone 123 gives and name
            // ='abc' and phone ='123'.
            switch (RP.RequestForm["isjqcx"])
            {
                case "1":
                    string Query1 = string.IsNullOrEmpty(RP.RequestForm["name"]) ? string.Empty : " name ='" + EscapeSqlValue(RP.RequestForm["name"]) + "'";
                    if (Query1 != "") strQuery += " and " + Query1;

                    string Query2 = string.IsNullOrEmpty(RP.RequestForm["organnum"]) ? string.Empty : " organnum ='" + EscapeSqlValue(RP.RequestForm["organnum"]) + "'";
                    if (Query2 != "") strQuery += " and " + Query2;

                    string Query3 = string.IsNullOrEmpty(RP.RequestForm["address"]) ? string.Empty : " address ='" + EscapeSqlValue(RP.RequestForm["address"]) + "'";
                    if (Query3 != "") strQuery += " and " + Query3;

                    string Query4 = string.IsNullOrEmpty(RP.RequestForm["corporate"]) ? string.Empty : " corporate ='" + EscapeSqlValue(RP.RequestForm["corporate"]) + "'";
                    if (Query4 != "") strQuery += " and " + Query4;

                    string Query5 = string.IsNullOrEmpty(RP.RequestForm["phone"]) ? string.Empty : " phone ='" + EscapeSqlValue(RP.RequestForm["phone"]) + "'";
                    if (Query5 != "") strQuery += " and " + Query5;

                    string Query6 = string.IsNullOrEmpty(RP.RequestForm["property"]) ? string.Empty : " property ='" + EscapeSqlValue(RP.RequestForm["property"]) + "'";
                    if (Query6 != "") strQuery += " and " + Query6;

                    break;
                case "0":

                    string Query01 = string.IsNullOrEmpty(RP.RequestForm["name"]) ? string.Empty : " name LIKE '%" + EscapeSqlValue(RP.RequestForm["name"]) + "%'";
                    if (Query01 != "") strQuery += " and " + Query01;

                    string Query02 = string.IsNullOrEmpty(RP.RequestForm["organnum"]) ? string.Empty : " organnum LIKE '%" + EscapeSqlValue(RP.RequestForm["organnum"]) + "%'";
                    if (Query02 != "") strQuery += " and " + Query02;

                    string Query03 = string.IsNullOrEmpty(RP.RequestForm["address"]) ? string.Empty : " address LIKE '%" + EscapeSqlValue(RP.RequestForm["address"]) + "%'";
                    if (Query03 != "") strQuery += " and " + Query03;

                    string Query04 = string.IsNullOrEmpty(RP.RequestForm["corporate"]) ? string.Empty : " corporate LIKE '%" + EscapeSqlValue(RP.RequestForm["corporate"]) + "%'";
                    if (Query04 != "") strQuery += " and " + Query04;

                    string Query05 = string.IsNullOrEmpty(RP.RequestForm["phone"]) ? string.Empty : " phone LIKE '%" + EscapeSqlValue(RP.RequestForm["phone"]) + "%'";
                    if (Query05 != "") strQuery += " and " + Query05;

                    string Query06 = string.IsNullOrEmpty(RP.RequestForm["property"]) ? string.Empty : " property LIKE '%" + EscapeSqlValue(RP.RequestForm["property"]) + "%'";
                    if (Query06 != "") strQuery += " and " + Query06;

                    break;
                default:
                    break;
            }

            return strQuery;
        }

        /// <summary>
        /// This and the four list methods below share one shape: fetch by unitid through Units,
        /// copy the DataSet into a JsonDataSet, then serialize it.
        /// </summary>
        public string GetUnitAttachmentList(RequestParams RP)
        {
            DataSet ds;
            ds = new Units(RP).GetUnitAttachmentList(RP.RequestForm["unitid"], RP);
            JsonDataSet jdoDataSet = new JsonDataSet();
            jdoDataSet.JsonDataSetCopyDataSet(ds);
            return jdoDataSet.ToString();
        }

        public string GetUnitExaminationList(RequestParams RP)
        {
            DataSet ds;
            ds = new Units(RP).GetUnitExaminationList(RP.RequestForm["unitid"], RP);
            JsonDataSet jdoDataSet = new JsonDataSet();
            jdoDataSet.JsonDataSetCopyDataSet(ds);
            return jdoDataSet.ToString();
        }

        public string GetUnitPersonList(RequestParams RP)
        {
            DataSet ds;
            ds = new Units(RP).GetUnitPersonList(RP.RequestForm["unitid"], RP);
            JsonDataSet jdoDataSet = new JsonDataSet();
            jdoDataSet.JsonDataSetCopyDataSet(ds);
            return jdoDataSet.ToString();
        }

        public string GetUnitCarList(RequestParams RP)
        {
            DataSet ds;
            ds = new Units(RP).GetUnitCarList(RP.RequestForm["unitid"], RP);
            JsonDataSet jdoDataSet = new JsonDataSet();
            jdoDataSet.JsonDataSetCopyDataSet(ds);
            return jdoDataSet.ToString();
        }

        public string GetUnitHouseList(RequestParams RP)
        {
            DataSet ds;
            ds = new Units(RP).GetUnitHouseList(RP.RequestForm["unitid"], RP);
            JsonDataSet jdoDataSet = new JsonDataSet();
            jdoDataSet.JsonDataSetCopyDataSet(ds);
            return jdoDataSet.ToString();
        }

        public string SummarizeSearch(RequestParams RP)
        {
            // Convert.ToInt32 gives 0 for a missing rowscount as well as for an explicit 0.
            int RowCount_request = System.Convert.ToInt32(RP.RequestForm["rowscount"]);

            /// <summary>
            /// 居然又表了服务器端的总行数
            /// </summary>
            int RowCount = 0;
            DataSet RtnDateSet;
            RtnDateSet = new Units(RP).SummarizeSearch(RP, out RowCount);
            JsonDataSet data = new JsonDataSet();
            data.JsonDataSetCopyDataSet(RtnDateSet);
            // A non-zero count supplied by the client wins over the server's count. With rowscount
            // 0 and 57 matching rows the total is 57; with rowscount 40 it stays 40 whatever the
            // server counted.
            data[RtnDateSet.Tables[0].TableName].TableTotalRows = RowCount_request == 0 ? RowCount : RowCount_request;
            // CRLF pairs are removed from the serialized text, but lone \n or \r characters
            // remain.
            return data.ToString().Replace("\r\n", "");
        }

        private static string EscapeSqlValue(string value)
        {
            // Null passes through unchanged. Only single quotes are doubled, so % and _ in a value
            // still act as LIKE wildcards in GetArea and in the isjqcx 0 branch.
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
