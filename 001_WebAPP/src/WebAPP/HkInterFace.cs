/*
 * Serves video-service requests from the web client. Each public HK_ method reads organcode from
 * the posted form and logs in through HkInterFace_Biz. It then uses the stored login result's
 * sessionId and controlUnitId, and ipType for playback, to fetch rooms, cameras or player XML. The
 * login result is passed between calls through the ASP.NET session under HK_LoginResult, so
 * HK_001_Login must run before HK_Session_LoginResult is read. Lists come back as JsonDataSet text
 * built from an in-memory DataSet, and boolean outcomes are serialized with
 * JsonGetObject.JsonBoolValue.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;


using Supervision.Common;
using Supervision.Common.Db;
using Supervision.Common.Web;
using Supervision.Biz.Cookie;

using System.Collections.Generic;

using System.Data;
using System.Data.SqlClient;
using Supervision.Biz.HK_ClientService;
using Supervision.Biz.Video;

namespace WebApp
{
    public class HkInterFace:PageBase
    {
        
        /// <summary>
        /// Reads the login result kept in session. Any exception while reading or casting yields
        /// null, and a missing entry also casts to null.
        /// </summary>
        private LoginResult HK_Session_LoginResult
        {
            get
            {
                try { return (LoginResult)Session["HK_LoginResult"]; }
                catch { return null; }
            }
            set
            {
                Session["HK_LoginResult"] = value;//保存视频服务的登录信息
            }
        }
        /// <summary>
        /// Created with each HkInterFace instance and used by all of its HK_ methods.
        /// </summary>
        HkInterFace_Biz hkInterFace_Biz = new HkInterFace_Biz();
        #region 局域网点击登录按钮
        private string HK_001_Login(string organcode)
        {
            // Clearing the stored result first means each call makes a fresh login instead of
            // reusing an earlier one.
            HK_Session_LoginResult = null;
            if (HK_Session_LoginResult == null)
            {
                //通过海康登录  2016-09-26  
                LoginResult Hk_logResult = hkInterFace_Biz.HK_0001_userLogin(organcode);
                // On success the result is stored in session for the caller to read. On failure
                // the entry is cleared and an exception is thrown, which escapes from whichever
                // public HK_ method called this one.
                if (Hk_logResult.result)
                {
                    HK_Session_LoginResult = Hk_logResult;
                }
                else
                {
                    HK_Session_LoginResult = null;
                    throw new Exception("无法连接到视频服务器!请联系管理员");
                }
                // Only reached when login succeeded, so this serializes true.
                return JsonGetObject.JsonBoolValue(Hk_logResult.result);
            }
            else
            {
                return JsonGetObject.JsonBoolValue(true);
            }
        }
        #endregion
        #region 局域网初次加载窗口

        public string HK_002_HeartBeat(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            // Login has to come first, because the heartbeat reads sessionId from the result it
            // stores.
            HK_001_Login(organcode);
            CommonResult heartBeatResult =hkInterFace_Biz.HK_0002_userOnlineHeartbeat(
                                                                                HK_Session_LoginResult.sessionId,
                                                                                organcode);
            return JsonGetObject.JsonBoolValue(heartBeatResult.result);
        }
        public string HK_003_GetRooms(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            HK_001_Login(organcode);
            DataSet RoomsDataSet = new DataSet();
            RoomsDataSet.Tables.Add(new DataTable("room"));
            RoomsDataSet.Tables["room"].Columns.Add("roomname", typeof(System.String));
            RoomsDataSet.Tables["room"].Columns.Add("roomid", typeof(System.Int32));
            // Any failure while fetching regions is swallowed. The client then gets the room table
            // holding whatever rows were added before the error, possibly none.
            try
            {
                RegionInfoDTO[] RegionDTOs = hkInterFace_Biz.HK_0004_getRegionInfoByCtrlId(organcode, HK_Session_LoginResult.sessionId, HK_Session_LoginResult.controlUnitId);
                foreach (RegionInfoDTO dto in RegionDTOs) 
                {
                    DataRow newRow = RoomsDataSet.Tables["room"].NewRow();
                    newRow["roomname"]=dto.name;
                    newRow["roomid"]=dto.regionId;
                    RoomsDataSet.Tables["room"].Rows.Add(newRow);
                }
            }
            catch { }
            JsonDataSet jdoDataSet=new  JsonDataSet();
            jdoDataSet.JsonDataSetCopyDataSet(RoomsDataSet);
            return jdoDataSet.ToString();
        }
        public string HK_004_GetCameraByRoom(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            HK_001_Login(organcode);
            string roomName = RP.RequestForm["roomName"];
            DataSet CameraDataSet = new DataSet();
            CameraDataSet.Tables.Add(new DataTable("camera"));
            CameraDataSet.Tables["camera"].Columns.Add("cameraname", typeof(System.String));
            CameraDataSet.Tables["camera"].Columns.Add("cameraid", typeof(System.Int32));
            // Unlike the room list, there is no try block here, so a failed region or camera
            // lookup propagates. Cameras are fetched with the region's own controlUnitId, not the
            // one from the login result.
            RegionInfoDTO regionInfo = hkInterFace_Biz.HK_0005_getRegionInfoByRegionName(organcode, HK_Session_LoginResult.sessionId,
                                                     HK_Session_LoginResult.controlUnitId, roomName);
            List<CameraInfoWithPrivilege> camerasList = hkInterFace_Biz.HK_0006_getAllCameraInfoByRegion(organcode, HK_Session_LoginResult.sessionId,
                                                                 regionInfo.controlUnitId, regionInfo.regionId);
            foreach (CameraInfoWithPrivilege cameras in camerasList)
            {
                DataRow newRow = CameraDataSet.Tables["camera"].NewRow();
                newRow["cameraname"] = cameras.name;
                newRow["cameraid"] = cameras.cameraId;
                CameraDataSet.Tables["camera"].Rows.Add(newRow);
            }
            JsonDataSet jdoDataSet = new JsonDataSet();
            jdoDataSet.JsonDataSetCopyDataSet(CameraDataSet);
            return jdoDataSet.ToString();
        }
        public string HK_005_View_GetXmlPara(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            HK_001_Login(organcode);
            //登录信息
            string cameraId = RP.RequestForm["cameraid"];
            // cameraid must parse as an int, or int.Parse throws FormatException before the camera
            // lookup.
            CameraInfoWithPrivilege camera = hkInterFace_Biz.HK_0011_GetCameraByCameraId(
                                                                 organcode,HK_Session_LoginResult.sessionId,
                                                                 HK_Session_LoginResult.controlUnitId,
                                                                 int.Parse(cameraId));
            return hkInterFace_Biz.HK_0010_GetXmlParamentByCamera(organcode, HK_Session_LoginResult.sessionId,
                                                              HK_Session_LoginResult.controlUnitId, camera);
        }
        #endregion
        #region  回放窗口请求信息
        /// <summary>
        /// 获取回放窗口的XML串（参数：cameraid）
        /// </summary>
        /// <param name="RP"></param>
        /// <returns></returns>
        public string HK_006_Back_GetXmlPara(RequestParams RP)
        {
            string organcode = RP.RequestForm["organcode"];
            HK_001_Login(organcode);
            //登录信息
            string cameraId = RP.RequestForm["cameraid"];
            string windowid = RP.RequestForm["windowid"];
            // windowid is parsed as a long and cameraid as an int, and either one failing to parse
            // throws. Only this playback call also passes ipType from the login result.
            return hkInterFace_Biz.HK_0013_GetXmlParamentByCamera(organcode,long.Parse(windowid),HK_Session_LoginResult.sessionId,
                                                               HK_Session_LoginResult.controlUnitId,
                                                               HK_Session_LoginResult.ipType,
                                                               int.Parse(cameraId));
        }
        #endregion
    }
}
