/*
 * Builds a notes listing page with a header bar, a paged and sortable grid of NoteView rows, an
 * item dialog and a print dialog. Search, page size, selection and grid state travel between the
 * child components and the inherited GridComponent<NoteView, Note> through event callbacks. The
 * grid fetches its rows through ViewDataProvider, and each row's options cell passes that row to
 * the restore, update or delete action. Settings.Grid decides which columns are shown and which
 * column is the default sort. After rendering, the header, grid and both dialogs are stored in
 * inherited fields so the base class can reach them.
 */
using Data.Models;
using Data.Views;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using WebApp.Shared.DialogTemplates;
using WebApp.Shared.GridTemplates;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;

namespace WebApp.Components.Sales
{
    /// <summary>
    /// Declares no members besides BuildRenderTree and is not partial. Every instance member it
    /// reads or calls, such as Settings, Query, ViewItem, ViewDataProvider, PrintPdf or DeleteItem,
    /// therefore comes from GridComponent&lt;NoteView, Note&gt;. To change the page's behaviour you
    /// change those inherited members; to change its layout or wiring you change this method.
    /// </summary>
    public class Sales : GridComponent<NoteView, Note>
    {
        /// <summary>
        /// Runs on every render and emits four siblings in a fixed order: header, grid, item
        /// dialog, print dialog. Each integer passed to the builder is a sequence number that
        /// Blazor uses to match frames between renders. They must stay constant and strictly
        /// increasing within the method, so when adding an element give it fresh numbers instead of
        /// renumbering or reusing existing ones. Every Open call must be matched by a Close call,
        /// and its attributes must come right after the Open call.
        /// </summary>
        protected override void BuildRenderTree (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<WebApp.Shared.GridTemplates.GridHeader>(0);
            // The same Settings instance is also passed to the grid's options cells, the empty
            // template and the item dialog. Every consumer on the page therefore sees the same
            // configuration during a given render.
            __builder.AddAttribute(1, "Settings", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<WebApp.Support.Components.Settings.ComponentSettings>(Settings));
            __builder.AddAttribute(2, "ShouldCall", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(ShouldCall));
            // The header reports its query as a (string, string) pair that goes to OnQueryChanged.
            // Because the callback is created with this component as receiver, Blazor re-renders
            // the page once the returned task completes. Query.Item1 is the value the empty-data
            // template shows as its search query.
            __builder.AddAttribute<System.ValueTuple<string, string>>(3, "Query", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.ValueTuple<string, string>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.ValueTuple<string, string>>((object) this, new System.Func<System.ValueTuple<string, string>, System.Threading.Tasks.Task>(OnQueryChanged))));
            // The same ItemsPerPage value also becomes the grid's PageSize further down. A size
            // the header reports through OnItemsPerPageChanged, for example 25, therefore reaches
            // the grid on the re-render that the callback triggers.
            __builder.AddAttribute(4, "ItemsPerPage", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(ItemsPerPage));
            // OnItemsPerPageChanged is a synchronous Action<int>, so the page re-renders as soon
            // as it returns. There is no task for the callback to await first.
            __builder.AddAttribute<int>(5, "ItemsPerPageChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<int>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>((object) this, new System.Action<int>(OnItemsPerPageChanged))));
            // The print and add buttons are wrapped in async lambdas that await the inherited
            // methods. Any exception from PrintPdf or from OpenModal(ModalType.Add) therefore
            // flows back through the header's event callback.
            __builder.AddAttribute(6, "PrintClicked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object) this, new System.Func<System.Threading.Tasks.Task>(async () =>
            {
                await PrintPdf();
            }))));
            __builder.AddAttribute(7, "AddClicked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object) this, new System.Func<System.Threading.Tasks.Task>(async () =>
            {
                await OpenModal(WebApp.Support.Enums.ModalType.Add);
            }))));
            // Blazor fills component references only after the render completes. GridHeader is
            // still null during the first BuildRenderTree pass and stays null until the first
            // after-render stage. The capture must follow the attributes and come before
            // CloseComponent.
            __builder.AddComponentReferenceCapture(8, (__value) =>
            {
                GridHeader = (WebApp.Shared.GridTemplates.GridHeader)__value;
            });
            __builder.CloseComponent();
            __builder.AddMarkupContent(9, "\n\n");
            __builder.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGrid<Data.Views.NoteView>>(10);
            // The grid does not receive a row list. It calls ViewDataProvider with its own request
            // whenever it needs a page of data and shows whatever that delegate returns.
            __builder.AddAttribute(11, "DataProvider", (System.MulticastDelegate) new Havit.Blazor.Components.Web.Bootstrap.GridDataProviderDelegate<Data.Views.NoteView>(ViewDataProvider));
            // Two-way selection: ViewItem goes down as the highlighted row, and clicks go to the
            // inherited SelectedDataItemChanged. The same ViewItem is also handed to GridDialog
            // below, so one field drives both the selection and the dialog's item.
            __builder.AddAttribute(12, "SelectedDataItem", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Data.Views.NoteView>(ViewItem));
            __builder.AddAttribute<Data.Views.NoteView>(13, "SelectedDataItemChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Data.Views.NoteView>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Data.Views.NoteView>((object)this, SelectedDataItemChanged)));
            // HxGrid's PageSize parameter is an int?, so ItemsPerPage is wrapped in a nullable
            // that always holds a value. With ItemsPerPage set to 10, the grid is told to page by
            // 10.
            __builder.AddAttribute(14, "PageSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<int>>(new System.Nullable<int>(ItemsPerPage)));
            // Two-way binding of the grid's user state, such as its current page and sorting, with
            // the inherited GridState. Changes are reported synchronously to OnGridStateChanged,
            // and the value passed down on the next render comes from GridState.
            __builder.AddAttribute(15, "CurrentUserState", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Havit.Blazor.Components.Web.Bootstrap.GridUserState>(GridState));
            __builder.AddAttribute<Havit.Blazor.Components.Web.Bootstrap.GridUserState>(16, "CurrentUserStateChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Havit.Blazor.Components.Web.Bootstrap.GridUserState>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Havit.Blazor.Components.Web.Bootstrap.GridUserState>((object) this, new System.Action<Havit.Blazor.Components.Web.Bootstrap.GridUserState>(OnGridStateChanged))));
            // Defines nine columns in this order: Id, NoteNumber, Date, Customer, Process, Total,
            // Balance, status and Options. Every data column except status repeats the same
            // pattern. One property name is used as the column Id, the SortString, the Selector
            // argument and the GridItem Property. Its header text is the Loc.Grid entry "Header_"
            // plus that name. To rename a column, change all of these together.
            __builder.AddAttribute(17, "Columns", (Microsoft.AspNetCore.Components.RenderFragment)(__builder2 => {
                __builder2.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<Data.Views.NoteView>>(18);
                __builder2.AddAttribute(19, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Id"));
                __builder2.AddAttribute(20, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Grid)["Header_Id"]));
                // The sort key passes the row, cast to IViewModel, to Extensions.Selector together
                // with the property name and Loc. Whatever Selector returns is used as the
                // IComparable sort key.
                __builder2.AddAttribute(21, "SortKeySelector", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<Data.Views.NoteView, System.IComparable>>>(((System.Linq.Expressions.Expression<System.Func<Data.Views.NoteView, System.IComparable>>) (i => Extensions.Selector((Data.Views.Base.IViewModel) i, "Id", Loc)))));
                __builder2.AddAttribute(22, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Id"));
                // SortById chooses the default sort column. Id gets SortById and NoteNumber gets
                // its negation, so exactly one of the two is the default. For example, SortById =
                // true makes Id the default sort, and false makes NoteNumber the default.
                __builder2.AddAttribute(23, "IsDefaultSortColumn", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(Settings.Grid.SortById));
                // Only the Id, status and Options columns have a Visible value taken from
                // settings. The other six columns pass no Visible attribute at all.
                __builder2.AddAttribute(24, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(Settings.Grid.Id));
                // Each cell is a GridItem that receives the whole row and the property name to
                // display. How the value is formatted is left to GridItem.
                __builder2.AddAttribute(25, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Data.Views.NoteView>)((Data.Views.NoteView i) => (__builder3 => {
                    __builder3.OpenComponent<WebApp.Shared.GridTemplates.GridItem<Data.Views.NoteView>>(26);
                    __builder3.AddAttribute(27, "Item", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Data.Views.NoteView>(i));
                    __builder3.AddAttribute(28, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Id"));
                    __builder3.CloseComponent();
                })));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(29, "\n        ");
                __builder2.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<Data.Views.NoteView>>(30);
                __builder2.AddAttribute(31, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("NoteNumber"));
                __builder2.AddAttribute(32, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Grid)["Header_NoteNumber"]));
                __builder2.AddAttribute(33, "SortKeySelector", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<Data.Views.NoteView, System.IComparable>>>(((System.Linq.Expressions.Expression<System.Func<Data.Views.NoteView, System.IComparable>>) (i => Extensions.Selector((Data.Views.Base.IViewModel) i, "NoteNumber", Loc)))));
                __builder2.AddAttribute(34, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("NoteNumber"));
                // The negation pairs this column with the Id column, so that exactly one of the
                // two is the default sort.
                __builder2.AddAttribute(35, "IsDefaultSortColumn", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(!Settings.Grid.SortById));
                __builder2.AddAttribute(36, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Data.Views.NoteView>)((Data.Views.NoteView i) => (__builder3 => {
                    __builder3.OpenComponent<WebApp.Shared.GridTemplates.GridItem<Data.Views.NoteView>>(37);
                    __builder3.AddAttribute(38, "Item", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Data.Views.NoteView>(i));
                    __builder3.AddAttribute(39, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("NoteNumber"));
                    __builder3.CloseComponent();
                })));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(40, "\n        ");
                __builder2.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<Data.Views.NoteView>>(41);
                __builder2.AddAttribute(42, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Date"));
                __builder2.AddAttribute(43, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Grid)["Header_Date"]));
                __builder2.AddAttribute(44, "SortKeySelector", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<Data.Views.NoteView, System.IComparable>>>(((System.Linq.Expressions.Expression<System.Func<Data.Views.NoteView, System.IComparable>>) (i => Extensions.Selector((Data.Views.Base.IViewModel) i, "Date", Loc)))));
                __builder2.AddAttribute(45, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Date"));
                __builder2.AddAttribute(46, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Data.Views.NoteView>)((Data.Views.NoteView i) => (__builder3 => {
                    __builder3.OpenComponent<WebApp.Shared.GridTemplates.GridItem<Data.Views.NoteView>>(47);
                    __builder3.AddAttribute(48, "Item", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Data.Views.NoteView>(i));
                    __builder3.AddAttribute(49, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Date"));
                    __builder3.CloseComponent();
                })));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(50, "\n        ");
                __builder2.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<Data.Views.NoteView>>(51);
                __builder2.AddAttribute(52, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Customer"));
                __builder2.AddAttribute(53, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Grid)["Header_Customer"]));
                __builder2.AddAttribute(54, "SortKeySelector", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<Data.Views.NoteView, System.IComparable>>>(((System.Linq.Expressions.Expression<System.Func<Data.Views.NoteView, System.IComparable>>) (i => Extensions.Selector((Data.Views.Base.IViewModel) i, "Customer", Loc)))));
                __builder2.AddAttribute(55, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Customer"));
                __builder2.AddAttribute(56, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Data.Views.NoteView>)((Data.Views.NoteView i) => (__builder3 => {
                    __builder3.OpenComponent<WebApp.Shared.GridTemplates.GridItem<Data.Views.NoteView>>(57);
                    __builder3.AddAttribute(58, "Item", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Data.Views.NoteView>(i));
                    __builder3.AddAttribute(59, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Customer"));
                    __builder3.CloseComponent();
                })));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(60, "\n        ");
                __builder2.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<Data.Views.NoteView>>(61);
                __builder2.AddAttribute(62, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Process"));
                __builder2.AddAttribute(63, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Grid)["Header_Process"]));
                __builder2.AddAttribute(64, "SortKeySelector", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<Data.Views.NoteView, System.IComparable>>>(((System.Linq.Expressions.Expression<System.Func<Data.Views.NoteView, System.IComparable>>) (i => Extensions.Selector((Data.Views.Base.IViewModel) i, "Process", Loc)))));
                __builder2.AddAttribute(65, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Process"));
                __builder2.AddAttribute(66, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Data.Views.NoteView>)((Data.Views.NoteView i) => (__builder3 => {
                    __builder3.OpenComponent<WebApp.Shared.GridTemplates.GridItem<Data.Views.NoteView>>(67);
                    __builder3.AddAttribute(68, "Item", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Data.Views.NoteView>(i));
                    __builder3.AddAttribute(69, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Process"));
                    __builder3.CloseComponent();
                })));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(70, "\n        ");
                __builder2.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<Data.Views.NoteView>>(71);
                __builder2.AddAttribute(72, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Total"));
                __builder2.AddAttribute(73, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Grid)["Header_Total"]));
                // Here SortString comes before SortKeySelector, unlike in the other columns.
                // Component parameters are matched by name, so this order does not change what the
                // column receives.
                __builder2.AddAttribute(74, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Total"));
                __builder2.AddAttribute(75, "SortKeySelector", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<Data.Views.NoteView, System.IComparable>>>(((System.Linq.Expressions.Expression<System.Func<Data.Views.NoteView, System.IComparable>>) (i => Extensions.Selector((Data.Views.Base.IViewModel) i, "Total", Loc)))));
                __builder2.AddAttribute(76, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Data.Views.NoteView>)((Data.Views.NoteView i) => (__builder3 => {
                    __builder3.OpenComponent<WebApp.Shared.GridTemplates.GridItem<Data.Views.NoteView>>(77);
                    __builder3.AddAttribute(78, "Item", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Data.Views.NoteView>(i));
                    __builder3.AddAttribute(79, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Total"));
                    __builder3.CloseComponent();
                })));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(80, "\n        ");
                __builder2.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<Data.Views.NoteView>>(81);
                __builder2.AddAttribute(82, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Balance"));
                __builder2.AddAttribute(83, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Grid)["Header_Balance"]));
                __builder2.AddAttribute(84, "SortKeySelector", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<Data.Views.NoteView, System.IComparable>>>(((System.Linq.Expressions.Expression<System.Func<Data.Views.NoteView, System.IComparable>>) (i => Extensions.Selector((Data.Views.Base.IViewModel) i, "Balance", Loc)))));
                __builder2.AddAttribute(85, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Balance"));
                __builder2.AddAttribute(86, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Data.Views.NoteView>)((Data.Views.NoteView i) => (__builder3 => {
                    __builder3.OpenComponent<WebApp.Shared.GridTemplates.GridItem<Data.Views.NoteView>>(87);
                    __builder3.AddAttribute(88, "Item", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Data.Views.NoteView>(i));
                    __builder3.AddAttribute(89, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Balance"));
                    __builder3.CloseComponent();
                })));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(90, "\n        ");
                __builder2.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<Data.Views.NoteView>>(91);
                __builder2.AddAttribute(92, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("IsActive"));
                __builder2.AddAttribute(93, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Grid)["Header_Status"]));
                __builder2.AddAttribute(94, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("IsActive"));
                // Unlike the other columns, the status column sorts directly on the boxed IsActive
                // bool instead of going through Selector. Since false compares below true, an
                // ascending sort lists inactive notes before active ones.
                __builder2.AddAttribute(95, "SortKeySelector", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<Data.Views.NoteView, System.IComparable>>>(((System.Linq.Expressions.Expression<System.Func<Data.Views.NoteView, System.IComparable>>) (i => (System.IComparable) i.IsActive))));
                // Settings.Grid.Status can hide the status column.
                __builder2.AddAttribute(96, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(Settings.Grid.Status));
                // The status cell receives only the row's IsActive flag, not the row itself.
                __builder2.AddAttribute(97, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Data.Views.NoteView>)((Data.Views.NoteView context) => (__builder3 => {
                    __builder3.OpenComponent<WebApp.Shared.GridTemplates.GridStatus>(98);
                    __builder3.AddAttribute(99, "IsActive", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(context.IsActive));
                    __builder3.CloseComponent();
                })));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(100, "\n        ");
                __builder2.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<Data.Views.NoteView>>(101);
                // The Options column has no SortString or SortKeySelector, so the grid has no key
                // to sort it by. Settings.Grid.Options.Visible can hide it.
                __builder2.AddAttribute(102, "Id", "Options");
                __builder2.AddAttribute(103, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Loc.Grid)["Header_Options"]));
                __builder2.AddAttribute(104, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(Settings.Grid.Options.Visible));
                __builder2.AddAttribute(105, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Data.Views.NoteView>)((Data.Views.NoteView context) => (__builder3 => {
                    // Each button callback closes over context, the row of this cell, not over
                    // ViewItem. Clicking delete in a given row passes that row's NoteView to
                    // DeleteItem, whatever row is currently selected. The same holds for the
                    // restore and update buttons. The buttons also receive Settings and
                    // ShouldCall, the same values given to the header.
                    __builder3.OpenComponent<WebApp.Shared.GridTemplates.GridOptions<Data.Views.NoteView>>(106);
                    __builder3.AddAttribute(107, "Item", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Data.Views.NoteView>(context));
                    __builder3.AddAttribute(108, "Settings", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<WebApp.Support.Components.Settings.ComponentSettings>(Settings));
                    __builder3.AddAttribute(109, "ShouldCall", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(ShouldCall));
                    __builder3.AddAttribute(110, "RestoreButtonClicked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object) this, new System.Func<System.Threading.Tasks.Task>(async () =>
                    {
                        await RestoreItem(context);
                    }))));
                    __builder3.AddAttribute(111, "UpdateButtonClicked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object) this, new System.Func<System.Threading.Tasks.Task>(async () =>
                    {
                        await UpdateItem(context);
                    }))));
                    __builder3.AddAttribute(112, "DeleteButtonClicked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object) this, new System.Func<System.Threading.Tasks.Task>(async () =>
                    {
                        await DeleteItem(context);
                    }))));
                    __builder3.CloseComponent();
                })));
                __builder2.CloseComponent();
            }));
            // Rendered by the grid in place of rows when there is no data to show. It passes
            // Settings and the first element of the inherited Query pair as the search text.
            __builder.AddAttribute(113, "EmptyDataTemplate", (Microsoft.AspNetCore.Components.RenderFragment)(__builder2 => {
                __builder2.OpenComponent<WebApp.Shared.GridTemplates.GridEmpty>(114);
                __builder2.AddAttribute(115, "Settings", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<WebApp.Support.Components.Settings.ComponentSettings>(Settings));
                __builder2.AddAttribute(116, "SearchQuery", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Query.Item1));
                __builder2.CloseComponent();
            }));
            // Grid is stored the same way as GridHeader, so it is null until the first render
            // finishes. Base-class code must not use it before then.
            __builder.AddComponentReferenceCapture(117, (__value) =>
            {
                Grid = (Havit.Blazor.Components.Web.Bootstrap.HxGrid<Data.Views.NoteView>)__value;
            });
            __builder.CloseComponent();
            __builder.AddMarkupContent(118, "\n\n");
            // The item dialog receives ViewItem, the inherited GridDialogType and Settings.
            // Because these are parameters, a change to any of them reaches the dialog only when
            // this page re-renders.
            __builder.OpenComponent<WebApp.Shared.DialogTemplates.GridDialog<Data.Views.NoteView>>(119);
            __builder.AddAttribute(120, "Item", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Data.Views.NoteView>(ViewItem));
            __builder.AddAttribute(121, "Type", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<WebApp.Support.Enums.GridDialogType>(GridDialogType));
            __builder.AddAttribute(122, "Settings", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<WebApp.Support.Components.Settings.ComponentSettings>(Settings));
            // GridDialog is stored after rendering, so the base class can reach the dialog
            // instance once the first render has finished.
            __builder.AddComponentReferenceCapture(123, (__value) =>
            {
                GridDialog = (WebApp.Shared.DialogTemplates.GridDialog<Data.Views.NoteView>)__value;
            });
            __builder.CloseComponent();
            __builder.AddMarkupContent(124, "\n\n");
            // The print dialog takes no parameters from this page. The only link this method
            // creates to it is the PrintDialog field filled by the reference capture below, which
            // is likewise null until after the first render.
            __builder.OpenComponent<WebApp.Shared.DialogTemplates.PrintDialog>(125);
            __builder.AddComponentReferenceCapture(126, (__value) =>
            {
                PrintDialog = (WebApp.Shared.DialogTemplates.PrintDialog)__value;
            });
            __builder.CloseComponent();
        }
    }
}
