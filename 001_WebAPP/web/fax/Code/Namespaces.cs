// Namespaces the pages name in using directives and use nothing from.
namespace YtUser.Utils { }
namespace YtUserUtility { }
namespace Suggestadd { }
namespace IXDAVO.FaxServer { }
namespace FileTran.FaxWeb { }
namespace IntelModel { }
namespace Tool { }
namespace Renravex.YtAgent.Model { }
namespace Renravex.YtAgent.SQLServerDAL { }
