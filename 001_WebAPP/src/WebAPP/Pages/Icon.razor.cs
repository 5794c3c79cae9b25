/*
 * Blazor component code-behind taking an icon name parameter, with fixed color and size settings.
 */
using Microsoft.AspNetCore.Components;
using WebApp.Shared;

namespace WebApp.Pages
{
    public partial class Icon : ComponentBase
    {
        [Parameter] public string IconName { get; set; } = "";
        /// <summary>
        /// Values mix a string color and an integer size, so they are typed as object.
        /// </summary>
        private readonly Dictionary<string, object> _params = new()
        {
            {"Color", "#702AF7" },
            {"Size", 48 },
        };
    }
}
