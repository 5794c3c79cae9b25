/*
 * WCF service whose single operation, DoAction, returns an empty string whatever data it is given.
 */
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace WebApp
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceContract(Namespace = "")]
    public class ProxyService
    {
        [OperationContract]
        public string DoAction(string data)
        {
            return "";
        }

    }
}
