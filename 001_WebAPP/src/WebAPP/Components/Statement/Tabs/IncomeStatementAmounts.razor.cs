/*
 * Renders the income statement amounts tab as a header bar followed by a paged, sortable grid of
 * StatementAmount rows. The header receives the component kind, settings, page size and flags. Its
 * add, print, list and page-size events are routed back to inherited handlers: OpenModal,
 * PrintPdf, OnListChanged and OnItemsPerPageChanged. The grid pulls rows through the inherited
 * DataProvider, keeps the selected row in Item and its sort and paging state in GridState, and
 * shows columns for the date, six payment amounts and the total. OnInitialized sets Component
 * before the first render, so both the header and the empty-data template receive this tab's kind.
 */
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Models;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Components.Statement.Tabs;

public class IncomeStatementAmounts : GridComponent<StatementAmount>
{
    /// <summary>
    /// Builds the UI directly on a render tree. The first integer in each call is a sequence number
    /// the renderer uses to match frames between renders, so each must stay unique and constant
    /// within this method, and new elements need fresh numbers rather than renumbering the existing
    /// ones.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<WebApp.Shared.GridTemplates.GridHeader>(0);
        __builder.AddAttribute(1, "Component", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<WebApp.Support.Enums.Component>(Component));
        __builder.AddAttribute(2, "Settings", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<WebApp.Support.Components.Settings.ComponentSettings>(Settings));
        // The callback is created with this component as receiver, so after OnListChanged runs the
        // component re-renders and the grid below is rebuilt with the new state.
        __builder.AddAttribute(3, "ListChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, OnListChanged)));
        __builder.AddAttribute(4, "ItemsPerPage", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(ItemsPerPage));
        // ItemsPerPage is also handed to the grid as PageSize further down, so the header's
        // page-size choice reaches the grid only through OnItemsPerPageChanged updating
        // ItemsPerPage and the re-render that follows.
        __builder.AddAttribute(5, "ItemsPerPageChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Int32>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int32>(this, OnItemsPerPageChanged)));
        __builder.AddAttribute(6, "IsSalesControl", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(IsSalesControl));
        __builder.AddAttribute(7, "ShouldCall", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(ShouldCall));
        // Add opens the modal in ModalType.Add mode; the lambda awaits OpenModal, so the callback
        // completes, and the component re-renders, only after OpenModal finishes.
        __builder.AddAttribute(8, "AddClicked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, async () =>
{
    await OpenModal(ModalType.Add);
})));
        __builder.AddAttribute(9, "PrintClicked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, async () =>
{
    await PrintPdf();
})));
        // Stores the header instance in GridHeader once it has rendered; the field is null until
        // the first render completes, so any code that calls into it must run after that point.
        __builder.AddComponentReferenceCapture(10, __value => { GridHeader = (WebApp.Shared.GridTemplates.GridHeader)__value; });
        __builder.CloseComponent();
        __builder.AddMarkupContent(11, "\n\n");
        __builder.OpenComponent<HxGrid<StatementAmount>>(12);
        // Rows are not passed in as a list; the grid asks DataProvider for each page, passing its
        // current sort and paging request.
        __builder.AddAttribute(13, "DataProvider", (Havit.Blazor.Components.Web.Bootstrap.GridDataProviderDelegate<WebApp.Models.StatementAmount>)(DataProvider));
        __builder.AddAttribute(14, "SelectedDataItem", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<WebApp.Models.StatementAmount>(Item));
        // Two-way binding of the selection: a click in the grid is reported to
        // SelectedDataItemChanged, and the value in Item flows back in as the highlighted row.
        __builder.AddAttribute(15, "SelectedDataItemChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<WebApp.Models.StatementAmount>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<WebApp.Models.StatementAmount>(this, SelectedDataItemChanged)));
        // PageSize is a nullable int, so the plain int ItemsPerPage converts implicitly and the
        // grid always gets a concrete page size here.
        __builder.AddAttribute(16, "PageSize", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(ItemsPerPage));
        // GridState carries the grid's sort and page position, and every change to it is reported
        // to OnGridStateChanged, which is the one place that can keep or act on it.
        __builder.AddAttribute(17, "CurrentUserState", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Havit.Blazor.Components.Web.Bootstrap.GridUserState>(GridState));
        __builder.AddAttribute(18, "CurrentUserStateChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Havit.Blazor.Components.Web.Bootstrap.GridUserState>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Havit.Blazor.Components.Web.Bootstrap.GridUserState>(this, OnGridStateChanged)));
        __builder.AddAttribute(19, "Columns", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenComponent<HxGridColumn<StatementAmount>>(20);
            __builder2.AddAttribute(21, "Id", "Date");
            __builder2.AddAttribute(22, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Grid["Header_Date"]));
            // The "d" format gives the current culture's short date pattern, so only day, month
            // and year are shown and any time part is dropped.
            __builder2.AddAttribute(23, "ItemTextSelector", (System.Func<WebApp.Models.StatementAmount, System.String>)((i) => $"{i.Date:d}"));
            __builder2.AddAttribute(24, "SortKeySelector", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<WebApp.Models.StatementAmount, System.IComparable>>>(((System.Linq.Expressions.Expression<System.Func<WebApp.Models.StatementAmount, System.IComparable>>)((i) => i.Date))));
            // Exactly one of Date and Cash is the default sort column: with
            // Settings.GridColumns.SortById true the grid starts sorted by Date, with false by
            // Cash. Settings is dereferenced here, so it must already be set, as the base
            // Initialize does.
            __builder2.AddAttribute(25, "IsDefaultSortColumn", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(Settings.GridColumns.SortById));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(26, "\n        ");
            __builder2.OpenComponent<HxGridColumn<StatementAmount>>(27);
            __builder2.AddAttribute(28, "Id", "Cash");
            __builder2.AddAttribute(29, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Grid["Header_Cash"]));
            // The amount is shown through the ToCurrency extension with the localizer, but the
            // sort key is the raw value. Ordering is therefore numeric rather than by the
            // formatted text: 200 sorts before 1,000, although the text "1,000" would come first.
            __builder2.AddAttribute(30, "ItemTextSelector", (System.Func<WebApp.Models.StatementAmount, System.String>)((i) => i.Cash.ToCurrency(Loc)));
            __builder2.AddAttribute(31, "SortKeySelector", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<WebApp.Models.StatementAmount, System.IComparable>>>(((System.Linq.Expressions.Expression<System.Func<WebApp.Models.StatementAmount, System.IComparable>>)((i) => i.Cash))));
            __builder2.AddAttribute(32, "IsDefaultSortColumn", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(!Settings.GridColumns.SortById));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(33, "\n        ");
            __builder2.OpenComponent<HxGridColumn<StatementAmount>>(34);
            __builder2.AddAttribute(35, "Id", "Card");
            __builder2.AddAttribute(36, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Grid["Header_Card"]));
            // Card, WireTransfer, Oxxo, Platform, BankCheck and Total follow the same
            // display-and-sort pattern as Cash, but none of them is a default sort column.
            __builder2.AddAttribute(37, "ItemTextSelector", (System.Func<WebApp.Models.StatementAmount, System.String>)((i) => i.Card.ToCurrency(Loc)));
            __builder2.AddAttribute(38, "SortKeySelector", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<WebApp.Models.StatementAmount, System.IComparable>>>(((System.Linq.Expressions.Expression<System.Func<WebApp.Models.StatementAmount, System.IComparable>>)((i) => i.Card))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(39, "\n        ");
            __builder2.OpenComponent<HxGridColumn<StatementAmount>>(40);
            __builder2.AddAttribute(41, "Id", "WireTransfer");
            __builder2.AddAttribute(42, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Grid["Header_WireTransfer"]));
            __builder2.AddAttribute(43, "ItemTextSelector", (System.Func<WebApp.Models.StatementAmount, System.String>)((i) => i.WireTransfer.ToCurrency(Loc)));
            __builder2.AddAttribute(44, "SortKeySelector", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<WebApp.Models.StatementAmount, System.IComparable>>>(((System.Linq.Expressions.Expression<System.Func<WebApp.Models.StatementAmount, System.IComparable>>)((i) => i.WireTransfer))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(45, "\n        ");
            __builder2.OpenComponent<HxGridColumn<StatementAmount>>(46);
            __builder2.AddAttribute(47, "Id", "Oxxo");
            __builder2.AddAttribute(48, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Grid["Header_Oxxo"]));
            __builder2.AddAttribute(49, "ItemTextSelector", (System.Func<WebApp.Models.StatementAmount, System.String>)((i) => i.Oxxo.ToCurrency(Loc)));
            __builder2.AddAttribute(50, "SortKeySelector", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<WebApp.Models.StatementAmount, System.IComparable>>>(((System.Linq.Expressions.Expression<System.Func<WebApp.Models.StatementAmount, System.IComparable>>)((i) => i.Oxxo))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(51, "\n        ");
            __builder2.OpenComponent<HxGridColumn<StatementAmount>>(52);
            __builder2.AddAttribute(53, "Id", "Platform");
            __builder2.AddAttribute(54, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Grid["Header_Platform"]));
            __builder2.AddAttribute(55, "ItemTextSelector", (System.Func<WebApp.Models.StatementAmount, System.String>)((i) => i.Platform.ToCurrency(Loc)));
            __builder2.AddAttribute(56, "SortKeySelector", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<WebApp.Models.StatementAmount, System.IComparable>>>(((System.Linq.Expressions.Expression<System.Func<WebApp.Models.StatementAmount, System.IComparable>>)((i) => i.Platform))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(57, "\n        ");
            __builder2.OpenComponent<HxGridColumn<StatementAmount>>(58);
            __builder2.AddAttribute(59, "Id", "BankCheck");
            __builder2.AddAttribute(60, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Grid["Header_BankCheck"]));
            __builder2.AddAttribute(61, "ItemTextSelector", (System.Func<WebApp.Models.StatementAmount, System.String>)((i) => i.BankCheck.ToCurrency(Loc)));
            __builder2.AddAttribute(62, "SortKeySelector", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<WebApp.Models.StatementAmount, System.IComparable>>>(((System.Linq.Expressions.Expression<System.Func<WebApp.Models.StatementAmount, System.IComparable>>)((i) => i.BankCheck))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(63, "\n        ");
            __builder2.OpenComponent<HxGridColumn<StatementAmount>>(64);
            // Total is read from the row as it arrives; this grid does not add up the payment
            // columns itself.
            __builder2.AddAttribute(65, "Id", "Total");
            __builder2.AddAttribute(66, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Grid["Header_Total"]));
            __builder2.AddAttribute(67, "ItemTextSelector", (System.Func<WebApp.Models.StatementAmount, System.String>)((i) => i.Total.ToCurrency(Loc)));
            __builder2.AddAttribute(68, "SortKeySelector", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<WebApp.Models.StatementAmount, System.IComparable>>>(((System.Linq.Expressions.Expression<System.Func<WebApp.Models.StatementAmount, System.IComparable>>)((i) => i.Total))));
            __builder2.CloseComponent();
        }));
        __builder.AddAttribute(69, "EmptyDataTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            // Shown when the data provider returns no rows; it receives the component kind and the
            // current SearchQuery.
            __builder2.OpenComponent<WebApp.Shared.GridTemplates.GridEmpty>(70);
            __builder2.AddAttribute(71, "Component", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<WebApp.Support.Enums.Component>(Component));
            __builder2.AddAttribute(72, "SearchQuery", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(SearchQuery));
            __builder2.CloseComponent();
        }));
        // Captures the grid into Grid after it renders, with the same rule as GridHeader: it is
        // null before the first render completes.
        __builder.AddComponentReferenceCapture(73, __value => { Grid = (Havit.Blazor.Components.Web.Bootstrap.HxGrid<WebApp.Models.StatementAmount>)__value; });
        __builder.CloseComponent();
    }

    /// <summary>
    /// Runs once before the first render, so Component already holds IncomeStatementAmounts when
    /// BuildRenderTree passes it to the header and the empty template.
    /// </summary>
    protected override void OnInitialized()
    {
        Component = Component.IncomeStatementAmounts;
    }
}
