/*
 * Answers the integrated condition search (集成条件搜索), one public method per searchable table, each
 * built on a new search object per request. It returns results in three shapes. Attachment data
 * comes back as the string Search produces. The asset, unit and related-person lookups wrap a list
 * of Node objects as {"data":[...]} with Json.NET. All other tables copy a DataSet into a
 * JsonDataSet and serialize that. Nothing is shared between calls, and because dispatch matches
 * method names exactly, each public name here is what the page must send.
 */
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Newtonsoft.Json;
using Supervision.Common.Web;
using Newtonsoft.Json.Linq;
using Supervision.Common;
using Supervision.Biz.Common;
using Supervision.DataAccess;
using System.Data.OracleClient;
using Supervision.Search.RelationSearch;
namespace WebApp
{
    /// <summary>
    /// 集成条件搜索
    /// </summary>
    public class RelationSearch : PageBase
    {
         /// <summary>
        /// 取出附件信息
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string GetAttachData(RequestParams RP)
        {
            Search search = new Search();
            // The attachment text comes from Search and is returned without any wrapping.
            string data = search.GetAttachData(RP);


            return data;
        }
        /// <summary>
        /// 查询表名是assets的获取相应数据
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string Getassets(RequestParams RP)
        {
            // Each request gets a new GetSearchData, so no results are cached between searches.
            List<Node> nodes = new GetSearchData().Getassets(RP);
            JObject o = new JObject();
            // JArray.FromObject serializes each Node's public members. An empty list gives
            // "data":[], and a null list throws, because it does not serialize to an array.
            o.Add("data", JArray.FromObject(nodes));
            // JObject.ToString writes indented JSON, so two nodes produce a multi-line text with
            // both objects inside the data array.
            return o.ToString();
        }

        /// <summary>
        /// 查询表名是tab_unit的获取相应数据
        /// </summary>
        public string Gettab_unit(RequestParams RP)
        {
            // The unit lookup uses the same {"data":[...]} wrapping as the asset lookup.
            List<Node> nodes = new GetSearchData().Gettab_unit(RP);
            JObject o = new JObject();
            o.Add("data", JArray.FromObject(nodes));
            return o.ToString();
        }
        /// <summary>
        /// 查询表名是tab_person_assets_bank的获取相应数据
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string Gettab_person_assets_bank(RequestParams RP)
        {
            DataSet ds = new GetSearchData().Gettab_person_assets_bank(RP);
            JsonDataSet jsonDataSet = new JsonDataSet();
            // The result is copied into a JsonDataSet, so the JSON shape follows that class rather
            // than JSONHelper. No total row count is set, unlike in ProjectListSetting.
            jsonDataSet.JsonDataSetCopyDataSet(ds);
            return jsonDataSet.ToString();
        }

        /// <summary>
        /// 查询表名是tab_person_assets_car的获取相应数据
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string Gettab_person_assets_car(RequestParams RP)
        {
            // Vehicle assets follow the same copy-and-serialize pattern as bank assets.
            DataSet ds = new GetSearchData().Gettab_person_assets_car(RP);
            JsonDataSet jsonDataSet = new JsonDataSet();
            jsonDataSet.JsonDataSetCopyDataSet(ds);
            return jsonDataSet.ToString();
        }


        /// <summary>
        /// 查询表名是tab_p_familymember的获取相应数据
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string Gettab_p_familymember(RequestParams RP)
        {
            // Family-member rows are serialized the same way, one JsonDataSet per call.
            DataSet ds = new GetSearchData().Gettab_p_familymember(RP);
            JsonDataSet jsonDataSet = new JsonDataSet();
            jsonDataSet.JsonDataSetCopyDataSet(ds);
            return jsonDataSet.ToString();
        }

        /// <summary>
        /// 查询表名是tab_person_assets_house的获取相应数据
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string Gettab_person_assets_house(RequestParams RP)
        {
            // House assets use the same copy-and-serialize pattern.
            DataSet ds = new GetSearchData().Gettab_person_assets_house(RP);
            JsonDataSet jsonDataSet = new JsonDataSet();
            jsonDataSet.JsonDataSetCopyDataSet(ds);
            return jsonDataSet.ToString();
        }

        /// <summary>
        /// 查询表名是tab_person_assets_others的获取相应数据
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string Gettab_person_assets_others(RequestParams RP)
        {
            // Other assets use the same copy-and-serialize pattern.
            DataSet ds = new GetSearchData().Gettab_person_assets_others(RP);
            JsonDataSet jsonDataSet = new JsonDataSet();
            jsonDataSet.JsonDataSetCopyDataSet(ds);
            return jsonDataSet.ToString();
        }

        /// <summary>
        /// 查询表名是tab_person_assets_salary的获取相应数据
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string Gettab_person_assets_salary(RequestParams RP)
        {
            // Salary rows are serialized the same way.
            DataSet ds = new GetSearchData().Gettab_person_assets_salary(RP);
            JsonDataSet jsonDataSet = new JsonDataSet();
            jsonDataSet.JsonDataSetCopyDataSet(ds);
            return jsonDataSet.ToString();
        }


        /// <summary>
        /// 查询表名是t_caseclue的获取相应数据
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string Gett_caseclue(RequestParams RP)
        {
            // Clue rows from t_caseclue go through the same JsonDataSet path.
            DataSet ds = new GetSearchData().Gett_caseclue(RP);
            JsonDataSet jsonDataSet = new JsonDataSet();
            jsonDataSet.JsonDataSetCopyDataSet(ds);
            return jsonDataSet.ToString();
        }
        /// <summary>
        /// 查询表名是tab_person_xf的获取相应数据
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string Gettab_person_xf(RequestParams RP)
        {
            // The tab_person_xf rows are serialized the same way.
            DataSet ds = new GetSearchData().Gettab_person_xf(RP);
            JsonDataSet jsonDataSet = new JsonDataSet();
            jsonDataSet.JsonDataSetCopyDataSet(ds);
            return jsonDataSet.ToString();
        }

        /// <summary>
        /// 查询表名是t_case的获取相应数据
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string Gett_case(RequestParams RP)
        {
            // Case rows use the same pattern.
            DataSet ds = new GetSearchData().Gett_case(RP);
            JsonDataSet jsonDataSet = new JsonDataSet();
            jsonDataSet.JsonDataSetCopyDataSet(ds);
            return jsonDataSet.ToString();
        }
        /// <summary>
        /// 查询表名是tab_person_job的获取相应数据
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string Gettab_person_job(RequestParams RP)
        {
            // Job history rows are serialized the same way.
            DataSet ds = new GetSearchData().Gettab_person_job(RP);
            JsonDataSet jsonDataSet = new JsonDataSet();
            jsonDataSet.JsonDataSetCopyDataSet(ds);
            return jsonDataSet.ToString();
        }

        /// <summary>
        /// 查询表名是tab_s_govstock的获取相应数据
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string Gettab_s_govstock(RequestParams RP)
        {
            // The tab_s_govstock rows are serialized the same way.
            DataSet ds = new GetSearchData().Gettab_s_govstock(RP);
            JsonDataSet jsonDataSet = new JsonDataSet();
            jsonDataSet.JsonDataSetCopyDataSet(ds);
            return jsonDataSet.ToString();
        }

        /// <summary>
        /// 查询表名是faren_info的获取相应数据
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string Getfaren_info(RequestParams RP)
        {
            // The faren_info rows are serialized the same way.
            DataSet ds = new GetSearchData().Getfaren_info(RP);
            JsonDataSet jsonDataSet = new JsonDataSet();
            jsonDataSet.JsonDataSetCopyDataSet(ds);
            return jsonDataSet.ToString();
        }

        /// <summary>
        /// 查询表名是tab_s_hzprojects的获取相应数据
        /// </summary>
        public string Gettab_s_hzprojects(RequestParams RP)
        {
            // Project rows are serialized without setting a total, unlike the project list page.
            DataSet ds = new GetSearchData().Gettab_s_hzprojects(RP);
            JsonDataSet jsonDataSet = new JsonDataSet();
            jsonDataSet.JsonDataSetCopyDataSet(ds);
            return jsonDataSet.ToString();
        }


        /// <summary>
        /// 查询otherappellee的获取相应数据
        /// </summary>
        public string GetOTHERAPPELLEE(RequestParams RP)
        {
            // The public name is upper case while the search method is Getotherappellee. Because
            // lookup is case-sensitive, requests must use GetOTHERAPPELLEE exactly.
            DataSet ds = new GetSearchData().Getotherappellee(RP);
            JsonDataSet jsonDataSet = new JsonDataSet();
            jsonDataSet.JsonDataSetCopyDataSet(ds);
            return jsonDataSet.ToString();
        }

        /// <summary>
        /// 查询表名是T_CASE_XGSJRY的获取相应数据
        /// </summary>
        public string GetXGSJRYNode(RequestParams RP)
        {
            // Related-person nodes for T_CASE_XGSJRY reuse the {"data":[...]} wrapping of the
            // other node lookups.
            List<Node> nodes = new GetSearchData().GetXGSJRYNode(RP);
            JObject o = new JObject();
            o.Add("data", JArray.FromObject(nodes));
            // The wrapped node list is returned as indented JSON text.
            return o.ToString();
        }


    }
}
