/*
 * Renders a customer directory screen made of five parts: a header toolbar, a paged and sortable
 * grid of CustomerView rows, a modal form that edits ModelItem, a dialog for a single row, and a
 * print dialog. The class declares none of the state it reads (Settings, ItemsPerPage, Query,
 * GridState, ModelItem, ModalType, ViewItem, ShouldCall, Loc) and none of the handlers it wires,
 * so all of them are inherited from GridComponent<CustomerView, Customer>. User actions leave
 * through EventCallbacks into those handlers, which change the shared state. The next render then
 * feeds the new values back into every part. Component references are captured into inherited
 * fields so the handlers can drive the grid, modal and dialogs directly.
 */
#pragma warning disable 1591

namespace WebApp.Components.Directory
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using Data.Models;
    using Data.Views;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Rendering;
    using Shared.DialogTemplates;
    using Shared.GridTemplates;
    using Shared.ModalTemplates;
    using Support.Components.Base;
    using Support.Components.Settings;
    using Support.Enums;
    using Support.Extensions;
    using Havit.Blazor.Components.Web.Bootstrap;

    /// <summary>
    /// The first type argument, CustomerView, is the row type used by the grid, its columns, the
    /// sort selectors and the row dialog. The form edits ModelItem instead. The form binds
    /// ModelItem's Id, Name, Type, Rfc, Email and Phone, plus a nested Address that carries its own
    /// PostalCode object.
    /// </summary>
    public class Customers : GridComponent<CustomerView, Customer>
    {
        /// <summary>
        /// Emits five top-level siblings in a fixed order: GridHeader, HxGrid, HxModal, GridDialog,
        /// PrintDialog. This runs on every render, so each lambda and callback below is rebuilt
        /// every time and reads the state as it is at that moment; nothing is cached between
        /// renders. The integer passed to each builder call is a sequence number the renderer uses
        /// to match frames across renders. These numbers must stay unique and in source order.
        /// Renumbering an existing element makes the diff treat it as new and re-create it, which
        /// loses its internal state.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<global::WebApp.Shared.GridTemplates.GridHeader>(0);
            // TypeCheck only pins the parameter type at compile time and passes the value through
            // unchanged, so Settings reaches the header as the same instance the rest of this tree
            // uses.
            __builder.AddAttribute(1, "Settings", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::WebApp.Support.Components.Settings.ComponentSettings>(Settings));
            // The header is given the inherited DisplayMode property. Grid selection further down
            // reads Settings.DisplayMode instead, and the two values are read independently.
            __builder.AddAttribute(2, "DisplayMode", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::WebApp.Support.Enums.ComponentDisplayMode>(DisplayMode));
            __builder.AddAttribute(3, "ShouldCall", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(ShouldCall));
            // Search input arrives as a (string, string) tuple and is handed to OnQueryChanged.
            // Because the callback is created with this component as receiver, the framework
            // re-renders this component after the handler finishes. That re-render is how the
            // empty-data template below sees the updated Query.
            __builder.AddAttribute(4, "Query", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.ValueTuple<System.String,System.String>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.ValueTuple<System.String,System.String>>(this, OnQueryChanged)));
            // ItemsPerPage feeds both the header here and the grid's PageSize, where it widens
            // implicitly to int?. OnItemsPerPageChanged has to store the new value back into
            // ItemsPerPage so both receive the same number on the next render. Example: picking 25
            // in the header calls the handler with 25, and the following render passes 25 to the
            // header and PageSize = 25 to the grid.
            __builder.AddAttribute(5, "ItemsPerPage", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(ItemsPerPage));
            __builder.AddAttribute(6, "ItemsPerPageChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.Int32>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int32>(this, OnItemsPerPageChanged)));
            // Add calls OpenModal with ModalType.Add. The modal title further down is computed
            // from ModalType, so this one HxModal serves every mode, and only the type set here
            // distinguishes an add from other uses.
            __builder.AddAttribute(7, "AddClicked", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, async ()=>
            {
                await OpenModal(ModalType.Add);
            }
            )));
            // Print awaits the inherited PrintPdf. The PrintDialog captured at the end of this
            // method is the only print-related component in this tree, and it takes no parameters.
            __builder.AddAttribute(8, "PrintClicked", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, async ()=>
            {
                await PrintPdf();
            }
            )));
            // Stores the header instance in the inherited GridHeader field. The field is only set
            // once this render has created the component, so code that reads it must run after the
            // first render, not during initialization.
            __builder.AddComponentReferenceCapture(9, (__value) => {
                GridHeader = (global::WebApp.Shared.GridTemplates.GridHeader)__value;
            }
            );
            __builder.CloseComponent();
            // Plain whitespace text between sibling components. It affects inline spacing only,
            // never behavior or sequence matching of the siblings.
            __builder.AddMarkupContent(10, "\n\n");
            // The grid is typed to CustomerView and receives no Items collection. Rows therefore
            // come only through the data provider set on the next attribute.
            __builder.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGrid<global::Data.Views.CustomerView>>(11);
            // The cast fixes the delegate type so ViewDataProvider binds as HxGrid's data
            // provider. The grid calls it whenever it needs rows, for example after a page-size,
            // page or sort change, passing its current paging and sorting in the request.
            __builder.AddAttribute(12, "DataProvider", (global::Havit.Blazor.Components.Web.Bootstrap.GridDataProviderDelegate<global::Data.Views.CustomerView>)(ViewDataProvider));
            // ItemSelected receives the CustomerView the user picked. The grid only raises this
            // when selection is enabled, as set a few attributes below.
            __builder.AddAttribute(13, "SelectedDataItemChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Data.Views.CustomerView>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Data.Views.CustomerView>(this, ItemSelected)));
            // Same ItemsPerPage value as the header, converted to int?, so both show the same page
            // size as long as the handler updates ItemsPerPage.
            __builder.AddAttribute(14, "PageSize", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(ItemsPerPage));
            // GridState makes a round trip: the grid reports its user state, such as the current
            // page and sorting, through CurrentUserStateChanged. OnGridStateChanged must store
            // that state into GridState. Otherwise the next render hands the old state back in,
            // and the grid's page and sort would not survive the re-render.
            __builder.AddAttribute(15, "CurrentUserState", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Havit.Blazor.Components.Web.Bootstrap.GridUserState>(GridState));
            __builder.AddAttribute(16, "CurrentUserStateChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Havit.Blazor.Components.Web.Bootstrap.GridUserState>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Havit.Blazor.Components.Web.Bootstrap.GridUserState>(this, OnGridStateChanged)));
            // Row selection is on only when Settings.DisplayMode equals
            // ComponentDisplayMode.Minimal. In every other mode the grid offers no selection, so
            // ItemSelected is never reached from here.
            __builder.AddAttribute(17, "SelectionEnabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(Settings.DisplayMode == ComponentDisplayMode.Minimal));
            // Columns appear in the order they are opened in this fragment. Each column uses one
            // name string several times: as its Id, its SortString, its Selector argument and its
            // cell's Property. Renaming a column means changing all of those together.
            __builder.AddAttribute(18, "Columns", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::Data.Views.CustomerView>>(19);
                __builder2.AddAttribute(20, "Id", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Id"));
                // Header text is looked up in Loc.Grid on every render, so headers follow the
                // current localization rather than a value fixed at first render.
                __builder2.AddAttribute(21, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Grid["Header_Id"]));
                // The sort key is an expression tree that calls the Selector extension with the
                // column name and Loc. Keeping it as an Expression instead of a compiled delegate
                // lets a data provider apply it to a query rather than invoking it row by row.
                __builder2.AddAttribute(22, "SortKeySelector", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<System.Func<global::Data.Views.CustomerView, System.IComparable>>>(i => i.Selector("Id", Loc)));
                __builder2.AddAttribute(23, "SortString", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Id"));
                // SortById chooses the default sort column. Id takes the flag and Name takes its
                // negation, so exactly one of the two is the default at any time. Example:
                // SortById true makes Id the default and Name not; false gives the reverse.
                __builder2.AddAttribute(24, "IsDefaultSortColumn", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(Settings.Grid.SortById));
                // The Id column is shown only when Settings.Grid.Id is true. Name, Phone, Email,
                // Rfc and Type set no Visible value, and only Status and Options below are also
                // switchable.
                __builder2.AddAttribute(25, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(Settings.Grid.Id));
                // Each cell is rendered by GridItem from the whole row plus the property name
                // "Id", rather than from a value read here. The same pattern repeats for every
                // text column below with its own name.
                __builder2.AddAttribute(26, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Data.Views.CustomerView>)((i) => (__builder3) => {
                    __builder3.OpenComponent<global::WebApp.Shared.GridTemplates.GridItem<global::Data.Views.CustomerView>>(27);
                    __builder3.AddAttribute(28, "Item", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Data.Views.CustomerView>(i));
                    __builder3.AddAttribute(29, "Property", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Id"));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(30, "\n        ");
                __builder2.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::Data.Views.CustomerView>>(31);
                // The Name column has no Visible attribute. It uses the Header_BusinessName text,
                // while its Id, SortString, Selector argument and cell Property are all "Name".
                __builder2.AddAttribute(32, "Id", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Name"));
                __builder2.AddAttribute(33, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Grid["Header_BusinessName"]));
                __builder2.AddAttribute(34, "SortString", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Name"));
                __builder2.AddAttribute(35, "SortKeySelector", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<System.Func<global::Data.Views.CustomerView, System.IComparable>>>(i => i.Selector("Name", Loc)));
                // The negation of SortById pairs this column with the Id column above, so exactly
                // one of them is the default sort.
                __builder2.AddAttribute(36, "IsDefaultSortColumn", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(!Settings.Grid.SortById));
                __builder2.AddAttribute(37, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Data.Views.CustomerView>)((i) => (__builder3) => {
                    __builder3.OpenComponent<global::WebApp.Shared.GridTemplates.GridItem<global::Data.Views.CustomerView>>(38);
                    __builder3.AddAttribute(39, "Item", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Data.Views.CustomerView>(i));
                    __builder3.AddAttribute(40, "Property", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Name"));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(41, "\n        ");
                __builder2.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::Data.Views.CustomerView>>(42);
                // The Phone column uses the standard pattern: a localized header, the
                // Selector-based sort key, a matching SortString and a GridItem cell, all keyed by
                // "Phone".
                __builder2.AddAttribute(43, "Id", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Phone"));
                __builder2.AddAttribute(44, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Grid["Header_Phone"]));
                __builder2.AddAttribute(45, "SortKeySelector", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<System.Func<global::Data.Views.CustomerView, System.IComparable>>>(i => i.Selector("Phone", Loc)));
                __builder2.AddAttribute(46, "SortString", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Phone"));
                __builder2.AddAttribute(47, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Data.Views.CustomerView>)((i) => (__builder3) => {
                    __builder3.OpenComponent<global::WebApp.Shared.GridTemplates.GridItem<global::Data.Views.CustomerView>>(48);
                    __builder3.AddAttribute(49, "Item", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Data.Views.CustomerView>(i));
                    __builder3.AddAttribute(50, "Property", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Phone"));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(51, "\n        ");
                __builder2.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::Data.Views.CustomerView>>(52);
                // The Email column follows the same pattern with the name "Email" in all four
                // places.
                __builder2.AddAttribute(53, "Id", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Email"));
                __builder2.AddAttribute(54, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Grid["Header_Email"]));
                __builder2.AddAttribute(55, "SortKeySelector", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<System.Func<global::Data.Views.CustomerView, System.IComparable>>>(i => i.Selector("Email", Loc)));
                __builder2.AddAttribute(56, "SortString", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Email"));
                __builder2.AddAttribute(57, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Data.Views.CustomerView>)((i) => (__builder3) => {
                    __builder3.OpenComponent<global::WebApp.Shared.GridTemplates.GridItem<global::Data.Views.CustomerView>>(58);
                    __builder3.AddAttribute(59, "Item", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Data.Views.CustomerView>(i));
                    __builder3.AddAttribute(60, "Property", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Email"));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(61, "\n        ");
                __builder2.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::Data.Views.CustomerView>>(62);
                // Column and property name are "Rfc", while the header text uses the localization
                // key Header_RFC. Both strings are used exactly as written.
                __builder2.AddAttribute(63, "Id", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Rfc"));
                __builder2.AddAttribute(64, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Grid["Header_RFC"]));
                __builder2.AddAttribute(65, "SortKeySelector", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<System.Func<global::Data.Views.CustomerView, System.IComparable>>>(i => i.Selector("Rfc", Loc)));
                __builder2.AddAttribute(66, "SortString", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Rfc"));
                __builder2.AddAttribute(67, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Data.Views.CustomerView>)((i) => (__builder3) => {
                    __builder3.OpenComponent<global::WebApp.Shared.GridTemplates.GridItem<global::Data.Views.CustomerView>>(68);
                    __builder3.AddAttribute(69, "Item", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Data.Views.CustomerView>(i));
                    __builder3.AddAttribute(70, "Property", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Rfc"));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(71, "\n        ");
                __builder2.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::Data.Views.CustomerView>>(72);
                // Column and property name are "Type", while the header text comes from the key
                // Header_PersonType. The same form field below is a select over PersonType values.
                __builder2.AddAttribute(73, "Id", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Type"));
                __builder2.AddAttribute(74, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Grid["Header_PersonType"]));
                __builder2.AddAttribute(75, "SortKeySelector", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<System.Func<global::Data.Views.CustomerView, System.IComparable>>>(i => i.Selector("Type", Loc)));
                __builder2.AddAttribute(76, "SortString", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Type"));
                __builder2.AddAttribute(77, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Data.Views.CustomerView>)((i) => (__builder3) => {
                    __builder3.OpenComponent<global::WebApp.Shared.GridTemplates.GridItem<global::Data.Views.CustomerView>>(78);
                    __builder3.AddAttribute(79, "Item", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Data.Views.CustomerView>(i));
                    __builder3.AddAttribute(80, "Property", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Type"));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(81, "\n        ");
                __builder2.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::Data.Views.CustomerView>>(82);
                __builder2.AddAttribute(83, "Id", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("IsActive"));
                __builder2.AddAttribute(84, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Grid["Header_Status"]));
                // Unlike the other columns, Status sorts directly on the bool IsActive rather than
                // through Selector. The bool is boxed into IComparable, and bool ordering puts
                // false before true, so an ascending sort lists inactive rows first.
                __builder2.AddAttribute(85, "SortKeySelector", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<System.Func<global::Data.Views.CustomerView, System.IComparable>>>(i => i.IsActive));
                __builder2.AddAttribute(86, "SortString", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("IsActive"));
                // The Status column is shown only when Settings.Grid.Status is true.
                __builder2.AddAttribute(87, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(Settings.Grid.Status));
                __builder2.AddAttribute(88, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Data.Views.CustomerView>)((context) => (__builder3) => {
                    // GridStatus receives just the IsActive flag, not the row, so it can only
                    // depend on that one value.
                    __builder3.OpenComponent<global::WebApp.Shared.GridTemplates.GridStatus>(89);
                    __builder3.AddAttribute(90, "IsActive", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(context.IsActive));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(91, "\n        ");
                __builder2.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::Data.Views.CustomerView>>(92);
                // The Options column sets no SortKeySelector and no SortString, so it cannot be
                // sorted. Its Id is passed without TypeCheck because it is a plain string literal.
                __builder2.AddAttribute(93, "Id", "Options");
                __builder2.AddAttribute(94, "HeaderText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Grid["Header_Options"]));
                // The Options column is shown only when Settings.Grid.Options.Visible is true,
                // which controls the whole action column at once.
                __builder2.AddAttribute(95, "Visible", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(Settings.Grid.Options.Visible));
                // This template runs once per row. Each lambda below closes over that row's
                // context, so every row's buttons act on their own CustomerView and not on a
                // shared selection.
                __builder2.AddAttribute(96, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Data.Views.CustomerView>)((context) => (__builder3) => {
                    __builder3.OpenComponent<global::WebApp.Shared.GridTemplates.GridOptions<global::Data.Views.CustomerView>>(97);
                    __builder3.AddAttribute(98, "Item", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Data.Views.CustomerView>(context));
                    // GridOptions receives the same Settings and ShouldCall values as the header,
                    // so toolbar and row actions are driven by one configuration.
                    __builder3.AddAttribute(99, "Settings", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::WebApp.Support.Components.Settings.ComponentSettings>(Settings));
                    __builder3.AddAttribute(100, "ShouldCall", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(ShouldCall));
                    // Restore, Update and Delete each await the inherited handler with this row.
                    // With this component as receiver, a re-render follows each completed handler,
                    // which lets state those handlers change show up immediately.
                    __builder3.AddAttribute(101, "RestoreButtonClicked", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, async ()=>
                    {
                        await RestoreItem(context);
                    }
                    )));
                    __builder3.AddAttribute(102, "UpdateButtonClicked", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, async ()=>
                    {
                        await UpdateItem(context);
                    }
                    )));
                    __builder3.AddAttribute(103, "DeleteButtonClicked", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, async ()=>
                    {
                        await DeleteItem(context);
                    }
                    )));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            // Rendered in place of rows when the provider returns none. Only Query.Item1 is passed
            // as SearchQuery, so GridEmpty never sees the second tuple element. Example: Query
            // ("acme", "x") gives SearchQuery "acme".
            __builder.AddAttribute(104, "EmptyDataTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::WebApp.Shared.GridTemplates.GridEmpty>(105);
                __builder2.AddAttribute(106, "Settings", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::WebApp.Support.Components.Settings.ComponentSettings>(Settings));
                __builder2.AddAttribute(107, "SearchQuery", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Query.Item1));
                __builder2.CloseComponent();
            }
            ));
            // Stores the grid instance in the inherited Grid field once it exists. The field is
            // unset before the first render completes.
            __builder.AddComponentReferenceCapture(108, (__value) => {
                Grid = (global::Havit.Blazor.Components.Web.Bootstrap.HxGrid<global::Data.Views.CustomerView>)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(109, "\n\n");
            // One HxModal serves every modal mode. Its body is always the same form; only the
            // title and dialog CSS class, read from ModalType and ModalCss, change between
            // renders.
            __builder.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxModal>(110);
            // The title is recomputed from the current ModalType on each render. Example: after
            // the header's Add button sets ModalType.Add, the title comes from
            // ModalTitle(ModalType.Add, Loc).
            __builder.AddAttribute(111, "Title", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Settings.Component.ModalTitle(ModalType, Loc)));
            __builder.AddAttribute(112, "DialogCssClass", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ModalCss));
            // ShouldCall is widened to bool?, so the close button appears exactly when ShouldCall
            // is true.
            __builder.AddAttribute(113, "ShowCloseButton", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(ShouldCall));
            __builder.AddAttribute(114, "BodyTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // The form is bound to ModelItem. EditForm builds its EditContext from the Model
                // and creates a new one when a different instance is assigned. Replacing ModelItem
                // therefore clears validation state, while editing its fields in place keeps it.
                __builder2.OpenComponent<global::Microsoft.AspNetCore.Components.Forms.EditForm>(115);
                __builder2.AddAttribute(116, "Model", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(ModelItem));
                // Save is called only after validation succeeds; an invalid submit shows messages
                // and skips it. The EditContext argument is ignored. This is the only place Save
                // is called in this component, so submitting the form is its sole path.
                __builder2.AddAttribute(117, "OnValidSubmit", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Forms.EditContext>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Forms.EditContext>(this, async ()=>
                {
                    await Save();
                }
                )));
                // EditFormAttributes are splatted onto the rendered form element as extra HTML
                // attributes.
                __builder2.AddAttribute(118, "AdditionalAttributes", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.IReadOnlyDictionary<System.String, System.Object>>(EditFormAttributes));
                __builder2.AddAttribute(119, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Forms.EditContext>)((context) => (__builder3) => {
                    // ObjectGraphDataAnnotationsValidator walks into nested objects as well as
                    // top-level fields, so annotations inside Address and its PostalCode can take
                    // part in validation and block Save.
                    __builder3.OpenComponent<global::Microsoft.AspNetCore.Components.Forms.ObjectGraphDataAnnotationsValidator>(120);
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(121, "\n            ");
                    // A Bootstrap row. The columns below pair up so that each pair's widths add to
                    // 12 at each breakpoint. Example: from sm upward, Id takes 3 and Name takes 9.
                    __builder3.OpenElement(122, "div");
                    __builder3.AddAttribute(123, "class", "row");
                    __builder3.OpenElement(124, "div");
                    __builder3.AddAttribute(125, "class", "col-12 col-sm-3 mb-3");
                    // HxInputNumber<int> for Id, so the field always holds a number and never
                    // null.
                    __builder3.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxInputNumber<System.Int32>>(126);
                    __builder3.AddAttribute(127, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Form["Label_Id"]));
                    __builder3.AddAttribute(128, "NullDisplayText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<System.Boolean>>(false));
                    __builder3.AddAttribute(129, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(ModelItem.Id));
                    // Two-way binding: Value shows ModelItem.Id, and ValueChanged writes the typed
                    // input back into ModelItem.Id. ValueExpression tells validation which field
                    // any messages belong to. Every input below repeats this three-part pattern.
                    __builder3.AddAttribute(130, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.Int32>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int32>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ModelItem.Id = __value, ModelItem.Id))));
                    __builder3.AddAttribute(131, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<System.Func<System.Int32>>>(() => ModelItem.Id));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(132, "\n                ");
                    __builder3.OpenElement(133, "div");
                    __builder3.AddAttribute(134, "class", "col-12 col-sm-9 mb-3");
                    __builder3.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxInputText>(135);
                    __builder3.AddAttribute(136, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Form["Label_BusinessName"]));
                    __builder3.AddAttribute(137, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ModelItem.Name));
                    // Typed text is written straight into ModelItem.Name on change; the form keeps
                    // no separate copy to revert to.
                    __builder3.AddAttribute(138, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.String>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ModelItem.Name = __value, ModelItem.Name))));
                    __builder3.AddAttribute(139, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<System.Func<System.String>>>(() => ModelItem.Name));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(140, "\n                ");
                    __builder3.OpenElement(141, "div");
                    // Below md the select takes 5 columns and RFC takes 7; from md upward each
                    // takes 6, for 12 in both cases.
                    __builder3.AddAttribute(142, "class", "col-5 col-md-6 mb-3");
                    // The select's stored value is int? and each option is a KeyValuePair<int,
                    // string>, so the option key becomes the value written into ModelItem.Type.
                    __builder3.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxSelect<System.Nullable<System.Int32>, System.Collections.Generic.KeyValuePair<System.Int32, System.String>>>(143);
                    __builder3.AddAttribute(144, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Form["Label_PersonType"]));
                    // Options come from the ToCollection<PersonType>(Loc) extension and are built
                    // on every render, so their labels follow the current localization.
                    __builder3.AddAttribute(145, "Data", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<System.Int32, System.String>>>(global::WebApp.Support.Extensions.Extensions.ToCollection<PersonType>(Loc)));
                    // The visible text is the pair's Value, and the stored value is its Key.
                    // Example: choosing the pair (2, "label") writes 2 into ModelItem.Type.
                    __builder3.AddAttribute(146, "TextSelector", (System.Func<System.Collections.Generic.KeyValuePair<System.Int32, System.String>, System.String>)(i => i.Value));
                    __builder3.AddAttribute(147, "ValueSelector", (System.Func<System.Collections.Generic.KeyValuePair<System.Int32, System.String>, System.Nullable<System.Int32>>)(i => i.Key));
                    // Nullable is false, so the select offers no empty choice among its options.
                    __builder3.AddAttribute(148, "Nullable", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<System.Boolean>>(false));
                    __builder3.AddAttribute(149, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(ModelItem.Type));
                    __builder3.AddAttribute(150, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Int32>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Int32>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ModelItem.Type = __value, ModelItem.Type))));
                    __builder3.AddAttribute(151, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Int32>>>>(() => ModelItem.Type));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(152, " \n                ");
                    __builder3.OpenElement(153, "div");
                    __builder3.AddAttribute(154, "class", "col-7 col-md-6 mb-3");
                    __builder3.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxInputText>(155);
                    __builder3.AddAttribute(156, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Form["Label_RFC"]));
                    __builder3.AddAttribute(157, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ModelItem.Rfc));
                    __builder3.AddAttribute(158, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.String>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ModelItem.Rfc = __value, ModelItem.Rfc))));
                    __builder3.AddAttribute(159, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<System.Func<System.String>>>(() => ModelItem.Rfc));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(160, "\n                ");
                    __builder3.OpenElement(161, "div");
                    // Below md Email takes 7 and Phone takes 5; from md upward both take 6, so
                    // each pair fills a row of 12.
                    __builder3.AddAttribute(162, "class", "col-7 col-md-6 mb-3");
                    __builder3.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxInputText>(163);
                    __builder3.AddAttribute(164, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Form["Label_Email"]));
                    __builder3.AddAttribute(165, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ModelItem.Email));
                    __builder3.AddAttribute(166, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.String>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ModelItem.Email = __value, ModelItem.Email))));
                    __builder3.AddAttribute(167, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<System.Func<System.String>>>(() => ModelItem.Email));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(168, "\n                ");
                    __builder3.OpenElement(169, "div");
                    __builder3.AddAttribute(170, "class", "col-5 col-md-6 mb-3");
                    __builder3.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxInputText>(171);
                    __builder3.AddAttribute(172, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Form["Label_Phone"]));
                    __builder3.AddAttribute(173, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ModelItem.Phone));
                    __builder3.AddAttribute(174, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.String>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ModelItem.Phone = __value, ModelItem.Phone))));
                    __builder3.AddAttribute(175, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<System.Func<System.String>>>(() => ModelItem.Phone));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(176, "\n                ");
                    __builder3.OpenElement(177, "div");
                    __builder3.AddAttribute(178, "class", "col-12 col-sm-9 mb-3");
                    __builder3.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxInputText>(179);
                    __builder3.AddAttribute(180, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Form["Label_Street"]));
                    // This and every later binding dereferences ModelItem.Address, and the postal
                    // fields also go through Address.PostalCode. ModelItem, its Address and its
                    // PostalCode must therefore all be non-null whenever the modal body renders,
                    // or the render throws a NullReferenceException.
                    __builder3.AddAttribute(181, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ModelItem.Address.Street));
                    __builder3.AddAttribute(182, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.String>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ModelItem.Address.Street = __value, ModelItem.Address.Street))));
                    __builder3.AddAttribute(183, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<System.Func<System.String>>>(() => ModelItem.Address.Street));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(184, "\n                ");
                    __builder3.OpenElement(185, "div");
                    // Below sm, Number and Apartment take 6 columns each and share a row. From sm
                    // upward, Street 9 plus Number 3 fill one row, and Apartment 3 plus Suburb 9
                    // fill the next.
                    __builder3.AddAttribute(186, "class", "col-6 col-sm-3 mb-3");
                    __builder3.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxInputText>(187);
                    __builder3.AddAttribute(188, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Form["Label_Number"]));
                    __builder3.AddAttribute(189, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ModelItem.Address.Number));
                    __builder3.AddAttribute(190, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.String>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ModelItem.Address.Number = __value, ModelItem.Address.Number))));
                    __builder3.AddAttribute(191, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<System.Func<System.String>>>(() => ModelItem.Address.Number));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(192, "\n                ");
                    __builder3.OpenElement(193, "div");
                    __builder3.AddAttribute(194, "class", "col-6 col-sm-3 mb-3");
                    __builder3.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxInputText>(195);
                    __builder3.AddAttribute(196, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Form["Label_Apartment"]));
                    __builder3.AddAttribute(197, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ModelItem.Address.Apartment));
                    __builder3.AddAttribute(198, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.String>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ModelItem.Address.Apartment = __value, ModelItem.Address.Apartment))));
                    __builder3.AddAttribute(199, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<System.Func<System.String>>>(() => ModelItem.Address.Apartment));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(200, "\n                ");
                    __builder3.OpenElement(201, "div");
                    __builder3.AddAttribute(202, "class", "col-12 col-sm-9 mb-3");
                    __builder3.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxInputText>(203);
                    __builder3.AddAttribute(204, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Form["Label_Suburb"]));
                    __builder3.AddAttribute(205, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ModelItem.Address.Suburb));
                    __builder3.AddAttribute(206, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.String>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ModelItem.Address.Suburb = __value, ModelItem.Address.Suburb))));
                    __builder3.AddAttribute(207, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<System.Func<System.String>>>(() => ModelItem.Address.Suburb));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(208, "\n                ");
                    __builder3.OpenElement(209, "div");
                    __builder3.AddAttribute(210, "class", "col-6 col-sm-4 mb-3");
                    // HxInputNumber<int?> lets the postal code field be empty, in which case null
                    // is written into PostalCode.Code.
                    __builder3.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxInputNumber<System.Nullable<System.Int32>>>(211);
                    __builder3.AddAttribute(212, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Form["Label_PostalCode"]));
                    __builder3.AddAttribute(213, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(ModelItem.Address.PostalCode.Code));
                    __builder3.AddAttribute(214, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Int32>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Int32>>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ModelItem.Address.PostalCode.Code = __value, ModelItem.Address.PostalCode.Code))));
                    __builder3.AddAttribute(215, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<System.Func<System.Nullable<System.Int32>>>>(() => ModelItem.Address.PostalCode.Code));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(216, "\n                ");
                    __builder3.OpenElement(217, "div");
                    // Below sm, postal code and State take 6 columns each. From sm upward they
                    // take 4 and 8, which again sum to 12.
                    __builder3.AddAttribute(218, "class", "col-6 col-sm-8 mb-3");
                    __builder3.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxInputText>(219);
                    __builder3.AddAttribute(220, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Form["Label_State"]));
                    __builder3.AddAttribute(221, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ModelItem.Address.PostalCode.State));
                    __builder3.AddAttribute(222, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.String>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ModelItem.Address.PostalCode.State = __value, ModelItem.Address.PostalCode.State))));
                    __builder3.AddAttribute(223, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<System.Func<System.String>>>(() => ModelItem.Address.PostalCode.State));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(224, "\n                ");
                    __builder3.OpenElement(225, "div");
                    // The last row pairs Municipality (7 columns) with Country (5 columns) at
                    // every width. Neither has mb-3, because no field follows them.
                    __builder3.AddAttribute(226, "class", "col-7 col-sm-7");
                    __builder3.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxInputText>(227);
                    __builder3.AddAttribute(228, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Form["Label_Municipality"]));
                    __builder3.AddAttribute(229, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ModelItem.Address.PostalCode.Municipality));
                    __builder3.AddAttribute(230, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.String>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ModelItem.Address.PostalCode.Municipality = __value, ModelItem.Address.PostalCode.Municipality))));
                    __builder3.AddAttribute(231, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<System.Func<System.String>>>(() => ModelItem.Address.PostalCode.Municipality));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(232, "\n                ");
                    __builder3.OpenElement(233, "div");
                    __builder3.AddAttribute(234, "class", "col-5 col-sm-5");
                    __builder3.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxInputText>(235);
                    __builder3.AddAttribute(236, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Loc.Form["Label_Country"]));
                    __builder3.AddAttribute(237, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ModelItem.Address.PostalCode.Country));
                    __builder3.AddAttribute(238, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<System.String>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ModelItem.Address.PostalCode.Country = __value, ModelItem.Address.PostalCode.Country))));
                    __builder3.AddAttribute(239, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<System.Func<System.String>>>(() => ModelItem.Address.PostalCode.Country));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    // Closes the row div opened before the Id field; every field above sits inside
                    // this one row.
                    __builder3.CloseElement();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.AddAttribute(240, "FooterTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // ModalFooter is given Settings, ShouldCall and a fixed HasHelp of true, and no
                // callbacks are wired on it here.
                __builder2.OpenComponent<global::WebApp.Shared.ModalTemplates.ModalFooter>(241);
                __builder2.AddAttribute(242, "Settings", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::WebApp.Support.Components.Settings.ComponentSettings>(Settings));
                __builder2.AddAttribute(243, "ShouldCall", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(ShouldCall));
                __builder2.AddAttribute(244, "HasHelp", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                __builder2.CloseComponent();
            }
            ));
            // Stores the modal instance in the inherited Modal field once it exists. Opening and
            // closing the modal from handlers depends on that field, which is unset before the
            // first render.
            __builder.AddComponentReferenceCapture(245, (__value) => {
                Modal = (global::Havit.Blazor.Components.Web.Bootstrap.HxModal)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(246, "\n\n");
            // The row dialog reads ViewItem and GridDialogType as they stand at each render, so it
            // reflects whatever the handlers last assigned to them.
            __builder.OpenComponent<global::WebApp.Shared.DialogTemplates.GridDialog<global::Data.Views.CustomerView>>(247);
            __builder.AddAttribute(248, "Item", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Data.Views.CustomerView>(ViewItem));
            __builder.AddAttribute(249, "Type", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::WebApp.Support.Enums.GridDialogType>(GridDialogType));
            __builder.AddAttribute(250, "Settings", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::WebApp.Support.Components.Settings.ComponentSettings>(Settings));
            __builder.AddComponentReferenceCapture(251, (__value) => {
                GridDialog = (global::WebApp.Shared.DialogTemplates.GridDialog<global::Data.Views.CustomerView>)__value;
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(252, "\n\n");
            // PrintDialog takes no parameters. All interaction with it goes through the
            // PrintDialog field captured on the next line.
            __builder.OpenComponent<global::WebApp.Shared.DialogTemplates.PrintDialog>(253);
            __builder.AddComponentReferenceCapture(254, (__value) => {
                PrintDialog = (global::WebApp.Shared.DialogTemplates.PrintDialog)__value;
            }
            );
            __builder.CloseComponent();
        }
    }
}
#pragma warning restore 1591
