/*
 * Draws a customer report as a paged, sortable grid with three columns: Id, Name and Total. Above
 * the grid sits a shared header that raises search-query, page-size and print events. Below it sit
 * a footer showing the report total and a print dialog. The base grid component supplies the state
 * that ties these together: Settings, Query, ItemsPerPage, GridState, TotalReport and the data
 * provider. The header, grid and dialog instances are captured into base-class fields so that
 * base-class logic such as PrintPdf can reach them after rendering.
 */
using Data.Models.Virtual;
using Data.Views;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using WebApp.Support.Components.Base;
using WebApp.Support.Components;
using WebApp.Support.Extensions;
using WebApp.Support;
using Microsoft.AspNetCore.Components;

// ReSharper disable once CheckNamespace
namespace WebApp.Components.Report;

/// <summary>
/// The view rows are CustomerReportView items and the second type argument is the virtual Report
/// model. All data loading, query handling and printing live in the GridComponent base, and this
/// class only lays out the markup.
/// </summary>
public class CustomerReport : GridComponent<CustomerReportView, Data.Models.Virtual.Report>
{
    /// <summary>
    /// The integer arguments are sequence numbers that the renderer uses to match frames between
    /// renders. They must stay constant and rise in source order, so a new attribute or component
    /// needs its own number that keeps that order.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
    // The header receives the same Settings and ItemsPerPage the grid uses, so a page-size change
    // made in the header flows back through OnItemsPerPageChanged and into the grid's PageSize on
    // the next render.
    __builder.OpenComponent<global::WebApp.Shared.GridTemplates.GridHeader>(0);
    __builder.AddAttribute(1, "Settings", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::WebApp.Support.Components.Settings.ComponentSettings>(Settings));
    __builder.AddAttribute(2, "ShouldCall", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(ShouldCall));
    // The header reports searches as a pair of strings and hands them to OnQueryChanged. Because
    // the callback is created with this as receiver, the component re-renders once the handler
    // finishes.
    __builder.AddAttribute(3, "Query", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.ValueTuple<System.String, System.String>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.ValueTuple<global::System.String, global::System.String>>(this, new global::System.Func<global::System.ValueTuple<global::System.String, global::System.String>, global::System.Threading.Tasks.Task>(this.OnQueryChanged))));
    __builder.AddAttribute(4, "ItemsPerPage", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(ItemsPerPage));
    __builder.AddAttribute(5, "ItemsPerPageChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.Int32>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Int32>(this, new global::System.Action<global::System.Int32>(this.OnItemsPerPageChanged))));
    // Clicking print awaits PrintPdf, which relies on the PrintDialog reference captured at the
    // end of this method, so that dialog must stay rendered.
    __builder.AddAttribute(6, "PrintClicked", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, async () =>
{
    await PrintPdf();
    ;
})));
    // The reference is assigned only after rendering, so GridHeader is null during the first
    // render and during any earlier lifecycle step.
    __builder.AddComponentReferenceCapture(7, (__value) => {
GridHeader = (global::WebApp.Shared.GridTemplates.GridHeader)__value;
}
);
    __builder.CloseComponent();
    __builder.AddMarkupContent(8, "\n\n");
    // Rows are fetched on demand through ViewDataProvider rather than bound as a collection, so
    // paging and sorting requests go to the base class's provider.
    __builder.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGrid<global::Data.Views.CustomerReportView>>(9);
    __builder.AddAttribute(10, "DataProvider", (global::Havit.Blazor.Components.Web.Bootstrap.GridDataProviderDelegate<global::Data.Views.CustomerReportView>)(ViewDataProvider));
    // ItemsPerPage is wrapped in a nullable here, so the grid always gets a concrete page size and
    // never falls back to its own default.
    __builder.AddAttribute(11, "PageSize", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(new global::System.Nullable<System.Int32>(ItemsPerPage)));
    // GridState and OnGridStateChanged form a two-way binding, so the base class keeps the user's
    // current page and sort between renders.
    __builder.AddAttribute(12, "CurrentUserState", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Havit.Blazor.Components.Web.Bootstrap.GridUserState>(GridState));
    __builder.AddAttribute(13, "CurrentUserStateChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Havit.Blazor.Components.Web.Bootstrap.GridUserState>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Havit.Blazor.Components.Web.Bootstrap.GridUserState>(this, new global::System.Action<global::Havit.Blazor.Components.Web.Bootstrap.GridUserState>(this.OnGridStateChanged))));
    // Row selection is turned off, so clicking a row selects nothing.
    __builder.AddAttribute(14, "SelectionEnabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
    // Each column uses one string in four places: Id, SortString, the Selector key and the
    // GridItem Property. Renaming a column means changing all four together.
    __builder.AddAttribute(15, "Columns", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
        __builder2.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::Data.Views.CustomerReportView>>(16);
        __builder2.AddAttribute(17, "Id", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>("Id"));
        __builder2.AddAttribute(18, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>((global::System.String)((global::Microsoft.Extensions.Localization.IStringLocalizer)this.Loc.Grid)["Header_Id"]));
        __builder2.AddAttribute(19, "SortString", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>("Id"));
        // The sort key is built by calling Selector on the row with the column name and Loc, which
        // yields the comparable value the grid sorts on.
        __builder2.AddAttribute(20, "SortKeySelector", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::Data.Views.CustomerReportView, global::System.IComparable>>>(i => i.Selector("Id", Loc)));
        // Id and Name take Settings.Grid.SortById and its negation, so exactly one of them is the
        // default sort. For example, SortById true makes Id the default and Name not.
        __builder2.AddAttribute(21, "IsDefaultSortColumn", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(Settings.Grid.SortById));
        // Only the Id column can be hidden, and its visibility comes from Settings.Grid.Id. Name
        // and Total are always shown.
        __builder2.AddAttribute(22, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(Settings.Grid.Id));
        // Each cell delegates to GridItem, which gets the whole row plus the property name to
        // display.
        __builder2.AddAttribute(23, "ItemTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<global::Data.Views.CustomerReportView>)((global::Data.Views.CustomerReportView i) => (__builder3) => {
            __builder3.OpenComponent<global::WebApp.Shared.GridTemplates.GridItem<global::Data.Views.CustomerReportView>>(24);
            __builder3.AddAttribute(25, "Item", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Data.Views.CustomerReportView>(i));
            __builder3.AddAttribute(26, "Property", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>("Id"));
            __builder3.CloseComponent();
            ;
        }));
        __builder2.CloseComponent();
        __builder2.AddMarkupContent(27, "\n        ");
        __builder2.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::Data.Views.CustomerReportView>>(28);
        __builder2.AddAttribute(29, "Id", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>("Name"));
        __builder2.AddAttribute(30, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>((global::System.String)((global::Microsoft.Extensions.Localization.IStringLocalizer)this.Loc.Grid)["Header_Customer"]));
        __builder2.AddAttribute(31, "SortString", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>("Name"));
        __builder2.AddAttribute(32, "SortKeySelector", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::Data.Views.CustomerReportView, global::System.IComparable>>>(i => i.Selector("Name", Loc)));
        // This is the opposite of the Id column's flag, which keeps a single default sort column.
        __builder2.AddAttribute(33, "IsDefaultSortColumn", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(!Settings.Grid.SortById));
        __builder2.AddAttribute(34, "ItemTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<global::Data.Views.CustomerReportView>)((global::Data.Views.CustomerReportView i) => (__builder3) => {
            __builder3.OpenComponent<global::WebApp.Shared.GridTemplates.GridItem<global::Data.Views.CustomerReportView>>(35);
            __builder3.AddAttribute(36, "Item", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Data.Views.CustomerReportView>(i));
            __builder3.AddAttribute(37, "Property", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>("Name"));
            __builder3.CloseComponent();
            ;
        }));
        __builder2.CloseComponent();
        __builder2.AddMarkupContent(38, "\n        ");
        // Total has no IsDefaultSortColumn, so it becomes the sort column only when the user picks
        // it.
        __builder2.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::Data.Views.CustomerReportView>>(39);
        __builder2.AddAttribute(40, "Id", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>("Total"));
        __builder2.AddAttribute(41, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>((global::System.String)((global::Microsoft.Extensions.Localization.IStringLocalizer)this.Loc.Grid)["Header_Total"]));
        __builder2.AddAttribute(42, "SortString", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>("Total"));
        __builder2.AddAttribute(43, "SortKeySelector", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::Data.Views.CustomerReportView, global::System.IComparable>>>(i => i.Selector("Total", Loc)));
        __builder2.AddAttribute(44, "ItemTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<global::Data.Views.CustomerReportView>)((global::Data.Views.CustomerReportView i) => (__builder3) => {
            __builder3.OpenComponent<global::WebApp.Shared.GridTemplates.GridItem<global::Data.Views.CustomerReportView>>(45);
            __builder3.AddAttribute(46, "Item", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Data.Views.CustomerReportView>(i));
            __builder3.AddAttribute(47, "Property", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>("Total"));
            __builder3.CloseComponent();
            ;
        }));
        __builder2.CloseComponent();
    }));
    // When the provider returns no rows, GridEmpty is shown in place of the grid body.
    __builder.AddAttribute(48, "EmptyDataTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
        __builder2.OpenComponent<global::WebApp.Shared.GridTemplates.GridEmpty>(49);
        __builder2.AddAttribute(50, "Settings", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::WebApp.Support.Components.Settings.ComponentSettings>(Settings));
        // Only the first element of the Query pair is passed on as the search text.
        __builder2.AddAttribute(51, "SearchQuery", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(Query.Item1));
        __builder2.CloseComponent();
    }));
    // The captured Grid lets base-class code ask the grid to reload after a query or page-size
    // change.
    __builder.AddComponentReferenceCapture(52, (__value) => {
Grid = (global::Havit.Blazor.Components.Web.Bootstrap.HxGrid<global::Data.Views.CustomerReportView>)__value;
}
);
    __builder.CloseComponent();
    __builder.AddMarkupContent(53, "\n\n");
    __builder.OpenComponent<global::WebApp.Shared.GridTemplates.GridFooter>(54);
    // TotalReport is a float wrapped in a nullable, so the footer always receives a value and
    // never gets null.
    __builder.AddAttribute(55, "Total", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Single>>(new global::System.Nullable<System.Single>(TotalReport)));
    __builder.CloseComponent();
    __builder.AddMarkupContent(56, "\n\n");
    // The dialog has no parameters here. It is used only through the PrintDialog reference, which
    // the print path depends on.
    __builder.OpenComponent<global::WebApp.Shared.DialogTemplates.PrintDialog>(57);
    __builder.AddComponentReferenceCapture(58, (__value) => {
PrintDialog = (global::WebApp.Shared.DialogTemplates.PrintDialog)__value;
}
);
    __builder.CloseComponent();
    }
}
