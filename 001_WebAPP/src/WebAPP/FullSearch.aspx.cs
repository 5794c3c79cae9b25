/*
 * Serves full-text search requests by reading the keyword, paging and filter values from the
 * posted form and passing them to the business-layer FullTextSearch. Search and GetListData both
 * return FullSearch's JSON object, which holds the current page of results and the total match
 * count. The recommendation and most-clicked methods return the business layer's string unchanged.
 */
using System;
using Supervision.Biz.Search;
using Supervision.Biz.Security;
using Supervision.Common;
using Supervision.Common.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.Data;

namespace WebApp
{
    /// <summary>
    /// 全文检索set
    /// </summary>
    public class FullTextSearch
    {
        /// <summary>
        /// 全文检索
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string Search(RequestParams param)
        {
            return FullSearch(param);
        }

         public string GetListData(RequestParams param)
         {
             return FullSearch(param);
         }

         //最多点击
         public string SearchUtmost(RequestParams param)
         {
             // Convert treats a missing start or limit as 0 and a missing blCount as false, and
             // non-numeric values throw.
             return new Supervision.Biz.Search.FullTextSearch() { RequestParams = param }
             .SearchUtmost(param.RequestForm["keyw"],
                                 Convert.ToInt32(param.RequestForm["start"]),
                                 Convert.ToInt32(param.RequestForm["limit"]),
                                 Convert.ToBoolean(param.RequestForm["blCount"]),
                                  param.RequestForm["cbofilter"]);
         }

        /// <summary>
        /// 相关推荐文件
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
         public string SearchRelatedRec(RequestParams param)
         {
             return new Supervision.Biz.Search.FullTextSearch() { RequestParams = param }
             .SearchRelatedRec(param.RequestForm["keyw"]);
         }

         /// <summary>
         /// 相关推荐文件
         /// </summary>
         /// <param name="param"></param>
         /// <returns></returns>
         public string SearchMaybeRec(RequestParams param)
         {
             return new Supervision.Biz.Search.FullTextSearch() { RequestParams = param }
             .SearchMaybeRec(param.RequestForm["keyw"]);
         }

        /// <summary>
        /// 检索
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
         private string FullSearch(RequestParams param)
         {
             string result = "";
             JObject jo = new JObject();
             JsonSerializer js = new JsonSerializer();
             // Null and default-valued fields are kept. Dates are written through
             // JavaScriptDateTimeConverter, and DataTableConverter turns each row into an object
             // keyed by column name.
             js.NullValueHandling = NullValueHandling.Include;
             js.DefaultValueHandling = DefaultValueHandling.Include;
             js.Converters.Add(new JavaScriptDateTimeConverter());
             js.Converters.Add(new DataTableConverter());
             int start = Convert.ToInt32(param.RequestForm["start"]);
             int limit = Convert.ToInt32(param.RequestForm["limit"]);
             int count;
             string lx = param.RequestForm["cbofilter"];

             // The DataSet is disposed once the JSON is built, and it must contain a table named
             // Result.
             using (DataSet ds = new Supervision.Biz.Search.FullTextSearch().Search(param.RequestForm["keyw"], start, limit, lx, out count))
             {
                 jo.Add("result", JArray.FromObject(ds.Tables["Result"], js));
                 // max is the total match count from the out parameter, not the length of the
                 // returned page. The output has the shape {"result":[...],"max":n}.
                 jo.Add("max", new JValue((long)count));
                 result = jo.ToString();
             }
             return result;
         }
    }
}
