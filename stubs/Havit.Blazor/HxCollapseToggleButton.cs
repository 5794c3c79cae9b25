// Stands in for the Havit collapse toggle button: an HxButton wired to Bootstrap's collapse script.
using Microsoft.AspNetCore.Components;

namespace Havit.Blazor.Components.Web.Bootstrap
{
    public class HxCollapseToggleButton : HxButton
    {
        /// <summary>The selector of the HxCollapse, e.g. "#id".</summary>
        [Parameter] public string? CollapseTarget { get; set; }

        protected override void OnParametersSet()
        {
            AdditionalAttributes = new Dictionary<string, object>(AdditionalAttributes ?? new())
            {
                ["data-bs-toggle"] = "collapse",
                ["data-bs-target"] = CollapseTarget ?? ""
            };
        }
    }
}
