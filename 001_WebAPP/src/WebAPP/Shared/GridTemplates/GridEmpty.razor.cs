/*
 * Renders a grid's empty-state block: an inbox icon above a paragraph of localized grid text. If
 * the search query has more than one character, the message includes that query. Otherwise it
 * names what the grid lists: the sale concept's extended localized name in lower case, or else the
 * component's plural or singular name.
 */
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Drawing;
using System.Net;
using WebApp.Localization;
using WebApp.Localization.Di;
using WebApp.Support.Components.Settings;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Shared.GridTemplates
{
    public class GridEmpty : ComponentBase
    {
        [Inject]
        private ILocalizer Localizer { get; set; } = default!;

        [Parameter, EditorRequired]
        public ComponentSettings Settings { get; set; } = default!;

        [Parameter, EditorRequired]
        public string SearchQuery { get; set; } = string.Empty;

        [Parameter]
        public SaleConcept? SaleConcept { get; set; }

        /// <summary>
        /// The result is cast to MarkupString, so it renders unescaped. This is why the query is
        /// HTML-encoded first. A one-character query such as "a" still gets the data message. A
        /// null Settings gives an empty name.
        /// </summary>
        private MarkupString Content() => (MarkupString)(SearchQuery.Length > 1 ? Localizer.Grid["Empty_Search", WebUtility.HtmlEncode(SearchQuery)].Value : Localizer.Grid["Empty_Data", new object[] { !SaleConcept.HasValue ? Settings?.Component.PluralOrSingularFromCulture(Localizer) ?? string.Empty : Localizer.Enum[$"{SaleConcept.Value.GetName(localization: true)}-Extended"].Value.ToLower() }].Value);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers 0–8 are fixed literals so Blazor can match elements between
            // renders.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "text-center text-secondary my-5");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "fs-3");
            builder.OpenComponent<HxIcon>(4);
            builder.AddAttribute(5, nameof(HxIcon.Icon), (IconBase)BootstrapIcon.Inbox);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(6, "\n    ");
            builder.OpenElement(7, "p");
            builder.AddContent(8, Content());
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
