// Stands in for the Havit submit button: a submit button of its EditForm (or of the form named by FormId).
using Microsoft.AspNetCore.Components;

namespace Havit.Blazor.Components.Web.Bootstrap
{
    public class HxSubmit : HxButton
    {
        [Parameter] public string? FormId { get; set; }
        /// <summary>Shows a spinner while the form is being submitted.</summary>
        [Parameter] public bool? Spinner { get; set; }

        protected override string ButtonType => "submit";
        protected override string? FormIdValue => FormId;
    }
}
