/*
 * Exposes full-text search calls that read keyw, start, limit and filter values from the posted
 * form and pass them to the search classes in Supervision.Biz.Search. Search and GetListData both
 * run FullSearch, which serialises the Result table of the returned DataSet together with the
 * count as {"result": [...], "max": n}. The other methods return the business object's string
 * directly.
 */
using System;
using Supervision.Common.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
using Supervision.Biz.Search;

namespace WebApp {
    public class FullTextSearchTest {
        public string Search(RequestParams param) {
            return FullSearch(param);
        }

        public string GetListData(RequestParams param) {
            return FullSearch(param);
        }

        /// <summary>
        /// 至今先不维护，继续用lucene.net的search替代
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string SearchUtmost(RequestParams param) {
            Supervision.Biz.Search.FullTextSearchTest ft = new Supervision.Biz.Search.FullTextSearchTest() { RequestParams = param };
            // Convert.ToInt32 and Convert.ToBoolean turn a missing (null) field into 0 and false,
            // but an empty or non-numeric string throws FormatException.
            return ft.SearchUtmost(param.RequestForm["keyw"], Convert.ToInt32(param.RequestForm["start"]), Convert.ToInt32(param.RequestForm["limit"]), Convert.ToBoolean(param.RequestForm["blCount"]));
        }

        public string SearchRelatedRec(RequestParams param) {
            Supervision.Biz.Search.FullTextSearch ft = new Supervision.Biz.Search.FullTextSearch() { RequestParams = param };
            return ft.SearchRelatedRec(param.RequestForm["keyw"]);
        }

        public string SearchMaybeRec(RequestParams param) {
            Supervision.Biz.Search.FullTextSearch ft = new Supervision.Biz.Search.FullTextSearch() { RequestParams = param };
            return ft.SearchMaybeRec(param.RequestForm["keyw"]);
        }

        private string FullSearch(RequestParams param) {
            string result = "";

            JObject oo = new JObject();

            JsonSerializer serializer = new JsonSerializer();
            // Nulls and default values are written out, dates become JavaScript Date constructor
            // text, and DataTableConverter renders each DataRow as an object keyed by column name.
            serializer.NullValueHandling = NullValueHandling.Include;
            serializer.DefaultValueHandling = DefaultValueHandling.Include;
            serializer.Converters.Add(new JavaScriptDateTimeConverter());
            serializer.Converters.Add(new DataTableConverter());


            int start = Convert.ToInt32(param.RequestForm["start"]);
            int limit = Convert.ToInt32(param.RequestForm["limit"]);
            int count;
            // The DataSet must contain a table named Result. It is disposed when the block ends,
            // after that table has been copied into the JObject.
            using(System.Data.DataSet ds = new Supervision.Biz.Search.FullTextSearchTest().SearchTest(param.RequestForm["keyw"], start, limit, out count, param.RequestForm["filterType"])) {
                oo.Add("result", JArray.FromObject(ds.Tables["Result"], serializer));
                oo.Add("max", new JValue(count));
                result = oo.ToString();
            }
            return result;
        }
        #region 未完成方法
        public string SearchUtmostFilter(RequestParams param) {
            Supervision.Biz.Search.FullTextSearchTest ft = new Supervision.Biz.Search.FullTextSearchTest() { RequestParams = param };
            return ft.SearchUtmostFilter(param.RequestForm["keyw"],
                Convert.ToInt32(param.RequestForm["start"]),
                Convert.ToInt32(param.RequestForm["limit"]),
                Convert.ToBoolean(param.RequestForm["blCount"]),
                param.RequestForm["filtertype"]);
        } 
        #endregion
    }
}
