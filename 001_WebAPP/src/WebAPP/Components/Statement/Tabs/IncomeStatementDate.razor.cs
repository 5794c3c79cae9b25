/*
 * Renders a statement-by-date screen made of a header bar, a paged and sortable HxGrid of
 * StatementDateView rows with nine columns, an HxModal holding an edit form for one Statement, and
 * a print dialog. The render method only wires these parts together. Loading rows, saving, opening
 * the modal and printing are done by members such as ViewDataProvider, Save, OpenModal and
 * PrintPdf. The header and the grid share state through ItemsPerPage, Query and GridState, and
 * report changes back through callbacks. The modal form edits ModelItem in place and calls Save on
 * a valid submit, while component references are captured into fields once rendering has happened.
 */
using Data.Models;
using Data.Views;
using Data.Views.Base;
using WebApp.Support.Components.Base;
using WebApp.Support.Extensions;

namespace WebApp.Components.Statement.Tabs;

/// <summary>
/// Row type is StatementDateView and edited model type is Data.Models.Statement. The model is
/// written fully qualified because, inside this namespace, a bare Statement would bind to the
/// enclosing WebApp.Components.Statement namespace rather than to the imported model type.
/// </summary>
public class IncomeStatementDate : GridComponent<StatementDateView, global::Data.Models.Statement>
{
    /// <summary>
    /// Builds the whole UI each time the component renders, emitting four top-level siblings in
    /// this order: header, grid, modal, print dialog. The integer passed with each frame is its
    /// sequence number. Blazor's diff matches frames across renders by these numbers, so they must
    /// stay constant and increase in source order. A new frame needs its own unused number;
    /// shifting the existing ones breaks that matching.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The header sits above the grid and shares its state. It receives Settings, the page size
        // and ShouldCall, and raises query, page-size, add and print events back to this
        // component.
        __builder.OpenComponent<WebApp.Shared.GridTemplates.GridHeader>(0);
        // TypeCheck only enforces the parameter's type at build time and returns its argument
        // unchanged, so Settings is handed over as is.
        __builder.AddAttribute(1, "Settings", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::WebApp.Support.Components.Settings.ComponentSettings>(Settings));
        // The header raises a (string, string) tuple. OnQueryChanged returns a Task, so the
        // callback completes only after it finishes. Passing this as the receiver dispatches the
        // event through this component, which then re-renders if it handles events the way
        // ComponentBase does.
        __builder.AddAttribute<global::System.ValueTuple<string, string>>(2, "Query", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<global::System.ValueTuple<string, string>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.ValueTuple<string, string>>((object)this, new global::System.Func<global::System.ValueTuple<string, string>, global::System.Threading.Tasks.Task>(OnQueryChanged))));
        // ItemsPerPage is given to both the header and the grid's PageSize. A page size chosen in
        // the header therefore reaches the grid on the next render, for example 10 in both places.
        __builder.AddAttribute(3, "ItemsPerPage", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(ItemsPerPage));
        // OnItemsPerPageChanged is a synchronous Action<int>, so the header's callback finishes as
        // soon as it returns, with nothing awaited.
        __builder.AddAttribute<int>(4, "ItemsPerPageChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<int>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>((object)this, new global::System.Action<int>(OnItemsPerPageChanged))));
        // The same ShouldCall flag also feeds the modal's close button and its footer, so changing
        // it affects all three together.
        __builder.AddAttribute(5, "ShouldCall", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(ShouldCall));
        // ModalType.Add is the mode handed to OpenModal. The modal title further down is computed
        // from ModalType on every render, not fixed when the modal opens.
        __builder.AddAttribute(6, "AddClicked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, new global::System.Func<global::System.Threading.Tasks.Task>(async () => {
                await OpenModal(WebApp.Support.Enums.ModalType.Add);
                return;
            } ))));
        // PrintPdf is awaited inside the lambda, so the header's print callback completes only
        // when printing has finished or thrown.
        __builder.AddAttribute(7, "PrintClicked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, new global::System.Func<global::System.Threading.Tasks.Task>(async () => {
                await PrintPdf();
                return;
            } ))));
        // Stores the rendered header in GridHeader. Blazor assigns component references only after
        // the render that creates them, so GridHeader is null during initialization and until the
        // first render completes.
        __builder.AddComponentReferenceCapture(8, new global::System.Action<object>((object __value) => {
                GridHeader = (global::WebApp.Shared.GridTemplates.GridHeader)__value;
                return;
            } ));
        __builder.CloseComponent();
        // Whitespace between top-level siblings only produces text frames and has no effect on
        // behavior.
        __builder.AddMarkupContent(9, "\n\n");
        // The grid is typed on StatementDateView. It holds no fixed item list and requests each
        // page from a data provider instead.
        __builder.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGrid<global::Data.Views.StatementDateView>>(10);
        // HxGrid calls this delegate with a request describing the rows and sorting it needs, then
        // displays the result. It calls it again whenever paging, sorting or a refresh needs fresh
        // data.
        __builder.AddAttribute(11, "DataProvider", (object)new global::Havit.Blazor.Components.Web.Bootstrap.GridDataProviderDelegate<global::Data.Views.StatementDateView>(ViewDataProvider));
        // SelectedDataItem shows ViewItem as the highlighted row. The value only changes when the
        // callback below updates it.
        __builder.AddAttribute(12, "SelectedDataItem", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Data.Views.StatementDateView>(ViewItem));
        // Clicking a row raises SelectedDataItemChanged with that row. The handler returns a Task,
        // so selection handling may be asynchronous before the component re-renders.
        __builder.AddAttribute<global::Data.Views.StatementDateView>(13, "SelectedDataItemChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<global::Data.Views.StatementDateView>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Data.Views.StatementDateView>((object)this, new global::System.Func<global::Data.Views.StatementDateView, global::System.Threading.Tasks.Task>(SelectedDataItemChanged))));
        // The grid's PageSize is nullable; wrapping ItemsPerPage always passes a concrete value.
        // For example, an ItemsPerPage of 25 gives pages of 25 rows.
        __builder.AddAttribute(14, "PageSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>(new global::System.Nullable<int>(ItemsPerPage)));
        // CurrentUserState carries the grid's user-driven state, such as the current page and the
        // chosen sorting, and GridState is its source on each render.
        __builder.AddAttribute(15, "CurrentUserState", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Havit.Blazor.Components.Web.Bootstrap.GridUserState>(GridState));
        // When the user pages or sorts, the grid raises the new state and OnGridStateChanged
        // receives it. Feeding GridState back in on the next render keeps the grid and this
        // component in agreement.
        __builder.AddAttribute<global::Havit.Blazor.Components.Web.Bootstrap.GridUserState>(16, "CurrentUserStateChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<global::Havit.Blazor.Components.Web.Bootstrap.GridUserState>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Havit.Blazor.Components.Web.Bootstrap.GridUserState>((object)this, new global::System.Action<global::Havit.Blazor.Components.Web.Bootstrap.GridUserState>(OnGridStateChanged))));
        // Columns is one fragment holding nine HxGridColumn definitions: Date, Cash, Card,
        // WireTransfer, Oxxo, Platform, BankCheck, PositiveBalance and Total. Each block uses the
        // same property name for Id, SortString, the SortKeySelector argument and GridItem's
        // Property, plus a Header_ key with that name. Adding or renaming a column means keeping
        // all of these strings in step.
        __builder.AddAttribute(17, "Columns", (object)new global::Microsoft.AspNetCore.Components.RenderFragment((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
            __builder2.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::Data.Views.StatementDateView>>(18);
            // Id identifies the column within the grid, separately from the text shown in its
            // header.
            __builder2.AddAttribute(19, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Date"));
            // Loc.Grid is cast to IStringLocalizer and indexed by key. The returned
            // LocalizedString converts to string, so the header text follows the current culture
            // on every render.
            __builder2.AddAttribute(20, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Grid)["Header_Date"]));
            // SortString is the sort name the grid places in the sorting it passes to the data
            // provider when this column is sorted.
            __builder2.AddAttribute(21, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Date"));
            // SortKeySelector is an expression tree that gives Selector the row, the property name
            // and Loc, and yields an IComparable key. Because it is an Expression rather than a
            // plain delegate, the grid or the data provider can inspect or compile it.
            __builder2.AddAttribute(22, "SortKeySelector", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::Data.Views.StatementDateView, global::System.IComparable>>>(i => global::WebApp.Support.Extensions.Extensions.Selector(i, "Date", Loc)));
            // Exactly one of Date and Cash is the default sort column. Date gets
            // Settings.Grid.SortById, Cash gets its negation, and no other column sets the flag.
            // For example, SortById false means the grid starts sorted by Cash.
            __builder2.AddAttribute(23, "IsDefaultSortColumn", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(Settings.Grid.SortById));
            // ItemTemplate is invoked once per displayed row, with that row as i. The cell hands
            // the row and the property name to GridItem, which decides how the value is shown.
            // Sequence numbers inside the template belong to each row's own fragment, so every row
            // reuses the same numbers.
            __builder2.AddAttribute(24, "ItemTemplate", (object)(Microsoft.AspNetCore.Components.RenderFragment<global::Data.Views.StatementDateView>)((global::Data.Views.StatementDateView i) => (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
                    __builder3.OpenComponent<global::WebApp.Shared.GridTemplates.GridItem<global::Data.Views.StatementDateView>>(25);
                    __builder3.AddAttribute(26, "Item", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Data.Views.StatementDateView>(i));
                    __builder3.AddAttribute(27, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Date"));
                    __builder3.CloseComponent();
                    return;
                } )));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(28, "\n        ");
            __builder2.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::Data.Views.StatementDateView>>(29);
            __builder2.AddAttribute(30, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Cash"));
            __builder2.AddAttribute(31, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Grid)["Header_Cash"]));
            __builder2.AddAttribute(32, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Cash"));
            __builder2.AddAttribute(33, "SortKeySelector", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::Data.Views.StatementDateView, global::System.IComparable>>>(i => global::WebApp.Support.Extensions.Extensions.Selector(i, "Cash", Loc)));
            // Negating the same setting used by the Date column keeps Date and Cash mutually
            // exclusive as the initial sort.
            __builder2.AddAttribute(34, "IsDefaultSortColumn", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(!Settings.Grid.SortById));
            __builder2.AddAttribute(35, "ItemTemplate", (object)(Microsoft.AspNetCore.Components.RenderFragment<global::Data.Views.StatementDateView>)((global::Data.Views.StatementDateView i) => (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
                    __builder3.OpenComponent<global::WebApp.Shared.GridTemplates.GridItem<global::Data.Views.StatementDateView>>(36);
                    __builder3.AddAttribute(37, "Item", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Data.Views.StatementDateView>(i));
                    __builder3.AddAttribute(38, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Cash"));
                    __builder3.CloseComponent();
                    return;
                } )));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(39, "\n        ");
            // Card, and the columns after it, set no IsDefaultSortColumn, so they are sorted only
            // when the user chooses them.
            __builder2.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::Data.Views.StatementDateView>>(40);
            __builder2.AddAttribute(41, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Card"));
            __builder2.AddAttribute(42, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Grid)["Header_Card"]));
            __builder2.AddAttribute(43, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Card"));
            __builder2.AddAttribute(44, "SortKeySelector", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::Data.Views.StatementDateView, global::System.IComparable>>>(i => global::WebApp.Support.Extensions.Extensions.Selector(i, "Card", Loc)));
            __builder2.AddAttribute(45, "ItemTemplate", (object)(Microsoft.AspNetCore.Components.RenderFragment<global::Data.Views.StatementDateView>)((global::Data.Views.StatementDateView i) => (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
                    __builder3.OpenComponent<global::WebApp.Shared.GridTemplates.GridItem<global::Data.Views.StatementDateView>>(46);
                    __builder3.AddAttribute(47, "Item", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Data.Views.StatementDateView>(i));
                    __builder3.AddAttribute(48, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Card"));
                    __builder3.CloseComponent();
                    return;
                } )));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(49, "\n        ");
            __builder2.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::Data.Views.StatementDateView>>(50);
            __builder2.AddAttribute(51, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("WireTransfer"));
            __builder2.AddAttribute(52, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Grid)["Header_WireTransfer"]));
            __builder2.AddAttribute(53, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("WireTransfer"));
            __builder2.AddAttribute(54, "SortKeySelector", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::Data.Views.StatementDateView, global::System.IComparable>>>(i => global::WebApp.Support.Extensions.Extensions.Selector(i, "WireTransfer", Loc)));
            __builder2.AddAttribute(55, "ItemTemplate", (object)(Microsoft.AspNetCore.Components.RenderFragment<global::Data.Views.StatementDateView>)((global::Data.Views.StatementDateView i) => (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
                    __builder3.OpenComponent<global::WebApp.Shared.GridTemplates.GridItem<global::Data.Views.StatementDateView>>(56);
                    __builder3.AddAttribute(57, "Item", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Data.Views.StatementDateView>(i));
                    __builder3.AddAttribute(58, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("WireTransfer"));
                    __builder3.CloseComponent();
                    return;
                } )));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(59, "\n        ");
            // Total follows the same pattern as the other columns, and its property name also
            // appears as the Total field bound in the modal form.
            __builder2.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::Data.Views.StatementDateView>>(60);
            __builder2.AddAttribute(61, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Oxxo"));
            __builder2.AddAttribute(62, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Grid)["Header_Oxxo"]));
            __builder2.AddAttribute(63, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Oxxo"));
            __builder2.AddAttribute(64, "SortKeySelector", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::Data.Views.StatementDateView, global::System.IComparable>>>(i => global::WebApp.Support.Extensions.Extensions.Selector(i, "Oxxo", Loc)));
            __builder2.AddAttribute(65, "ItemTemplate", (object)(Microsoft.AspNetCore.Components.RenderFragment<global::Data.Views.StatementDateView>)((global::Data.Views.StatementDateView i) => (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
                    __builder3.OpenComponent<global::WebApp.Shared.GridTemplates.GridItem<global::Data.Views.StatementDateView>>(66);
                    __builder3.AddAttribute(67, "Item", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Data.Views.StatementDateView>(i));
                    __builder3.AddAttribute(68, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Oxxo"));
                    __builder3.CloseComponent();
                    return;
                } )));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(69, "\n        ");
            __builder2.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::Data.Views.StatementDateView>>(70);
            __builder2.AddAttribute(71, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Platform"));
            __builder2.AddAttribute(72, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Grid)["Header_Platform"]));
            __builder2.AddAttribute(73, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Platform"));
            __builder2.AddAttribute(74, "SortKeySelector", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::Data.Views.StatementDateView, global::System.IComparable>>>(i => global::WebApp.Support.Extensions.Extensions.Selector(i, "Platform", Loc)));
            __builder2.AddAttribute(75, "ItemTemplate", (object)(Microsoft.AspNetCore.Components.RenderFragment<global::Data.Views.StatementDateView>)((global::Data.Views.StatementDateView i) => (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
                    __builder3.OpenComponent<global::WebApp.Shared.GridTemplates.GridItem<global::Data.Views.StatementDateView>>(76);
                    __builder3.AddAttribute(77, "Item", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Data.Views.StatementDateView>(i));
                    __builder3.AddAttribute(78, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Platform"));
                    __builder3.CloseComponent();
                    return;
                } )));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(79, "\n        ");
            __builder2.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::Data.Views.StatementDateView>>(80);
            __builder2.AddAttribute(81, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("BankCheck"));
            __builder2.AddAttribute(82, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Grid)["Header_BankCheck"]));
            __builder2.AddAttribute(83, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("BankCheck"));
            __builder2.AddAttribute(84, "SortKeySelector", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::Data.Views.StatementDateView, global::System.IComparable>>>(i => global::WebApp.Support.Extensions.Extensions.Selector(i, "BankCheck", Loc)));
            __builder2.AddAttribute(85, "ItemTemplate", (object)(Microsoft.AspNetCore.Components.RenderFragment<global::Data.Views.StatementDateView>)((global::Data.Views.StatementDateView i) => (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
                    __builder3.OpenComponent<global::WebApp.Shared.GridTemplates.GridItem<global::Data.Views.StatementDateView>>(86);
                    __builder3.AddAttribute(87, "Item", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Data.Views.StatementDateView>(i));
                    __builder3.AddAttribute(88, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("BankCheck"));
                    __builder3.CloseComponent();
                    return;
                } )));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(89, "\n        ");
            __builder2.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::Data.Views.StatementDateView>>(90);
            __builder2.AddAttribute(91, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("PositiveBalance"));
            __builder2.AddAttribute(92, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Grid)["Header_PositiveBalance"]));
            // Here SortKeySelector precedes SortString. The column reads parameters by name, so
            // their order does not matter, as long as the sequence numbers keep increasing.
            __builder2.AddAttribute(93, "SortKeySelector", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::Data.Views.StatementDateView, global::System.IComparable>>>(i => global::WebApp.Support.Extensions.Extensions.Selector(i, "PositiveBalance", Loc)));
            __builder2.AddAttribute(94, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("PositiveBalance"));
            __builder2.AddAttribute(95, "ItemTemplate", (object)(Microsoft.AspNetCore.Components.RenderFragment<global::Data.Views.StatementDateView>)((global::Data.Views.StatementDateView i) => (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
                    __builder3.OpenComponent<global::WebApp.Shared.GridTemplates.GridItem<global::Data.Views.StatementDateView>>(96);
                    __builder3.AddAttribute(97, "Item", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Data.Views.StatementDateView>(i));
                    __builder3.AddAttribute(98, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("PositiveBalance"));
                    __builder3.CloseComponent();
                    return;
                } )));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(99, "\n        ");
            __builder2.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::Data.Views.StatementDateView>>(100);
            __builder2.AddAttribute(101, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Total"));
            __builder2.AddAttribute(102, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Grid)["Header_Total"]));
            __builder2.AddAttribute(103, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Total"));
            __builder2.AddAttribute(104, "SortKeySelector", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::Data.Views.StatementDateView, global::System.IComparable>>>(i => global::WebApp.Support.Extensions.Extensions.Selector(i, "Total", Loc)));
            __builder2.AddAttribute(105, "ItemTemplate", (object)(Microsoft.AspNetCore.Components.RenderFragment<global::Data.Views.StatementDateView>)((global::Data.Views.StatementDateView i) => (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
                    __builder3.OpenComponent<global::WebApp.Shared.GridTemplates.GridItem<global::Data.Views.StatementDateView>>(106);
                    __builder3.AddAttribute(107, "Item", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Data.Views.StatementDateView>(i));
                    __builder3.AddAttribute(108, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Total"));
                    __builder3.CloseComponent();
                    return;
                } )));
            __builder2.CloseComponent();
        }));
        // Rendered in place of rows when the data provider returns none. GridEmpty receives
        // Settings and Query.Item1, the first string of the Query tuple, as SearchQuery.
        __builder.AddAttribute(109, "EmptyDataTemplate", (object)new global::Microsoft.AspNetCore.Components.RenderFragment((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
                __builder2.OpenComponent<global::WebApp.Shared.GridTemplates.GridEmpty>(110);
                __builder2.AddAttribute(111, "Settings", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::WebApp.Support.Components.Settings.ComponentSettings>(Settings));
                __builder2.AddAttribute(112, "SearchQuery", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Query.Item1));
                __builder2.CloseComponent();
                return;
            } ));
        // Grid is assigned after rendering, like GridHeader. Any code that refreshes or otherwise
        // drives the grid through this field needs the first render to have completed.
        __builder.AddComponentReferenceCapture(113, new global::System.Action<object>((object __value) => {
                Grid = (global::Havit.Blazor.Components.Web.Bootstrap.HxGrid<global::Data.Views.StatementDateView>)__value;
                return;
            } ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(114, "\n\n");
        // A single HxModal serves every mode. Its title, dialog class, body and footer are rebuilt
        // from current member values on each render, so changing ModalType or ModelItem before it
        // is shown changes what appears.
        __builder.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxModal>(115);
        // The title is derived from Settings.Component, the current ModalType and Loc, so an Add
        // and another mode produce different titles for the same component.
        __builder.AddAttribute(116, "Title", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(global::WebApp.Support.Extensions.Extensions.ModalTitle(Settings.Component, ModalType, Loc)));
        // ModalCss is passed through as the dialog's CSS class and re-read on each render.
        __builder.AddAttribute(117, "DialogCssClass", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ModalCss));
        // ShowCloseButton is a nullable bool, and wrapping ShouldCall always sends an explicit
        // value. For example, ShouldCall false hides the close button in the modal header.
        __builder.AddAttribute(118, "ShowCloseButton", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<bool>>(new global::System.Nullable<bool>(ShouldCall)));
        // The body is an EditForm over ModelItem, so the fields below edit that object directly
        // and nothing is copied until Save runs.
        __builder.AddAttribute(119, "BodyTemplate", (object)new global::Microsoft.AspNetCore.Components.RenderFragment((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
                __builder2.OpenComponent<global::Microsoft.AspNetCore.Components.Forms.EditForm>(120);
                // EditForm builds its EditContext from this object. Assigning a different instance
                // to ModelItem gives the form a new EditContext, which drops earlier validation
                // messages and modified-field tracking.
                __builder2.AddAttribute(121, "Model", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>((object)ModelItem));
                // OnValidSubmit fires only after validation of the EditContext succeeds, so Save
                // is not reached for a model that fails its checks. The EditContext argument is
                // not passed on.
                __builder2.AddAttribute<global::Microsoft.AspNetCore.Components.Forms.EditContext>(122, "OnValidSubmit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Forms.EditContext>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Forms.EditContext>((object)this, new global::System.Func<global::System.Threading.Tasks.Task>(async () => {
                    await Save();
                    return;
                } ))));
                // EditFormAttributes is cast to IReadOnlyDictionary<string, object> and spread
                // onto the rendered form element as extra attributes.
                __builder2.AddAttribute(123, "AdditionalAttributes", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.IReadOnlyDictionary<string, object>>((global::System.Collections.Generic.IReadOnlyDictionary<string, object>)EditFormAttributes));
                // context is the form's EditContext. The fields use it indirectly: each
                // ValueExpression lets the input locate its field in this context for validation
                // state and messages.
                __builder2.AddAttribute(124, "ChildContent", (object)new global::Microsoft.AspNetCore.Components.RenderFragment<global::Microsoft.AspNetCore.Components.Forms.EditContext>((global::Microsoft.AspNetCore.Components.Forms.EditContext context) => (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
                    // DataAnnotationsValidator attaches data-annotation validation to the
                    // EditContext. Without it, no validator runs and OnValidSubmit would accept
                    // every submission.
                    __builder3.OpenComponent<global::Microsoft.AspNetCore.Components.Forms.DataAnnotationsValidator>(125);
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(126, "\n            ");
                    // Bootstrap layout: the first row splits 3/9 between Id and concept, the
                    // second 6/6 between quantity and date, and the third gives annotations the
                    // full width.
                    __builder3.OpenElement(127, "div");
                    __builder3.AddAttribute(128, "class", "row");
                    __builder3.OpenElement(129, "div");
                    __builder3.AddAttribute(130, "class", "col-3");
                    // Id is bound as an int through a type-inference helper. The helper takes the
                    // label, further settings, the current value, a write-back callback and the
                    // field expression as positional pairs with their sequence numbers. The lambda
                    // stores each new value directly into ModelItem.Id.
                    global::__Blazor.WebApp.Components.Statement.Tabs.IncomeStatementDate.TypeInference.CreateHxInputNumber_0<int>(__builder3, 131, 132, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Form)["Label_Id"], 133, new global::System.Nullable<bool>(false), 134, ModelItem.Id, 135, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<int>((object)this, new global::System.Action<int>((int __value) => {
                            ModelItem.Id = __value;
                            return;
                        } ), ModelItem.Id)), 136, (global::System.Linq.Expressions.Expression<global::System.Func<int>>)(() => ModelItem.Id));
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(137, "\n                ");
                    __builder3.OpenElement(138, "div");
                    __builder3.AddAttribute(139, "class", "col-9");
                    // The concept picker holds an int? value chosen from KeyValuePair<int, string>
                    // options.
                    __builder3.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxSelect<global::System.Nullable<int>, global::System.Collections.Generic.KeyValuePair<int, string>>>(140);
                    __builder3.AddAttribute(141, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Form)["Label_Concept"]));
                    // ToCollection<StatementConcept>(Loc) produces the options as key and text
                    // pairs for StatementConcept, with the text obtained through Loc.
                    __builder3.AddAttribute(142, "Data", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<int, string>>>(global::WebApp.Support.Extensions.Extensions.ToCollection<global::WebApp.Support.Enums.StatementConcept>(Loc)));
                    // TextSelector shows each pair's text in the dropdown.
                    __builder3.AddAttribute(143, "TextSelector", (object)(global::System.Func<global::System.Collections.Generic.KeyValuePair<int, string>, string>)((global::System.Collections.Generic.KeyValuePair<int, string> i) => {
                        return i.Value;
                    } ));
                    // ValueSelector stores the pair's key. For example, picking the option whose
                    // key is 2 sets ModelItem.Concept to 2.
                    __builder3.AddAttribute(144, "ValueSelector", (object)(global::System.Func<global::System.Collections.Generic.KeyValuePair<int, string>, global::System.Nullable<int>>)((global::System.Collections.Generic.KeyValuePair<int, string> i) => {
                        return new global::System.Nullable<int>(i.Key);
                    } ));
                    // Nullable true adds an empty choice labeled with the Select_NullItem text.
                    // Choosing it writes null to ModelItem.Concept.
                    __builder3.AddAttribute(145, "Nullable", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<bool>>(new global::System.Nullable<bool>(true)));
                    // AutoSort false keeps the options in the order ToCollection returns them
                    // instead of re-sorting them by their text.
                    __builder3.AddAttribute(146, "AutoSort", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder3.AddAttribute(147, "NullText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Form)["Select_NullItem"]));
                    // NullDataText is the text the select shows while its Data is null.
                    __builder3.AddAttribute(148, "NullDataText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Form)["Select_NullData"]));
                    __builder3.AddAttribute(149, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>(ModelItem.Concept));
                    // The write-back lambda assigns the new value to ModelItem.Concept. Together
                    // with Value and ValueExpression, this forms a two-way binding whose field is
                    // known to the EditContext.
                    __builder3.AddAttribute<global::System.Nullable<int>>(150, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<global::System.Nullable<int>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<int>>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<global::System.Nullable<int>>((object)this, new global::System.Action<global::System.Nullable<int>>((global::System.Nullable<int> __value) => {
                                ModelItem.Concept = __value;
                                return;
                            } ), ModelItem.Concept))));
                    __builder3.AddAttribute(151, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<int>>>>((global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<int>>>)(() => ModelItem.Concept)));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(152, "\n            ");
                    __builder3.OpenElement(153, "div");
                    __builder3.AddAttribute(154, "class", "row");
                    __builder3.OpenElement(155, "div");
                    __builder3.AddAttribute(156, "class", "col-6");
                    // Labeled with the Label_Quantity text but bound to ModelItem.Total as a
                    // float?. An emptied input therefore stores null rather than zero.
                    __builder3.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxInputNumber<global::System.Nullable<float>>>(157);
                    __builder3.AddAttribute(158, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Form)["Label_Quantity"]));
                    // The $ is fixed prefix text in the input group. It is only displayed and is
                    // not part of the stored number.
                    __builder3.AddAttribute(159, "InputGroupStartText", "$");
                    __builder3.AddAttribute(160, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<float>>(ModelItem.Total));
                    __builder3.AddAttribute<global::System.Nullable<float>>(161, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<global::System.Nullable<float>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<float>>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<global::System.Nullable<float>>((object)this, new global::System.Action<global::System.Nullable<float>>((global::System.Nullable<float> __value) => {
                                ModelItem.Total = __value;
                                return;
                            } ), ModelItem.Total))));
                    // ValueExpression points at ModelItem.Total, so validation messages for Total
                    // appear on this input.
                    __builder3.AddAttribute(162, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<float>>>>((global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<float>>>)(() => ModelItem.Total)));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(163, "\n\n                ");
                    __builder3.OpenElement(164, "div");
                    __builder3.AddAttribute(165, "class", "col-6");
                    // Date is bound as a DateTime? through another type-inference helper, with the
                    // same value, callback and expression pattern as Id. Clearing the picker
                    // writes null to ModelItem.Date.
                    global::__Blazor.WebApp.Components.Statement.Tabs.IncomeStatementDate.TypeInference.CreateHxInputDate_1<global::System.Nullable<global::System.DateTime>>(__builder3, 166, 167, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Form)["Label_Date"], 168, "false", 169, new global::System.Nullable<bool>(false), 170, ModelItem.Date, 171, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Nullable<global::System.DateTime>>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<global::System.Nullable<global::System.DateTime>>((object)this, new global::System.Action<global::System.Nullable<global::System.DateTime>>((global::System.Nullable<global::System.DateTime> __value) => {
                                ModelItem.Date = __value;
                                return;
                            } ), ModelItem.Date)), 172, (global::System.Linq.Expressions.Expression<global::System.Func<global::System.Nullable<global::System.DateTime>>>)(() => ModelItem.Date));
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(173, "\n            ");
                    __builder3.OpenElement(174, "div");
                    __builder3.AddAttribute(175, "class", "row");
                    __builder3.OpenElement(176, "div");
                    __builder3.AddAttribute(177, "class", "col-12");
                    // Free-text annotations bound to ModelItem.Annotations as a string, using the
                    // same three-part binding.
                    __builder3.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxInputTextArea>(178);
                    __builder3.AddAttribute(179, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Form)["Label_Annotations"]));
                    __builder3.AddAttribute(180, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ModelItem.Annotations));
                    __builder3.AddAttribute<string>(181, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, new global::System.Action<string>((string __value) => {
                                ModelItem.Annotations = __value;
                                return;
                            } ), ModelItem.Annotations))));
                    __builder3.AddAttribute(182, "ValueExpression", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<string>>>((global::System.Linq.Expressions.Expression<global::System.Func<string>>)(() => ModelItem.Annotations)));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                    return;
                } )));
                __builder2.CloseComponent();
                return;
            } ));
        // The footer is a sibling of the body template, not nested in the EditForm. It receives
        // Settings, ShouldCall and HasHelp set to true.
        __builder.AddAttribute(183, "FooterTemplate", (object)new global::Microsoft.AspNetCore.Components.RenderFragment((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
                __builder2.OpenComponent<global::WebApp.Shared.ModalTemplates.ModalFooter>(184);
                __builder2.AddAttribute(185, "Settings", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::WebApp.Support.Components.Settings.ComponentSettings>(Settings));
                __builder2.AddAttribute(186, "ShouldCall", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(ShouldCall));
                __builder2.AddAttribute(187, "HasHelp", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                __builder2.CloseComponent();
                return;
            } ));
        // Modal is assigned after rendering, so code that shows or hides the dialog through this
        // field can only do so once the first render has completed.
        __builder.AddComponentReferenceCapture(188, new global::System.Action<object>((object __value) => {
                Modal = (global::Havit.Blazor.Components.Web.Bootstrap.HxModal)__value;
                return;
            } ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(189, "\n\n");
        // PrintDialog receives no parameters here. The captured PrintDialog field is this
        // component's only handle on it, and it is null until after the first render.
        __builder.OpenComponent<global::WebApp.Shared.DialogTemplates.PrintDialog>(190);
        __builder.AddComponentReferenceCapture(191, new global::System.Action<object>((object __value) => {
                PrintDialog = (global::WebApp.Shared.DialogTemplates.PrintDialog)__value;
                return;
            } ));
        __builder.CloseComponent();
    }
}
