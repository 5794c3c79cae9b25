/*
 * Page methods behind clue registration. Each one builds a ClueReg and turns its result into a
 * string for the client. Save returns a result object and deletion returns a success flag. Lookups
 * of authorized users, leaders, attachment lists and award or punishment records return DataSets
 * serialized through JsonDataSet. The two attachment methods share a cache key built from the
 * request's id, and they read the cached DataSet before querying ClueReg.
 */
using System;
using Supervision.Common.Util;
using System.Web.UI;
using Supervision.Common.Web.JSON;
using Supervision.Biz;
using Supervision.Common.Web;
using Supervision.Common;
using System.Data.OracleClient;
using System.Data;
using System.Web;
using Newtonsoft.Json.Linq;
using Supervision.Biz.CaseClue;
using Supervision.Biz.Common;

namespace WebApp
{
    public partial class ClueRegSetting : PageBase
    {
        #region 保存线索登记
        public string SaveClueReg(RequestParams RP)
        {
            //获取保存结果
            SaveResult saveResult = new ClueReg(RP).Save(RP);
            return saveResult.ToString();
        }
        #endregion

        #region 初始化UI

        public string InitUI(RequestParams param)
        {
            string result = new ClueReg(param).InitUI(param).ToString();
            return result;
        }
        #endregion

        #region 线索登记删除
        public string ClueRegDeleted(RequestParams param)
        {  
            string returnVal= new ClueReg(param).ClueRegDeleted(param);
            // The returned value goes in unquoted after success, so the client gets whatever
            // literal ClueReg returns; for example, true gives {success:true}.
            return "{success:"+returnVal+"}";
        }
        #endregion

        #region 获取监督检查授权人员
        public string GetAccessUser(RequestParams param)
        {
            DataSet ds = new ClueReg(param).GetAccessUser(param);
            JsonDataSet jds = new JsonDataSet();
            jds.JsonDataSetCopyDataSet(ds);

            return jds.ToString();
        }
        #endregion

        #region 获取承办人和承办单位领导
        public string GetLeader(RequestParams param)
        {
            DataSet ds = new ClueReg(param).GetLeader();
            JsonDataSet jds = new JsonDataSet();
            jds.JsonDataSetCopyDataSet(ds);

            return jds.ToString();
        }
        #endregion

        #region 获取决策附件数据
        public string GetAttachData(RequestParams RP)
        {
            ////定义前台返回值
            DataSet ds = new DataSet();
            JObject jSonContractAttachData = new JObject();
            ////构建从缓存中获取数据的key
            string attachDataCacheKey = RP.RequestForm["id"].ToString() + "_ClueRegAttachData";
            // On a miss the data comes from ClueReg. On a hit the cached object is cast to
            // DataSetClueReg, so an entry of any other type throws InvalidCastException.
            if (HttpRuntime.Cache[attachDataCacheKey] == null)
            {
                //组织案件摘要数据
                ds = new ClueReg(RP).GetAttachData(RP);
            }
            else
            {
                //从缓存中获取数据
                ds = (DataSetClueReg)HttpRuntime.Cache[attachDataCacheKey];
            }

            //组织返回值
            foreach (DataTable dt in ds.Tables)
            {
                string tableName = dt.TableName;
                // Only a table named t_attachment contributes, and its row count is added under
                // that name: three attachment rows give a t_attachment property of 3. Other tables
                // are ignored, and if there is no such table the result is an empty object.
                switch (tableName)
                {

                    case "t_attachment"://附件
                        jSonContractAttachData.Add("t_attachment", new JValue(ds.Tables[tableName].Rows.Count));
                        break;
                    default:
                        break;
                }
            }
            //返回值

            return jSonContractAttachData.ToString();
        }
        #endregion

        #region 获取线索所有附件详细数据
        /// <summary>
        /// Returns the whole attachment DataSet, from the cache or from ClueReg as in
        /// GetAttachData, serialized by JSONHelper instead of being reduced to counts.
        /// </summary>
        public string GetAttachDetailData(RequestParams RP)
        {
            ////定义前台返回值
            DataSet ds = new DataSet();
            //构建从缓存中获取数据的key
            string attachDataCacheKey = RP.RequestForm["id"].ToString() + "_ClueRegAttachData";
            //如果缓存为空，则重新组织数据
            if (HttpRuntime.Cache[attachDataCacheKey] == null)
            {
                //组织案件摘要数据
                ds = new ClueReg(RP).GetAttachData(RP);
            }
            else
            {
                //从缓存中获取数据
                ds = (DataSetClueReg)HttpRuntime.Cache[attachDataCacheKey];
            }
            //返回值
            return JSONHelper.DataSetToJSON(ds);
        }
        #endregion

        #region 查看案件线索附件列表
        public string GetCluecodeAttachmentList(RequestParams RP)
        {
            // The record id is taken from the form field id and passed separately from the full
            // request.
            DataSet ds = new ClueReg(RP).GetClueRegAttachmentList(RP, RP.RequestForm["id"]);
            JsonDataSet jds = new JsonDataSet();
            jds.JsonDataSetCopyDataSet(ds);

            return jds.ToString();
        }

        public string GetClueRegAttachmentCount(RequestParams RP)
        {
            // Counts the attachments of the record named by the form field id.
            return new ClueReg(RP).GetClueRegAttachmentCount(RP.RequestForm["id"]).ToString();
        }
        #endregion

        #region 查看人员奖惩信息列表
        public string GetPersonAwardpunishList(RequestParams RP)
        {
            DataSet ds = new ClueReg(RP).GetPersonAwardpunishList(RP);
            JsonDataSet jds = new JsonDataSet();
            jds.JsonDataSetCopyDataSet(ds);

            return jds.ToString();
        }
        #endregion

        #region 查看人员奖惩信息详细
        public string GetPersonAwardpunishDetail(RequestParams RP)
        {
            DataSet ds = new ClueReg(RP).GetPersonAwardpunishDetail(RP);
            JsonDataSet jds = new JsonDataSet();
            jds.JsonDataSetCopyDataSet(ds);

            return jds.ToString();
        }
        #endregion

        //================================================办理过程=======================================================
        #region 办理过程
        public string GoNext(RequestParams param)
        {
            // Unlike the other methods, this uses ClueReg's parameterless constructor and returns
            // its string result directly.
            return new ClueReg().GoNext(param);
        }
        #endregion
    }
}
