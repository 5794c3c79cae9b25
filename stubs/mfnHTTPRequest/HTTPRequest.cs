// Stand-in for the COM request processor mfnHTTPRequest.HTTPRequest (its interop class, created with new) that
// httpRequest.cs hands each request's XML body to. It answers a request <XxxRQ ...> with <XxxRS ...> for the given
// vendor and property, carrying the request's attributes and one <Success/>; an empty or malformed body gets 400.
using System.Xml;

namespace mfnHTTPRequest
{
    public class HTTPRequest
    {
        public object processRequest(object requestXML, object vendorID, object propertyID, ref object contentType, out object statusMessage, out object statusCode)
        {
            var request = new XmlDocument();
            try { request.LoadXml((string)requestXML); }
            catch (XmlException e)
            {
                statusCode = 400;
                statusMessage = ((string)requestXML).Trim() == "" ? "Empty request" : "Malformed request: " + e.Message;
                return null;
            }
            string name = request.DocumentElement.LocalName;
            var answer = new XmlDocument();
            var root = answer.CreateElement(name.EndsWith("RQ") ? name.Substring(0, name.Length - 2) + "RS" : name + "Response");
            foreach (XmlAttribute a in request.DocumentElement.Attributes) root.SetAttribute(a.Name, a.Value);
            root.SetAttribute("VendorID", (string)vendorID ?? "");
            root.SetAttribute("propertyID", (string)propertyID ?? "");
            root.AppendChild(answer.CreateElement("Success"));
            answer.AppendChild(root);
            statusCode = 200;
            statusMessage = "OK";
            return answer.OuterXml;
        }
    }
}
