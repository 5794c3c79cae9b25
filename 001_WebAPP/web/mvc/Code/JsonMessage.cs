namespace WebApp
{
    /// <summary>Answer of every write: a message, whether it worked, and an id where one is returned.</summary>
    public class JsonMessage
    {
        public string Message { get; set; }
        public bool Status { get; set; }
        public string Id { get; set; }
    }
}

namespace WebApp.Database { }
namespace WebApp.Models.Common { }
namespace WebApp.BAL.Setttings { }
namespace WebApp.Controllers.Finance { }
namespace DataGridModel { }

namespace WebApp.DAL
{
    /// <summary>The data helper under the name the BAL's "using WebApp.DAL" files reach it by.</summary>
    public class SqlHelper : global::DAL.SqlHelper { }
}
