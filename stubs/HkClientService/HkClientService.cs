// Stands in for the video platform's web service (the HK_ClientService proxy): a plain platform in
// process whose users, control unit, rooms (regions) and cameras come from an XML file; sessions
// are issued at login and kept alive by the heartbeat.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Supervision.Biz.HK_ClientService
{
    [Serializable] public class LoginResult { public bool result; public string sessionId; public int controlUnitId; public int ipType; }
    [Serializable] public class CommonResult { public bool result; }
    [Serializable] public class RegionInfoDTO { public int regionId; public string name; public int controlUnitId; }
    [Serializable] public class CameraInfoWithPrivilege { public int cameraId; public string name; public int regionId; public string ip; public int port; public int channel; }

    public class ClientService
    {
        private static readonly Dictionary<string, DateTime> Sessions = new Dictionary<string, DateTime>();
        private readonly XElement platform;

        /// <summary>platformFile: &lt;platform user password controlUnitId ipType&gt;&lt;region id name&gt;&lt;camera id name ip port channel/&gt;...</summary>
        public ClientService(string platformFile) { platform = XElement.Load(platformFile); }

        private bool Alive(string sessionId)
        {
            lock (Sessions) return sessionId != null && Sessions.TryGetValue(sessionId, out DateTime t) && t > DateTime.Now;
        }

        public LoginResult userLogin(string user, string password)
        {
            if ((string)platform.Attribute("user") != user || (string)platform.Attribute("password") != password) return new LoginResult { result = false };
            string id = Guid.NewGuid().ToString("N");
            lock (Sessions) Sessions[id] = DateTime.Now.AddMinutes(5);
            return new LoginResult { result = true, sessionId = id, controlUnitId = (int)platform.Attribute("controlUnitId"), ipType = (int)platform.Attribute("ipType") };
        }

        public CommonResult userOnlineHeartbeat(string sessionId)
        {
            if (!Alive(sessionId)) return new CommonResult { result = false };
            lock (Sessions) Sessions[sessionId] = DateTime.Now.AddMinutes(5);
            return new CommonResult { result = true };
        }

        private IEnumerable<XElement> Regions(string sessionId, int controlUnitId)
        {
            if (!Alive(sessionId)) throw new UnauthorizedAccessException("session");
            return (int)platform.Attribute("controlUnitId") == controlUnitId ? platform.Elements("region") : Enumerable.Empty<XElement>();
        }

        public RegionInfoDTO[] getRegionInfoByCtrlId(string sessionId, int controlUnitId)
        {
            return Regions(sessionId, controlUnitId).Select(r => new RegionInfoDTO { regionId = (int)r.Attribute("id"), name = (string)r.Attribute("name"), controlUnitId = controlUnitId }).ToArray();
        }

        public CameraInfoWithPrivilege[] getAllCameraInfoByRegion(string sessionId, int controlUnitId, int regionId)
        {
            return Regions(sessionId, controlUnitId).Where(r => (int)r.Attribute("id") == regionId).SelectMany(r => r.Elements("camera"))
                .Select(c => new CameraInfoWithPrivilege { cameraId = (int)c.Attribute("id"), name = (string)c.Attribute("name"), regionId = regionId, ip = (string)c.Attribute("ip"), port = (int)c.Attribute("port"), channel = (int)c.Attribute("channel") }).ToArray();
        }
    }
}
