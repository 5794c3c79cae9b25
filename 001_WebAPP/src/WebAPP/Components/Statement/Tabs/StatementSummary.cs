using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Components.Statement.Tabs;

/// <summary>
/// A statment summary component for statistical data.<br/>
/// Base: <see cref="BaseComponent{TModel, TKey}"/>
/// </summary>
public class StatementSummary : BaseComponent<Data.Models.Statement, Data.Models.Statement>
{
    /// <summary>
    /// On Initialized Async method event callback.
    /// </summary>
    protected override async Task OnInitializedAsync() => await Task.Delay(1);

    /// <summary>
    /// Builds the summary layout.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // A single row whose card takes full width on small screens and half width from the xl
        // breakpoint.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col-12 col-xl-6");
        builder.OpenComponent<HxCard>(4);
        // The card body holds only the graph element; all statistics content comes from it.
        builder.AddAttribute(5, "BodyTemplate", (RenderFragment)(body =>
        {
            body.OpenComponent<StatementGraph>(0);
            body.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }
}
