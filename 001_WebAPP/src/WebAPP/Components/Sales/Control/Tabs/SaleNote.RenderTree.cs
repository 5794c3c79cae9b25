/*
 * Builds the whole sale-note tab by hand on a RenderTreeBuilder, with no Razor markup. It renders
 * an EditForm over Note containing header fields, a paged HxGrid of order items and a side panel
 * of payment and totals, followed by sibling modals, an offcanvas of sale options, a grid dialog
 * and a print dialog. Inputs write back into Note, or into the item being edited, through
 * ValueChanged callbacks, while buttons and submits call handlers defined elsewhere in the partial
 * class. Component references are captured into fields such as Grid, _offcanvas and the modal
 * fields, which those handlers use after rendering. Whether a field is editable depends on
 * Settings.DisplayMode, Settings.UserRole and, for some fields, Note.Priority.
 */
using System.Linq.Expressions;
using Blazored.FluentValidation;
using Data.Models.Base;
using Data.Views;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ObjectsComparer;
using WebApp.Components.Directory;
using WebApp.Components.Inventory;
using WebApp.Shared.DialogTemplates;
using WebApp.Shared.GridTemplates;
using WebApp.Shared.ModalTemplates;
using WebApp.Support;
using WebApp.Support.Components;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Validation;
using Component = WebApp.Support.Enums.Component;

namespace WebApp.Components.Sales.Control.Tabs
{
    public partial class SaleNote : GridComponent<IOrderModel, IOrderModel>
    {
        #region GRID COMPONENTS ASSIGMENT
        /// <summary>
        /// Each Open/Add call carries a fixed sequence number that Blazor's diff uses to match
        /// frames between renders. A number belongs to its source position, not to its runtime
        /// order. A new frame therefore needs a number not used elsewhere, and existing numbers
        /// must not be shifted. Numbers inside an if block that is skipped are simply absent from
        /// that render, and the diff treats them as removed.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // This container holds only the note's EditForm. The modals, offcanvas and dialogs are
            // added after it closes, as siblings. Their own EditForms therefore never sit inside
            // the note's form, which HTML does not allow.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-fluid");
            builder.OpenComponent<EditForm>(2);
            // EditForm builds its EditContext from Note. Every ValueExpression below points into
            // Note, which is how validation messages attach to the matching field.
            builder.AddAttribute(3, "Model", Note);
            // PostNote runs only after the FluentValidationValidator below reports no errors. An
            // invalid form raises no callback, so nothing is posted.
            builder.AddAttribute(4, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, async (context) =>
            {
                await PostNote();
            }));

            // The EditContext parameter is received but not used in the body. All inputs bind
            // straight to Note.
            builder.AddAttribute(5, "ChildContent", (RenderFragment<EditContext>)((context) => (builder2) =>
            {
                builder2.OpenComponent<FluentValidationValidator>(6);
                // A new NoteValidator is built on every render. It is built with
                // NoteValidatorType.All, unlike the extras form, which uses the Priority variant
                // on the same Note.
                builder2.AddAttribute(7, "Validator", new NoteValidator(Loc, NoteValidatorType.All));
                // Turning off assembly scanning makes the validator component use only the
                // instance passed above, instead of searching loaded assemblies for a validator of
                // Note's type.
                builder2.AddAttribute(8, "DisableAssemblyScanning", true);
                builder2.CloseComponent();
                // These whitespace markup frames only affect spacing between inline elements. They
                // hold sequence numbers like any other frame.
                builder2.AddMarkupContent(9, "\n    ");

                builder2.OpenElement(10, "div");
                builder2.AddAttribute(11, "class", "row mb-3");
                builder2.OpenElement(12, "div");
                builder2.AddAttribute(13, "class", "col-12 mb-3 col-sm-4 col-mb-5 col-md-1 mb-md-3");
                // The Id field is disabled, but it still gets the full Value, ValueChanged and
                // ValueExpression triple. Hx inputs bind two-way, and the expression tells the
                // EditContext which field the input represents.
                builder2.OpenComponent<HxInputNumber<int>>(14);
                builder2.AddAttribute(15, "Label", Loc.Form["Label_Id"]);
                builder2.AddAttribute(16, "CssClass", "bg-transparent");
                builder2.AddAttribute(17, "Enabled", false);
                builder2.AddAttribute(18, "Value", Note.Id);
                // Creating the callback with this as receiver makes Blazor re-render this
                // component after the assignment. Any Enabled or visibility condition that reads
                // Note is then evaluated again.
                builder2.AddAttribute<int>(19, "ValueChanged", EventCallback.Factory.Create<int>(this, __value => Note.Id = __value));
                builder2.AddAttribute(20, "ValueExpression", (Expression<Func<int>>)(() => Note.Id));
                builder2.CloseComponent();
                builder2.CloseElement();
                builder2.AddMarkupContent(21, "\n        ");

                builder2.OpenElement(22, "div");
                builder2.AddAttribute(23, "class", "col-12 col-sm-4 col-md-2 mb-3");
                builder2.OpenComponent<HxInputDate<DateTime?>>(24);
                builder2.AddAttribute(25, "Label", Loc.Form["Label_Date"]);
                builder2.AddAttribute(26, "Enabled", false);
                builder2.AddAttribute(27, "Autocomplete", false);
                builder2.AddAttribute(28, "CssClass", "bg-transparent");
                // The date input itself is disabled, yet AllowClear is still decided by role. It
                // is true for Administration or Accounting users and false for every other role.
                builder2.AddAttribute(29, "AllowClear", Settings.UserRole is UserRole.Administration || Settings.UserRole is UserRole.Accounting);
                builder2.AddAttribute(30, "Value", Note.Date);
                builder2.AddAttribute<DateTime?>(31, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, __value => Note.Date = __value));
                builder2.AddAttribute(32, "ValueExpression", (Expression<Func<DateTime?>>)(() => Note.Date));
                builder2.CloseComponent();
                builder2.CloseElement();
                builder2.AddMarkupContent(33, "\n        ");

                builder2.OpenElement(34, "div");
                builder2.AddAttribute(35, "class", "col-12 mb-5 col-sm-4 col-md-3 mb-md-3");
                builder2.OpenComponent<HxInputText>(36);
                builder2.AddAttribute(37, "Label", Loc.Form["Label_Note"]);
                builder2.AddAttribute(38, "Placeholder", Loc.Form["Label_NotePlaceholder"]);
                // The note number is the only header input without Enabled set to false, so it
                // stays editable in every display mode and for every role.
                builder2.AddAttribute(39, "Value", Note.NoteNumber);
                builder2.AddAttribute<string?>(40, "ValueChanged", EventCallback.Factory.Create<string?>(this, __value => Note.NoteNumber = __value));
                builder2.AddAttribute(41, "ValueExpression", (Expression<Func<string?>>)(() => Note.NoteNumber));
                builder2.CloseComponent();
                builder2.CloseElement();
                builder2.AddMarkupContent(42, "\n        ");

                builder2.OpenElement(43, "div");
                builder2.AddAttribute(44, "class", "d-flex align-items-end col-12 mb-5 col-sm-6 col-md-3 mb-md-3");
                builder2.OpenElement(45, "div");
                builder2.AddAttribute(46, "class", "position-relative w-100 h-100");
                builder2.OpenComponent<HxTooltip>(47);
                // The tooltip text is whatever Note.Selector returns for the path "Customer.Name".
                // It is computed at render time, so it follows the current Note.
                builder2.AddAttribute(48, "Text", Note.Selector("Customer.Name", Loc));
                builder2.AddAttribute(49, "ChildContent", (RenderFragment)((builder3) =>
                {
                    // Two disabled inputs are stacked at the bottom-left of a relative box. This
                    // numeric one supplies the label and the id value, and the text input added
                    // after it is drawn on top of it.
                    builder3.OpenComponent<HxInputNumber<int?>>(50);
                    builder3.AddAttribute(51, "Label", Loc.Form["Label_Customer"]);
                    builder3.AddAttribute(52, "CssClass", "position-absolute bottom-0 start-0 w-100");
                    builder3.AddAttribute(53, "InputCssClass", "bg-transparent");
                    builder3.AddAttribute(54, "Enabled", false);
                    builder3.AddAttribute(55, "Value", Note.CustomerId);
                    builder3.AddAttribute<int?>(56, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => Note.CustomerId = __value));
                    builder3.AddAttribute(57, "ValueExpression", (Expression<Func<int?>>)(() => Note.CustomerId));
                    builder3.CloseComponent();
                    builder3.AddMarkupContent(58, "\n                    ");

                    // This text input has no label and no border, and it overlays the number field
                    // above. What is visible is the customer name inside the labelled box, while
                    // CustomerId stays bound underneath.
                    builder3.OpenComponent<HxInputText>(59);
                    builder3.AddAttribute(60, "Enabled", false);
                    builder3.AddAttribute(61, "CssClass", "position-absolute bottom-0 start-0 w-100");
                    builder3.AddAttribute(62, "InputCssClass", "border-0");
                    // The one-pixel margin and the width of 100% minus 2px keep the borderless
                    // overlay inside the border of the field beneath. With a 300px-wide box, the
                    // overlay is 298px wide and starts 1px in.
                    builder3.AddAttribute(63, "style", "margin: 1px; width: calc(100% - 2px);");
                    builder3.AddAttribute(64, "Value", Note.CustomerName);
                    builder3.AddAttribute<string?>(65, "ValueChanged", EventCallback.Factory.Create<string?>(this, __value => Note.CustomerName = __value));
                    builder3.AddAttribute(66, "ValueExpression", (Expression<Func<string?>>)(() => Note.CustomerName));
                    builder3.CloseComponent();
                }));
                builder2.CloseComponent();
                builder2.CloseElement();
                builder2.AddMarkupContent(67, "\n            ");
                builder2.OpenComponent<HxButton>(68);
                // The button's look comes from the shared settings map under the Customers key.
                // Its tooltip text is looked up separately.
                builder2.AddAttribute(69, "Settings", Constants.ButtonSettingsMap[ButtonType.Customers]);
                builder2.AddAttribute(70, "Tooltip", Loc.Shared["ButtonCustomers_Tooltip"]);

                builder2.AddAttribute(71, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // The Customers modal declared after the form, captured into ModalCustomers,
                    // hosts the customer picker. Its selection reaches OnCustomerChanged, which is
                    // where CustomerId and CustomerName get new values.
                    await OpenModal(ModalComponentType.Customers);
                }));

                builder2.CloseComponent();
                builder2.CloseElement();
                builder2.AddMarkupContent(72, "\n        ");

                builder2.OpenElement(73, "div");
                builder2.AddAttribute(74, "class", "d-flex align-items-end col-12 col-sm-6 col-md-3 mb-3");
                builder2.OpenElement(75, "div");
                builder2.AddAttribute(76, "class", "position-relative w-100 h-100");
                builder2.OpenComponent<HxTooltip>(77);
                // The seller block mirrors the customer block: a stacked number and name pair with
                // a picker button. Its numeric input adds text-white to its classes, and the
                // picker opened is Employees, whose selection goes to OnEmployeeChanged.
                builder2.AddAttribute(78, "Text", Note.Selector("Employee.Name", Loc));
                builder2.AddAttribute(79, "ChildContent", (RenderFragment)((builder3) =>
                {
                    builder3.OpenComponent<HxInputNumber<int?>>(80);
                    builder3.AddAttribute(81, "Label", Loc.Form["Label_Seller"]);
                    builder3.AddAttribute(82, "CssClass", "position-absolute bottom-0 start-0 w-100");
                    builder3.AddAttribute(83, "InputCssClass", "text-white bg-transparent");
                    builder3.AddAttribute(84, "Enabled", false);
                    builder3.AddAttribute(85, "Value", Note.EmployeeId);
                    builder3.AddAttribute<int?>(86, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => Note.EmployeeId = __value));
                    builder3.AddAttribute(87, "ValueExpression", (Expression<Func<int?>>)(() => Note.EmployeeId));
                    builder3.CloseComponent();
                    builder3.AddMarkupContent(88, "\n                    ");

                    builder3.OpenComponent<HxInputText>(89);
                    builder3.AddAttribute(90, "Enabled", false);
                    builder3.AddAttribute(91, "CssClass", "position-absolute bottom-0 start-0 w-100");
                    builder3.AddAttribute(92, "InputCssClass", "border-0");
                    builder3.AddAttribute(93, "style", "margin: 1px; width: calc(100% - 2px);");
                    builder3.AddAttribute(94, "Value", Note.EmployeeName);
                    builder3.AddAttribute<string?>(95, "ValueChanged", EventCallback.Factory.Create<string?>(this, __value => Note.EmployeeName = __value));
                    builder3.AddAttribute(96, "ValueExpression", (Expression<Func<string?>>)(() => Note.EmployeeName));
                    builder3.CloseComponent();
                }));
                builder2.CloseComponent();
                builder2.CloseElement();
                builder2.AddMarkupContent(97, "\n            ");
                builder2.OpenComponent<HxButton>(98);
                builder2.AddAttribute(99, "Settings", Constants.ButtonSettingsMap[ButtonType.Employees]);
                builder2.AddAttribute(100, "Tooltip", Loc.Shared["ButtonEmployees_Tooltip"]);

                builder2.AddAttribute(101, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    await OpenModal(ModalComponentType.Employees);
                }));

                builder2.CloseComponent();
                builder2.CloseElement();
                // This extra CloseElement closes the "row mb-3" header row opened before the Id
                // field. The two before it close the seller column.
                builder2.CloseElement();
                builder2.AddMarkupContent(102, "\n    ");

                builder2.OpenElement(103, "div");
                // d-md-none shows this button pair only below the md breakpoint. The same two
                // buttons are rendered again in the right-hand column with d-none d-md-flex, so
                // exactly one copy is visible at any width, and both copies call the same
                // handlers.
                builder2.AddAttribute(104, "class", "d-md-none d-flex gap-2 justify-content-end");
                builder2.OpenComponent<HxButton>(105);
                builder2.AddAttribute(106, "Settings", Constants.ButtonSettingsMap[ButtonType.Extras]);
                builder2.AddAttribute(107, "Tooltip", Loc.Shared["ButtonExtras_Tooltip"]);

                builder2.AddAttribute(108, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    await OpenExtrasModal();
                }));

                builder2.CloseComponent();
                builder2.AddMarkupContent(109, "\n        ");
                builder2.OpenComponent<HxButton>(110);
                // This button has no settings-map entry. Its colour, text and tooltip are set one
                // by one.
                builder2.AddAttribute(111, "Color", ThemeColor.Primary);
                builder2.AddAttribute(112, "Text", Loc.Form["ButtonSaleOptions_Text"]);
                builder2.AddAttribute(113, "Tooltip", Loc.Form["ButtonSaleOptions_Tooltip"]);

                builder2.AddAttribute(114, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // _offcanvas is filled by the reference capture on the sale-options
                    // HxOffcanvas further down. It is set once the first render completes, before
                    // any click can reach this handler.
                    await _offcanvas.ShowAsync();
                }));

                builder2.CloseComponent();
                builder2.CloseElement();
                builder2.AddMarkupContent(115, "\n    ");

                builder2.OpenElement(116, "div");
                builder2.AddAttribute(117, "class", "row");
                builder2.OpenElement(118, "div");
                // On md and wider screens the grid takes 9 of the 12 columns, and the payment
                // panel takes the other 3. Below md, both stack at full width.
                builder2.AddAttribute(119, "class", "col-12 col-md-9");
                builder2.OpenComponent<HxGrid<IOrderModel>>(120);
                // HxGrid calls NoteDataProvider whenever it needs a page or a new sort order. The
                // grid never holds the item list itself.
                builder2.AddAttribute(121, "DataProvider", (GridDataProviderDelegate<IOrderModel>)NoteDataProvider);
                // The selected row is bound to ModelItem. Changes go through
                // OnSelectedItemChanged, not a plain setter. The same ModelItem feeds the
                // quick-view modal and the GridDialog, and the quick view's OnClosed resets it to
                // null.
                builder2.AddAttribute(122, "SelectedDataItem", ModelItem);
                builder2.AddAttribute<IOrderModel>(123, "SelectedDataItemChanged", EventCallback.Factory.Create<IOrderModel>(this, OnSelectedItemChanged));
                // ItemsPerPage sets the page size handed to the data provider's requests.
                builder2.AddAttribute(124, "PageSize", ItemsPerPage);
                builder2.AddAttribute(125, "Columns", (RenderFragment)((builder3) =>
                {
                    builder3.OpenComponent<HxGridColumn<IOrderModel>>(126);
                    builder3.AddAttribute(127, "Id", "Id");
                    builder3.AddAttribute(128, "HeaderText", Loc.Grid["Header_Id"]);
                    // Sorting uses whatever IComparable the item's Selector returns for "Id". The
                    // Specs, Dimensions, Concept, Price, Quantity and Total columns follow the
                    // same pattern, each passing its own column key.
                    builder3.AddAttribute(129, "SortKeySelector", (Expression<Func<IOrderModel, IComparable?>>)(i => i.Selector("Id", Loc)));
                    // The Id column is the initial sort column, used until the user clicks another
                    // header.
                    builder3.AddAttribute(130, "IsDefaultSortColumn", true);

                    builder3.AddAttribute(131, "ItemTemplate", (RenderFragment<IOrderModel>)((IOrderModel i) => (builder4) =>
                    {
                        // Each cell is drawn by GridItemOrder. The string passed as Property
                        // matches the column Id, so adding a column means using the same key in
                        // the Id, the Selector call and Property.
                        builder4.OpenComponent<GridItemOrder>(132);
                        builder4.AddAttribute(133, "Model", i);
                        builder4.AddAttribute(134, "Property", "Id");
                        // Cells receive DisplayMode from the component itself, while the side
                        // panel's rules read Settings.DisplayMode.
                        builder4.AddAttribute(135, "DisplayMode", DisplayMode);
                        builder4.CloseComponent();
                    }));
                    builder3.CloseComponent();
                    builder3.AddMarkupContent(136, "\n                        ");

                    builder3.OpenComponent<HxGridColumn<IOrderModel>>(137);
                    builder3.AddAttribute(138, "Id", "Specs");
                    builder3.AddAttribute(139, "HeaderText", Loc.Grid["Header_Specs"]);
                    builder3.AddAttribute(140, "SortKeySelector", (Expression<Func<IOrderModel, IComparable?>>)(i => i.Selector("Specs", Loc)));
                    builder3.AddAttribute(141, "ItemTemplate", (RenderFragment<IOrderModel>)((IOrderModel i) => (builder4) =>
                    {
                        builder4.OpenComponent<GridItemOrder>(142);
                        builder4.AddAttribute(143, "Model", i);
                        builder4.AddAttribute(144, "Property", "Specs");
                        builder4.AddAttribute(145, "DisplayMode", DisplayMode);
                        builder4.CloseComponent();
                    }));
                    builder3.CloseComponent();
                    builder3.AddMarkupContent(146, "\n                        ");

                    builder3.OpenComponent<HxGridColumn<IOrderModel>>(147);
                    builder3.AddAttribute(148, "Id", "Dimensions");
                    builder3.AddAttribute(149, "HeaderText", Loc.Grid["Header_Dimensions"]);
                    builder3.AddAttribute(150, "SortKeySelector", (Expression<Func<IOrderModel, IComparable?>>)(i => i.Selector("Dimensions", Loc)));
                    builder3.AddAttribute(151, "ItemTemplate", (RenderFragment<IOrderModel>)((IOrderModel i) => (builder4) =>
                    {
                        builder4.OpenComponent<GridItemOrder>(152);
                        builder4.AddAttribute(153, "Model", i);
                        builder4.AddAttribute(154, "Property", "Dimensions");
                        builder4.AddAttribute(155, "DisplayMode", DisplayMode);
                        builder4.CloseComponent();
                    }));
                    builder3.CloseComponent();
                    builder3.AddMarkupContent(156, "\n                        ");

                    builder3.OpenComponent<HxGridColumn<IOrderModel>>(157);
                    builder3.AddAttribute(158, "Id", "Concept");
                    builder3.AddAttribute(159, "HeaderText", Loc.Grid["Header_Concept"]);
                    builder3.AddAttribute(160, "SortKeySelector", (Expression<Func<IOrderModel, IComparable?>>)(i => i.Selector("Concept", Loc)));
                    builder3.AddAttribute(161, "ItemTemplate", (RenderFragment<IOrderModel>)((IOrderModel i) => (builder4) =>
                    {
                        builder4.OpenComponent<GridItemOrder>(162);
                        builder4.AddAttribute(163, "Model", i);
                        builder4.AddAttribute(164, "Property", "Concept");
                        builder4.AddAttribute(165, "DisplayMode", DisplayMode);
                        builder4.CloseComponent();
                    }));
                    builder3.CloseComponent();
                    builder3.AddMarkupContent(166, "\n                        ");

                    builder3.OpenComponent<HxGridColumn<IOrderModel>>(167);
                    builder3.AddAttribute(168, "Id", "Price");
                    builder3.AddAttribute(169, "HeaderText", Loc.Grid["Header_Price"]);
                    builder3.AddAttribute(170, "SortKeySelector", (Expression<Func<IOrderModel, IComparable?>>)(i => i.Selector("Price", Loc)));
                    builder3.AddAttribute(171, "ItemTemplate", (RenderFragment<IOrderModel>)((IOrderModel i) => (builder4) =>
                    {
                        builder4.OpenComponent<GridItemOrder>(172);
                        builder4.AddAttribute(173, "Model", i);
                        builder4.AddAttribute(174, "Property", "Price");
                        builder4.AddAttribute(175, "DisplayMode", DisplayMode);
                        builder4.CloseComponent();
                    }));
                    builder3.CloseComponent();
                    builder3.AddMarkupContent(176, "\n                        ");

                    builder3.OpenComponent<HxGridColumn<IOrderModel>>(177);
                    builder3.AddAttribute(178, "Id", "Quantity");
                    builder3.AddAttribute(179, "HeaderText", Loc.Grid["Header_Quantity"]);
                    builder3.AddAttribute(180, "SortKeySelector", (Expression<Func<IOrderModel, IComparable?>>)(i => i.Selector("Quantity", Loc)));
                    builder3.AddAttribute(181, "ItemTemplate", (RenderFragment<IOrderModel>)((IOrderModel i) => (builder4) =>
                    {
                        builder4.OpenComponent<GridItemOrder>(182);
                        builder4.AddAttribute(183, "Model", i);
                        builder4.AddAttribute(184, "Property", "Quantity");
                        builder4.AddAttribute(185, "DisplayMode", DisplayMode);
                        builder4.CloseComponent();
                    }));
                    builder3.CloseComponent();
                    builder3.AddMarkupContent(186, "\n                        ");

                    builder3.OpenComponent<HxGridColumn<IOrderModel>>(187);
                    builder3.AddAttribute(188, "Id", "Total");
                    builder3.AddAttribute(189, "HeaderText", Loc.Grid["Header_Subtotal"]);
                    builder3.AddAttribute(190, "SortKeySelector", (Expression<Func<IOrderModel, IComparable?>>)(i => i.Selector("Total", Loc)));
                    builder3.AddAttribute(191, "ItemTemplate", (RenderFragment<IOrderModel>)((IOrderModel i) => (builder4) =>
                    {
                        builder4.OpenComponent<GridItemOrder>(192);
                        builder4.AddAttribute(193, "Model", i);
                        builder4.AddAttribute(194, "Property", "Total");
                        builder4.AddAttribute(195, "DisplayMode", DisplayMode);
                        builder4.CloseComponent();
                    }));
                    builder3.CloseComponent();
                    builder3.AddMarkupContent(196, "\n                        ");

                    builder3.OpenComponent<HxGridColumn<IOrderModel>>(197);
                    // The Options column has no SortKeySelector, so it is the one column the user
                    // cannot sort by.
                    builder3.AddAttribute(198, "Id", "Options");
                    builder3.AddAttribute(199, "HeaderText", Loc.Grid["Header_Options"]);

                    builder3.AddAttribute(200, "ItemTemplate", (RenderFragment<IOrderModel>)((IOrderModel i) => (builder4) =>
                    {
                        builder4.OpenComponent<GridOptionsOrder>(201);
                        builder4.AddAttribute(202, "Item", i);
                        builder4.AddAttribute(203, "Settings", Settings);
                        builder4.AddAttribute(204, "ShouldCall", ShouldCall);

                        // Each row's delete and restore callbacks capture that row's item i, so a
                        // click acts on the item in that row. GridOptionsOrder receives Settings
                        // and ShouldCall to decide what it offers.
                        builder4.AddAttribute(205, "DeleteButtonClicked", EventCallback.Factory.Create(this, async () =>
                        {
                            await DeleteItemFromNote(i);
                        }));

                        builder4.AddAttribute(206, "RestoreButtonClicked", EventCallback.Factory.Create(this, async () =>
                        {
                            await RestoreItemToNote(i);
                        }));

                        builder4.CloseComponent();
                    }));
                    builder3.CloseComponent();
                }));
                // Shown when the provider returns no items. It receives the first element of the
                // Query tuple as the search text.
                builder2.AddAttribute(207, "EmptyDataTemplate", (RenderFragment)((builder3) =>
                {
                    builder3.OpenComponent<GridEmpty>(208);
                    builder3.AddAttribute(209, "Settings", Settings);
                    builder3.AddAttribute(210, "SearchQuery", Query.Item1);
                    builder3.CloseComponent();
                }));
                // The captured HxGrid instance is stored in Grid, so other methods can reach the
                // grid.
                builder2.AddComponentReferenceCapture(211, __value => Grid = (HxGrid<IOrderModel>)__value);
                builder2.CloseComponent();
                builder2.CloseElement();
                builder2.AddMarkupContent(212, " \n            ");

                builder2.OpenElement(213, "div");
                builder2.AddAttribute(214, "class", "col-12 col-md-3");
                builder2.OpenElement(215, "div");
                // This is the md-and-up copy of the Extras and Sale Options buttons; below md it
                // is hidden and the pair above the grid is used instead.
                builder2.AddAttribute(216, "class", "d-none d-md-flex justify-content-between");
                builder2.OpenComponent<HxButton>(217);
                builder2.AddAttribute(218, "Settings", Constants.ButtonSettingsMap[ButtonType.Extras]);
                builder2.AddAttribute(219, "Tooltip", Loc.Shared["ButtonExtras_Tooltip"]);

                builder2.AddAttribute(220, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    await OpenExtrasModal();
                }));

                builder2.CloseComponent();
                builder2.AddMarkupContent(221, "\n                        ");
                builder2.OpenComponent<HxButton>(222);
                builder2.AddAttribute(223, "Color", ThemeColor.Primary);
                builder2.AddAttribute(224, "Text", Loc.Form["ButtonSaleOptions_Text"]);
                builder2.AddAttribute(225, "Tooltip", Loc.Form["ButtonSaleOptions_Tooltip"]);

                builder2.AddAttribute(226, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    await _offcanvas.ShowAsync();
                }));

                builder2.CloseComponent();
                builder2.CloseElement();
                builder2.AddMarkupContent(227, "\n                ");

                // This unstyled div wraps all payment and total fields of the side panel. It is
                // closed after the Advance/Balance row, before the action buttons.
                builder2.OpenElement(228, "div");
                builder2.OpenElement(229, "div");
                builder2.AddAttribute(230, "class", "row mt-5 mb-3");
                // Options come from Loc.ToCollection of the PaymentType enum as key/text pairs.
                // The key is stored in Note.PaymentType and the text is displayed.
                builder2.OpenComponent<HxSelect<int?, KeyValuePair<int, string>>>(231);
                builder2.AddAttribute(232, "Label", Loc.Form["Label_PaymentType"]);
                builder2.AddAttribute(233, "Data", Loc.ToCollection<PaymentType>());
                builder2.AddAttribute(234, "ValueSelector", (Func<KeyValuePair<int, string>, int?>)((i) => i.Key));
                builder2.AddAttribute(235, "TextSelector", (Func<KeyValuePair<int, string>, string?>)((i) => i.Value));
                // Nullable false means no empty option is offered, and AutoSort false keeps the
                // collection's own order.
                builder2.AddAttribute(236, "Nullable", false);
                builder2.AddAttribute(237, "AutoSort", false);
                // Outside Grid mode only Administration or Accounting can edit this; in Grid mode
                // it is always enabled. For example, Minimal mode with an Accounting user gives
                // true, Minimal with any other role gives false, and Grid gives true whatever the
                // role.
                builder2.AddAttribute(238, "Enabled", Settings.DisplayMode is not ComponentDisplayMode.Grid ? Settings.UserRole is UserRole.Administration || Settings.UserRole is UserRole.Accounting : true);
                builder2.AddAttribute(239, "Value", Note.PaymentType);
                builder2.AddAttribute<int?>(240, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => Note.PaymentType = __value));
                builder2.AddAttribute(241, "ValueExpression", (Expression<Func<int?>>)(() => Note.PaymentType));
                builder2.CloseComponent();
                builder2.CloseElement();
                builder2.AddMarkupContent(242, "\n                    ");

                builder2.OpenElement(243, "div");
                builder2.AddAttribute(244, "class", "row mb-3");
                builder2.OpenComponent<HxSelect<int?, KeyValuePair<int, string>>>(245);
                builder2.AddAttribute(246, "Label", Loc.Form["Label_BranchOffice"]);
                // Branch office uses the same key/text pattern over the BranchOffice enum, stored
                // in Note.BranchOffice.
                builder2.AddAttribute(247, "Data", Loc.ToCollection<BranchOffice>());
                builder2.AddAttribute(248, "TextSelector", (Func<KeyValuePair<int, string>, string?>)((i) => i.Value));
                builder2.AddAttribute(249, "ValueSelector", (Func<KeyValuePair<int, string>, int?>)((i) => i.Key));
                builder2.AddAttribute(250, "Nullable", false);
                builder2.AddAttribute(251, "AutoSort", false);
                // The "is Administration or Accounting" pattern gives the same result as the two
                // "is" tests joined with || used by the neighbouring fields.
                builder2.AddAttribute(252, "Enabled", Settings.DisplayMode is not ComponentDisplayMode.Grid ? Settings.UserRole is UserRole.Administration or UserRole.Accounting : true);
                builder2.AddAttribute(253, "Value", Note.BranchOffice);
                builder2.AddAttribute<int?>(254, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => Note.BranchOffice = __value));
                builder2.AddAttribute(255, "ValueExpression", (Expression<Func<int?>>)(() => Note.BranchOffice));
                builder2.CloseComponent();
                builder2.CloseElement();

                // The delivery-type row exists only while Note.HasGlassFittings is true. When it
                // is false, frames 256 to 269 are not emitted, and the diff removes the row.
                if (Note.HasGlassFittings)
                {
                    builder2.OpenElement(256, "div");
                    builder2.AddAttribute(257, "class", "row mb-3");
                    builder2.OpenComponent<HxSelect<int?, KeyValuePair<int, string>>>(258);
                    builder2.AddAttribute(259, "Label", Loc.Form["Label_DeliveryType"]);
                    builder2.AddAttribute(260, "Data", Loc.ToCollection<DeliveryType>());
                    builder2.AddAttribute(261, "TextSelector", (Func<KeyValuePair<int, string>, string?>)((i) => i.Value));
                    builder2.AddAttribute(262, "ValueSelector", (Func<KeyValuePair<int, string>, int?>)((i) => i.Key));
                    // Unlike the other selects, delivery type may be left empty. NullText labels
                    // the empty choice, and NullDataText is shown when the collection has no
                    // items.
                    builder2.AddAttribute(263, "Nullable", true);
                    builder2.AddAttribute(264, "AutoSort", false);
                    builder2.AddAttribute(265, "NullText", Loc.Form["Select_NullItem"]);
                    builder2.AddAttribute(266, "NullDataText", Loc.Form["Select_NullData"]);
                    builder2.AddAttribute(267, "Value", Note.DeliveryType);
                    builder2.AddAttribute<int?>(268, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => Note.DeliveryType = __value));
                    builder2.AddAttribute(269, "ValueExpression", (Expression<Func<int?>>)(() => Note.DeliveryType));
                    builder2.CloseComponent();
                    builder2.CloseElement();
                }

                builder2.OpenElement(270, "div");
                builder2.AddAttribute(271, "class", "row mb-3");
                builder2.OpenElement(272, "div");
                builder2.AddAttribute(273, "class", "col-6");
                // Subtotal, Total and Balance are disabled. They display Note values set in code,
                // never typed by the user.
                builder2.OpenComponent<HxInputNumber<float?>>(274);
                builder2.AddAttribute(275, "Label", Loc.Form["Label_Subtotal"]);
                builder2.AddAttribute(276, "InputGroupStartText", "$");
                builder2.AddAttribute(277, "Enabled", false);
                builder2.AddAttribute(278, "Value", Note.Subtotal);
                builder2.AddAttribute<float?>(279, "ValueChanged", EventCallback.Factory.Create<float?>(this, __value => Note.Subtotal = __value));
                builder2.AddAttribute(280, "ValueExpression", (Expression<Func<float?>>)(() => Note.Subtotal));
                builder2.CloseComponent();
                builder2.CloseElement();
                builder2.AddMarkupContent(281, "\n                        ");

                builder2.OpenElement(282, "div");
                builder2.AddAttribute(283, "class", "col-6");
                builder2.OpenComponent<HxInputNumber<float?>>(284);
                builder2.AddAttribute(285, "Label", Loc.Form["Label_Adjustments"]);
                builder2.AddAttribute(286, "InputGroupStartText", "$");
                builder2.AddAttribute(287, "Value", Note.Adjustments);
                // Adjustments go through OnAdjustmentsChanged, not a direct assignment. Whatever
                // that handler does on each change runs before the re-render.
                builder2.AddAttribute<float?>(288, "ValueChanged", EventCallback.Factory.Create<float?>(this, OnAdjustmentsChanged));
                builder2.AddAttribute(289, "ValueExpression", (Expression<Func<float?>>)(() => Note.Adjustments));
                // Same mode and role rule as the payment-type select: always editable in Grid
                // mode, otherwise only for Administration or Accounting.
                builder2.AddAttribute(290, "Enabled", Settings.DisplayMode is not ComponentDisplayMode.Grid ? Settings.UserRole is UserRole.Administration || Settings.UserRole is UserRole.Accounting : true);
                builder2.CloseComponent();
                builder2.CloseElement();
                builder2.CloseElement();
                builder2.AddMarkupContent(291, "\n                    \n                    ");

                builder2.OpenElement(292, "div");
                builder2.AddAttribute(293, "class", "row mb-3");
                builder2.OpenComponent<HxInputNumber<float?>>(294);
                builder2.AddAttribute(295, "Label", Loc.Form["Label_Total"]);
                builder2.AddAttribute(296, "InputGroupStartText", "$");
                // The total is the one money field drawn at large input size.
                builder2.AddAttribute(297, "InputSize", InputSize.Large);
                builder2.AddAttribute(298, "Enabled", false);
                builder2.AddAttribute(299, "Value", Note.Total);
                builder2.AddAttribute<float?>(300, "ValueChanged", EventCallback.Factory.Create<float?>(this, __value => Note.Total = __value));
                builder2.AddAttribute(301, "ValueExpression", (Expression<Func<float?>>)(() => Note.Total));
                builder2.CloseComponent();
                builder2.CloseElement();

                builder2.AddMarkupContent(302, "\n                    ");

                builder2.OpenElement(303, "div");
                builder2.AddAttribute(304, "class", "row mb-3");
                builder2.OpenElement(305, "div");
                builder2.AddAttribute(306, "class", "col-6");
                builder2.OpenComponent<HxInputNumber<float?>>(307);
                builder2.AddAttribute(308, "Label", Loc.Form["Label_Advance"]);
                builder2.AddAttribute(309, "InputGroupStartText", "$");
                builder2.AddAttribute(310, "Value", Note.Advance);
                // Advance changes are routed through OnAdvancedChanged, not a plain setter, and
                // use the same mode and role rule for Enabled.
                builder2.AddAttribute<float?>(311, "ValueChanged", EventCallback.Factory.Create<float?>(this, OnAdvancedChanged));
                builder2.AddAttribute(312, "ValueExpression", (Expression<Func<float?>>)(() => Note.Advance));
                builder2.AddAttribute(313, "Enabled", Settings.DisplayMode is not ComponentDisplayMode.Grid ? Settings.UserRole is UserRole.Administration || Settings.UserRole is UserRole.Accounting : true);
                builder2.CloseComponent();
                builder2.CloseElement();
                builder2.AddMarkupContent(314, "\n                        ");

                builder2.OpenElement(315, "div");
                builder2.AddAttribute(316, "class", "col-6");
                builder2.OpenComponent<HxInputNumber<float?>>(317);
                builder2.AddAttribute(318, "Label", Loc.Form["Label_Balance"]);
                builder2.AddAttribute(319, "InputGroupStartText", "$");
                builder2.AddAttribute(320, "Enabled", false);
                builder2.AddAttribute(321, "Value", Note.Balance);
                builder2.AddAttribute<float?>(322, "ValueChanged", EventCallback.Factory.Create<float?>(this, __value => Note.Balance = __value));
                builder2.AddAttribute(323, "ValueExpression", (Expression<Func<float?>>)(() => Note.Balance));
                builder2.CloseComponent();
                builder2.CloseElement();
                builder2.CloseElement();
                // This closes the unstyled wrapper opened for the payment panel. The action-button
                // row that follows is its sibling.
                builder2.CloseElement();

                builder2.AddMarkupContent(324, "\n                    ");
                builder2.OpenElement(325, "div");
                builder2.AddAttribute(326, "class", "d-flex mt-5 justify-content-between");
                builder2.OpenElement(327, "div");
                builder2.AddAttribute(328, "class", "d-flex gap-2");

                // The Clear button is rendered only in Grid mode. In Minimal mode it is absent
                // from the tree, not just disabled.
                if (Settings.DisplayMode is ComponentDisplayMode.Grid)
                {
                    builder2.OpenComponent<HxButton>(329);
                    builder2.AddAttribute(330, "Settings", Constants.ButtonSettingsMap[ButtonType.Clear]);
                    builder2.AddAttribute(331, "Tooltip", Loc.Shared["ButtonClearNote_Tooltip"]);

                    builder2.AddAttribute(332, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                    {
                        await ClearNote();
                    }));

                    builder2.CloseComponent();
                }

                // Print is rendered in Grid mode or whenever _printEnabled is set. Even when
                // rendered, it stays disabled until ShouldCall is true.
                if (Settings.DisplayMode is ComponentDisplayMode.Grid || _printEnabled)
                {
                    builder2.OpenComponent<HxButton>(333);
                    builder2.AddAttribute(334, "Settings", Constants.ButtonSettingsMap[ButtonType.Print]);
                    builder2.AddAttribute(335, "Tooltip", Loc.Shared["ButtonPrint_Tooltip"]);
                    builder2.AddAttribute(336, "Enabled", ShouldCall);

                    builder2.AddAttribute(337, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                    {
                        await PrintPdf();
                    }));

                    builder2.CloseComponent();
                }

                builder2.CloseElement();

                // && binds tighter than ||, so this reads Grid, or Minimal with Administration, or
                // Minimal with Accounting. Grid with any role shows the submit, Minimal with
                // Accounting shows it, and Minimal with another role, or any other mode, hides it.
                if (Settings.DisplayMode is ComponentDisplayMode.Grid || (Settings.DisplayMode is ComponentDisplayMode.Minimal && Settings.UserRole is UserRole.Administration || Settings.DisplayMode is ComponentDisplayMode.Minimal && Settings.UserRole is UserRole.Accounting))
                {
                    builder2.OpenComponent<HxSubmit>(338);
                    // The resource key is built from the mode: Grid gives "ButtonFinalize_Text",
                    // and otherwise "ButtonUpdateNote_Text". The tooltip key on the next line
                    // follows the same rule with "_Tooltip".
                    builder2.AddAttribute(339, "Text", Loc.Form["Button" + (Settings.DisplayMode is ComponentDisplayMode.Grid ? "Finalize" : "UpdateNote") + "_Text"]);
                    builder2.AddAttribute(340, "Tooltip", Loc.Form["Button" + (Settings.DisplayMode is ComponentDisplayMode.Grid ? "Finalize" : "UpdateNote") + "_Tooltip"]);
                    builder2.AddAttribute(341, "Color", ThemeColor.Danger);
                    builder2.AddAttribute(342, "CssClass", "text-white");
                    // This is the form's submit button, so a click runs validation and then
                    // PostNote through OnValidSubmit. It is disabled while ShouldCall is false.
                    builder2.AddAttribute(343, "Enabled", ShouldCall);
                    builder2.CloseComponent();
                }

                builder2.CloseElement();
                builder2.CloseElement();
                builder2.CloseElement();
            }));

            // These two calls close the note EditForm and the container-fluid div, in that order.
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(344, "\n\n");

            #region CUSTOMERS MODAL
            builder.OpenComponent<HxModal>(345);
            // Each picker modal's title key is the modal type's GetName() plus "_Title", looked up
            // in Loc.Modal.
            builder.AddAttribute(346, "Title", Loc.Modal[ModalComponentType.Customers.GetName() + "_Title"]);
            builder.AddAttribute(347, "Size", ModalSize.Large);

            builder.AddAttribute(348, "BodyTemplate", (RenderFragment)((builder2) =>
            {
                builder2.OpenComponent<Customers>(349);
                // The embedded Customers list runs in Minimal mode. Picking a row raises
                // ItemSelected with a CustomerView, which OnCustomerChanged receives.
                builder2.AddAttribute(350, "DisplayMode", ComponentDisplayMode.Minimal);
                builder2.AddAttribute<CustomerView>(351, "ItemSelected", EventCallback.Factory.Create<CustomerView>(this, OnCustomerChanged));
                builder2.CloseComponent();
            }));

            // ModalCustomers holds this modal instance once rendered. The modal's body is the only
            // place the customer picker appears in this component.
            builder.AddComponentReferenceCapture(352, __value => ModalCustomers = (HxModal)__value);
            builder.CloseComponent();
            #endregion
            builder.AddMarkupContent(353, "\n\n");

            #region EMPLOYEES MODAL
            builder.OpenComponent<HxModal>(354);
            builder.AddAttribute(355, "Title", Loc.Modal[ModalComponentType.Employees.GetName() + "_Title"]);
            builder.AddAttribute(356, "Size", ModalSize.Large);

            builder.AddAttribute(357, "BodyTemplate", (RenderFragment)((builder2) =>
            {
                // Employees mirrors the customer picker: Minimal mode, with its selection
                // delivered as an EmployeeView to OnEmployeeChanged and the modal captured into
                // ModalEmployees.
                builder2.OpenComponent<Employees>(358);
                builder2.AddAttribute(359, "DisplayMode", ComponentDisplayMode.Minimal);
                builder2.AddAttribute<EmployeeView>(360, "ItemSelected", EventCallback.Factory.Create<EmployeeView>(this, OnEmployeeChanged));
                builder2.CloseComponent();
            }));

            builder.AddComponentReferenceCapture(361, __value => ModalEmployees = (HxModal)__value);
            builder.CloseComponent();
            #endregion
            builder.AddMarkupContent(362, "\n\n");

            #region EXTRAS MODAL
            builder.OpenComponent<HxModal>(363);
            builder.AddAttribute(364, "Title", Loc.Modal[ModalComponentType.Extras.GetName() + "_Title"]);
            // The extras modal has no header close button. Its footer offers a single Accept
            // submit.
            builder.AddAttribute(365, "ShowCloseButton", false);

            builder.AddAttribute(366, "BodyTemplate", (RenderFragment)((builder2) =>
            {
                // A second EditForm over the same Note, separate from the main one. Its valid
                // submit runs SavePriority, not PostNote, so only the priority group is saved from
                // here.
                builder2.OpenComponent<EditForm>(367);
                builder2.AddAttribute(368, "Model", Note);
                // EditFormAttributes2 supplies extra HTML attributes for this form element.
                builder2.AddAttribute(369, "AdditionalAttributes", EditFormAttributes2);

                builder2.AddAttribute<EditContext>(370, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, async () =>
                {
                    await SavePriority();
                }));

                builder2.AddAttribute(371, "ChildContent", (RenderFragment<EditContext?>)((context) => (builder3) =>
                {
                    builder3.OpenComponent<FluentValidationValidator>(372);
                    // The Priority variant of NoteValidator checks this form, while the main form
                    // uses the All variant.
                    builder3.AddAttribute(373, "Validator", new NoteValidator(Loc, NoteValidatorType.Priority));
                    builder3.AddAttribute(374, "DisableAssemblyScanning", true);
                    builder3.CloseComponent();
                    builder3.AddMarkupContent(375, "\n            ");
                    builder3.OpenElement(376, "div");
                    builder3.AddAttribute(377, "class", "row");
                    builder3.OpenComponent<HxInputTextArea>(378);
                    builder3.AddAttribute(379, "Label", Loc.Form["Label_PriorityAnnotations"]);
                    // The annotations text area is always enabled, whatever the mode or role.
                    builder3.AddAttribute(380, "Enabled", true);
                    builder3.AddAttribute(381, "Value", Note.PriorityAnnotations);
                    builder3.AddAttribute<string>(382, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => Note.PriorityAnnotations = __value));
                    builder3.AddAttribute(383, "ValueExpression", (Expression<Func<string>>)(() => Note.PriorityAnnotations));
                    builder3.CloseComponent();
                    builder3.CloseElement();
                    builder3.AddMarkupContent(384, "\n            ");

                    builder3.OpenElement(385, "div");
                    builder3.AddAttribute(386, "class", "row");
                    builder3.OpenElement(387, "div");
                    builder3.AddAttribute(388, "class", "col-6");

                    builder3.OpenComponent<HxSelect<int?, KeyValuePair<int, string>>>(389);
                    builder3.AddAttribute(390, "Label", Loc.Form["Label_Priority"]);
                    builder3.AddAttribute(391, "Data", Loc.ToCollection<PriorityType>());
                    builder3.AddAttribute(392, "Value", Note.Priority);
                    // Priority changes go through OnPriorityChanged instead of a plain setter. The
                    // High-only fields below read Note.Priority when they render, so this
                    // handler decides what they see.
                    builder3.AddAttribute<int?>(393, "ValueChanged", EventCallback.Factory.Create<int?>(this, OnPriorityChanged));
                    builder3.AddAttribute(394, "ValueExpression", (Expression<Func<int?>>)(() => Note.Priority));
                    builder3.AddAttribute(395, "ValueSelector", (Func<KeyValuePair<int, string>, int?>)((i) => i.Key));
                    builder3.AddAttribute(396, "TextSelector", (Func<KeyValuePair<int, string>, string?>)((i) => i.Value));
                    builder3.AddAttribute(397, "Nullable", false);
                    builder3.AddAttribute(398, "AutoSort", false);
                    // The priority select follows the usual rule: always editable in Grid mode,
                    // otherwise only for Administration or Accounting.
                    builder3.AddAttribute(399, "Enabled", Settings.DisplayMode is not ComponentDisplayMode.Grid ? Settings.UserRole is UserRole.Administration || Settings.UserRole is UserRole.Accounting : true);
                    builder3.CloseComponent();
                    builder3.CloseElement();
                    builder3.AddMarkupContent(400, "\n                ");
                    builder3.OpenElement(401, "div");
                    builder3.AddAttribute(402, "class", "col-6");

                    builder3.OpenComponent<HxInputNumber<float?>>(403);
                    builder3.AddAttribute(404, "Label", Loc.Form["Label_PriorityPayment"]);
                    builder3.AddAttribute(405, "InputGroupStartText", "$");
                    // The priority payment, date and hour fields unlock only when the priority is
                    // High, the paid one. Then the role or mode rule also applies. Unlike the other fields,
                    // Grid mode is one alternative inside the && rather than the ternary's true
                    // branch, so Grid mode still needs High.
                    builder3.AddAttribute(406, "Enabled", Note.Priority == (int)PriorityType.High && (Settings.DisplayMode is ComponentDisplayMode.Grid || Settings.UserRole is UserRole.Administration || Settings.UserRole is UserRole.Accounting));
                    builder3.AddAttribute(407, "Value", Note.PriorityPayment);
                    builder3.AddAttribute<float?>(408, "ValueChanged", EventCallback.Factory.Create<float?>(this, __value => Note.PriorityPayment = __value));
                    builder3.AddAttribute(409, "ValueExpression", (Expression<Func<float?>>)(() => Note.PriorityPayment));
                    builder3.CloseComponent();
                    builder3.CloseElement();
                    builder3.CloseElement();
                    builder3.AddMarkupContent(410, "\n            ");
                    builder3.OpenElement(411, "div");
                    builder3.AddAttribute(412, "class", "row");
                    builder3.OpenElement(413, "div");
                    builder3.AddAttribute(414, "class", "col-6");

                    builder3.OpenComponent<HxInputDate<DateTime?>>(415);
                    builder3.AddAttribute(416, "Label", Loc.Form["Label_PriorityDate"]);
                    builder3.AddAttribute(417, "Autocomplete", false);
                    // AllowClear is false, so once a priority date is chosen it can be changed but
                    // not cleared from this input.
                    builder3.AddAttribute(418, "AllowClear", false);
                    // Same High-priority gate as the payment field. With Priority set to High,
                    // Minimal mode and an Accounting user, it is enabled. With any other priority,
                    // it is disabled even in Grid mode.
                    builder3.AddAttribute(419, "Enabled", Note.Priority == (int)PriorityType.High && (Settings.DisplayMode is ComponentDisplayMode.Grid || Settings.UserRole is UserRole.Administration || Settings.UserRole is UserRole.Accounting));
                    builder3.AddAttribute(420, "Value", Note.PriorityDate);
                    builder3.AddAttribute<DateTime?>(421, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, __value => Note.PriorityDate = __value));
                    builder3.AddAttribute(422, "ValueExpression", (Expression<Func<DateTime?>>)(() => Note.PriorityDate));
                    builder3.CloseComponent();
                    builder3.CloseElement();
                    builder3.AddMarkupContent(423, "\n                ");

                    builder3.OpenElement(424, "div");
                    builder3.AddAttribute(425, "class", "col-6");
                    builder3.OpenComponent<HxInputText>(426);
                    builder3.AddAttribute(427, "Label", Loc.Form["Label_PriorityHour"]);
                    builder3.AddAttribute(428, "Enabled", Note.Priority == (int)PriorityType.High && (Settings.DisplayMode is ComponentDisplayMode.Grid || Settings.UserRole is UserRole.Administration || Settings.UserRole is UserRole.Accounting));
                    builder3.AddAttribute(429, "Value", Note.PriorityHour);
                    builder3.AddAttribute<string?>(430, "ValueChanged", EventCallback.Factory.Create<string?>(this, __value => Note.PriorityHour = __value));
                    builder3.AddAttribute(431, "ValueExpression", (Expression<Func<string?>>)(() => Note.PriorityHour));
                    builder3.CloseComponent();
                    builder3.CloseElement();
                    builder3.CloseElement();
                    builder3.AddMarkupContent(432, "\n            ");
                    builder3.OpenElement(433, "div");
                    builder3.AddAttribute(434, "class", "row");

                    builder3.OpenComponent<HxInputNumber<float?>>(435);
                    builder3.AddAttribute(436, "Label", Loc.Form["Label_Freight"]);
                    builder3.AddAttribute(437, "InputGroupStartText", "$");
                    // Freight is gated only by mode and role, not by priority. In Grid mode it is
                    // always editable.
                    builder3.AddAttribute(438, "Enabled", Settings.DisplayMode is not ComponentDisplayMode.Grid ? Settings.UserRole is UserRole.Administration || Settings.UserRole is UserRole.Accounting : true);
                    builder3.AddAttribute(439, "Value", Note.Freight);
                    builder3.AddAttribute<float?>(440, "ValueChanged", EventCallback.Factory.Create<float?>(this, __value => Note.Freight = __value));
                    builder3.AddAttribute(441, "ValueExpression", (Expression<Func<float?>>)(() => Note.Freight));
                    builder3.CloseComponent();
                    builder3.CloseElement();
                }));
                builder2.CloseComponent();
            }));

            builder.AddAttribute(442, "FooterTemplate", (RenderFragment)((builder2) =>
            {
                // The Accept button sits in the modal footer, outside the EditForm. It reaches the
                // form through FormId rather than by being nested inside it, and submitting runs
                // validation and then SavePriority.
                builder2.OpenComponent<HxSubmit>(443);
                builder2.AddAttribute(444, "Text", Loc.Shared["ButtonAccept_Text"]);
                builder2.AddAttribute(445, "Color", ThemeColor.Primary);
                builder2.AddAttribute(446, "FormId", "YadykUHBvQiKZVxlEEVd");
                builder2.CloseComponent();
            }));

            builder.AddComponentReferenceCapture(447, __value => ModalExtras = (HxModal)__value);
            builder.CloseComponent();
            #endregion
            builder.AddMarkupContent(448, "\n\n");

            #region GLASS FITTINGS MODAL
            builder.OpenComponent<HxModal>(449);
            builder.AddAttribute(450, "Title", Loc.Modal[ModalComponentType.GlassFittings.GetName() + "_Title"]);
            builder.AddAttribute(451, "Size", ModalSize.Large);

            builder.AddAttribute(452, "BodyTemplate", (RenderFragment)((builder2) =>
            {
                // The glass-fittings picker runs in Minimal mode, and its selection goes to
                // OnGlassFittingChanged as a GlassFittingView. The modal is captured into
                // ModalGlassFittings.
                builder2.OpenComponent<GlassFittings>(453);
                builder2.AddAttribute(454, "DisplayMode", ComponentDisplayMode.Minimal);
                builder2.AddAttribute<GlassFittingView>(455, "ItemSelected", EventCallback.Factory.Create<GlassFittingView>(this, OnGlassFittingChanged));
                builder2.CloseComponent();
            }));

            builder.AddComponentReferenceCapture(456, __value => ModalGlassFittings = (HxModal)__value);
            builder.CloseComponent();
            #endregion
            builder.AddMarkupContent(457, "\n\n");

            #region GLASS SHEETS MODAL
            builder.OpenComponent<HxModal>(458);
            builder.AddAttribute(459, "Title", Loc.Modal[ModalComponentType.GlassSheets.GetName() + "_Title"]);
            builder.AddAttribute(460, "Size", ModalSize.Large);

            builder.AddAttribute(461, "BodyTemplate", (RenderFragment)((builder2) =>
            {
                // The glass-sheets picker is set up the same way, handing a GlassSheetView to
                // OnGlassSheetChanged and captured into ModalGlassSheets.
                builder2.OpenComponent<GlassSheets>(462);
                builder2.AddAttribute(463, "DisplayMode", ComponentDisplayMode.Minimal);
                builder2.AddAttribute<GlassSheetView>(464, "ItemSelected", EventCallback.Factory.Create<GlassSheetView>(this, OnGlassSheetChanged));
                builder2.CloseComponent();
            }));

            builder.AddComponentReferenceCapture(465, __value => ModalGlassSheets = (HxModal)__value);
            builder.CloseComponent();
            #endregion
            builder.AddMarkupContent(466, "\n\n");


            #region QUICK VIEW MODAL

            builder.OpenComponent<HxModal>(467);
            // The title is looked up under "QuickView_Title" with MinimalConcept() as its format
            // argument. The glass-fitting and glass-sheet quick views pass a Component value to
            // MinimalConcept instead.
            builder.AddAttribute(468, "Title", Loc.Modal["QuickView_Title", MinimalConcept()]);
            builder.AddAttribute(469, "ShowCloseButton", false);
            // Closing the quick view, by any route, sets ModelItem to null, which also clears the
            // grid's selected item through the binding on SelectedDataItem.
            builder.AddAttribute(470, "OnClosed", EventCallback.Factory.Create(this, () => ModelItem = null));

            builder.AddAttribute(471, "BodyTemplate", (RenderFragment)((builder2) =>
            {
                builder2.OpenComponent<EditForm>(472);
                // EditForm needs a non-null Model, so ModelItem must be set before this body is
                // rendered.
                builder2.AddAttribute(473, "Model", ModelItem);
                builder2.AddAttribute(474, "AdditionalAttributes", EditFormAttributes3);

                // OnSubmit is used, not OnValidSubmit, and the form has no validator. A submit
                // therefore always runs: it hides the modal and raises OrderSelected with the
                // current ModelItem.
                builder2.AddAttribute<EditContext>(475, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, async () =>
                {
                    await ModalQuickView.HideAsync();
                    await OrderSelected.InvokeAsync(ModelItem);
                }));

                builder2.AddAttribute(476, "ChildContent", (RenderFragment<EditContext?>)((context) => (builder3) =>
                {
                    // The body shows no inputs, only the item's Specifications text. The
                    // null-conditional yields no content when ModelItem is null, and AddContent
                    // with a string renders text, not markup.
                    builder3.AddContent(477, ModelItem?.Specifications(Loc, ListService, true, LineBreak.Empty));
                }));
                builder2.CloseComponent();
            }));

            builder.AddAttribute(478, "FooterTemplate", (RenderFragment)((builder2) =>
            {
                // The footer's submit button targets the form by FormId. Its Cancel button only
                // hides the modal, and the OnClosed handler then clears ModelItem.
                builder2.OpenComponent<QuickViewModalFooter>(479);
                builder2.AddAttribute(480, "FormId", "OHCLSRqQYZWtQUOQTCPP");
                builder2.AddAttribute(481, "SubmitButtonText", Loc.Shared["ButtonUpdate_Text"]);
                builder2.AddAttribute(482, "CancelButtonText", Loc.Shared["ButtonCancel_Text"]);
                builder2.AddAttribute(483, "ShouldCall", ShouldCall);

                builder2.AddAttribute(484, "CancelButtonClicked", EventCallback.Factory.Create(this, async () =>
                {
                    await ModalQuickView.HideAsync();
                }));

                builder2.AddAttribute(485, "HasHelp", true);
                // IsEditable is read from ModelItem directly, without the null check used in the
                // body.
                builder2.AddAttribute(486, "IsEditable", ModelItem.IsEditable);
                builder2.CloseComponent();
            }));

            builder.AddComponentReferenceCapture(487, __value => ModalQuickView = (HxModal)__value);
            builder.CloseComponent();

            builder.AddMarkupContent(488, "\n\n");

            builder.OpenComponent<HxModal>(489);
            // The glass-fitting quick view edits _orderGlassFitting, not ModelItem, yet its
            // OnClosed still resets ModelItem.
            builder.AddAttribute(490, "Title", Loc.Modal["QuickView_Title", MinimalConcept(Component.GlassFittings)]);
            builder.AddAttribute(491, "ShowCloseButton", false);
            builder.AddAttribute(492, "OnClosed", EventCallback.Factory.Create(this, () => ModelItem = null));

            builder.AddAttribute(493, "BodyTemplate", (RenderFragment)((builder2) =>
            {
                builder2.OpenComponent<EditForm>(494);
                builder2.AddAttribute(495, "Model", _orderGlassFitting);

                // A valid submit saves through SaveGlassFitting. Validation here comes from
                // DataAnnotationsValidator, meaning data-annotation attributes on the model's
                // type, not a FluentValidation class.
                builder2.AddAttribute(496, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, async () =>
                {
                    await SaveGlassFitting();
                }));

                builder2.AddAttribute(497, "AdditionalAttributes", EditFormAttributes);

                builder2.AddAttribute(498, "ChildContent", (RenderFragment<EditContext?>)((context) => (builder3) =>
                {
                    builder3.OpenComponent<DataAnnotationsValidator>(499);
                    builder3.CloseComponent();
                    builder3.AddMarkupContent(500, "\n            ");

                    builder3.OpenElement(501, "div");
                    builder3.AddAttribute(502, "class", "row");
                    builder3.OpenElement(503, "div");
                    builder3.AddAttribute(504, "class", "col-4");
                    builder3.OpenComponent<HxInputText>(505);
                    builder3.AddAttribute(506, "Label", Loc.Form["Label_Key"]);
                    builder3.AddAttribute(507, "Enabled", false);
                    // Key and Name are read through the nested GlassFitting object and are
                    // displayed read-only.
                    builder3.AddAttribute(508, "Value", _orderGlassFitting.GlassFitting.Key);
                    builder3.AddAttribute<string?>(509, "ValueChanged", EventCallback.Factory.Create<string?>(this, __value => _orderGlassFitting.GlassFitting.Key = __value));
                    builder3.AddAttribute(510, "ValueExpression", (Expression<Func<string?>>)(() => _orderGlassFitting.GlassFitting.Key));
                    builder3.CloseComponent();
                    builder3.CloseElement();
                    builder3.AddMarkupContent(511, "\n                ");

                    builder3.OpenElement(512, "div");
                    builder3.AddAttribute(513, "class", "col-8");
                    builder3.OpenComponent<HxInputText>(514);
                    builder3.AddAttribute(515, "Label", Loc.Form["Label_Name"]);
                    builder3.AddAttribute(516, "Enabled", false);
                    builder3.AddAttribute(517, "Value", _orderGlassFitting.GlassFitting.Name);
                    builder3.AddAttribute<string?>(518, "ValueChanged", EventCallback.Factory.Create<string?>(this, __value => _orderGlassFitting.GlassFitting.Name = __value));
                    builder3.AddAttribute(519, "ValueExpression", (Expression<Func<string?>>)(() => _orderGlassFitting.GlassFitting.Name));
                    builder3.CloseComponent();
                    builder3.CloseElement();
                    builder3.CloseElement();
                    builder3.AddMarkupContent(520, "\n            ");
                    builder3.OpenElement(521, "div");
                    builder3.AddAttribute(522, "class", "row");
                    builder3.OpenElement(523, "div");
                    builder3.AddAttribute(524, "class", "col-8");
                    // The price type is a non-nullable int select over the GlassFittingPriceType
                    // enum, so a value is always selected.
                    builder3.OpenComponent<HxSelect<int, KeyValuePair<int, string>>>(525);
                    builder3.AddAttribute(526, "Label", Loc.Form["Label_PriceType"]);
                    builder3.AddAttribute(527, "Data", Loc.ToCollection<GlassFittingPriceType>());
                    builder3.AddAttribute(528, "ValueSelector", (Func<KeyValuePair<int, string>, int>)((i) => i.Key));
                    builder3.AddAttribute(529, "TextSelector", (Func<KeyValuePair<int, string>, string?>)((i) => i.Value));
                    builder3.AddAttribute(530, "Nullable", false);
                    builder3.AddAttribute(531, "AutoSort", false);
                    // The price type and quantity are editable only while
                    // _orderGlassFitting.IsEditable is true, and the footer receives the same
                    // flag.
                    builder3.AddAttribute(532, "Enabled", _orderGlassFitting.IsEditable);
                    builder3.AddAttribute(533, "Value", _orderGlassFitting.PriceType);
                    builder3.AddAttribute<int>(534, "ValueChanged", EventCallback.Factory.Create<int>(this, __value => _orderGlassFitting.PriceType = __value));
                    builder3.AddAttribute(535, "ValueExpression", (Expression<Func<int>>)(() => _orderGlassFitting.PriceType));
                    builder3.CloseComponent();
                    builder3.CloseElement();
                    builder3.AddMarkupContent(536, "\n                ");

                    builder3.OpenElement(537, "div");
                    builder3.AddAttribute(538, "class", "col-4");
                    builder3.OpenComponent<HxInputNumber<int?>>(539);
                    builder3.AddAttribute(540, "Label", Loc.Form["Label_Quantity"]);
                    builder3.AddAttribute(541, "Enabled", _orderGlassFitting.IsEditable);
                    builder3.AddAttribute(542, "Value", _orderGlassFitting.Quantity);
                    builder3.AddAttribute<int?>(543, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => _orderGlassFitting.Quantity = __value));
                    builder3.AddAttribute(544, "ValueExpression", (Expression<Func<int?>>)(() => _orderGlassFitting.Quantity));
                    builder3.CloseComponent();
                    builder3.CloseElement();
                    builder3.CloseElement();
                }));
                builder2.CloseComponent();
            }));

            builder.AddAttribute(545, "FooterTemplate", (RenderFragment)((builder2) =>
            {
                builder2.OpenComponent<QuickViewModalFooter>(546);
                builder2.AddAttribute(547, "FormId", "EnTEtermiKAdINdWInCE");
                builder2.AddAttribute(548, "SubmitButtonText", Loc.Shared["ButtonAccept_Text"]);
                builder2.AddAttribute(549, "CancelButtonText", Loc.Shared["ButtonCancel_Text"]);
                builder2.AddAttribute(550, "ShouldCall", ShouldCall);

                builder2.AddAttribute(551, "CancelButtonClicked", EventCallback.Factory.Create(this, async () =>
                {
                    await ModalGlassFittingQuickView.HideAsync();
                }));

                builder2.AddAttribute(552, "HasHelp", true);
                builder2.AddAttribute(553, "IsEditable", _orderGlassFitting.IsEditable);
                builder2.CloseComponent();
            }));

            builder.AddComponentReferenceCapture(554, __value => ModalGlassFittingQuickView = (HxModal)__value);
            builder.CloseComponent();

            builder.AddMarkupContent(555, "\n\n");

            builder.OpenComponent<HxModal>(556);
            // The glass-sheet quick view follows the same shape, over _orderGlassSheet.
            // SaveGlassSheet runs on a valid submit.
            builder.AddAttribute(557, "Title", Loc.Modal["QuickView_Title", MinimalConcept(Component.GlassSheets)]);
            builder.AddAttribute(558, "ShowCloseButton", false);
            builder.AddAttribute(559, "OnClosed", EventCallback.Factory.Create(this, () => ModelItem = null));

            builder.AddAttribute(560, "BodyTemplate", (RenderFragment)((builder2) =>
            {
                builder2.OpenComponent<EditForm>(561);
                builder2.AddAttribute(562, "Model", _orderGlassSheet);

                builder2.AddAttribute(563, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, async () =>
                {
                    await SaveGlassSheet();
                }));

                // This form takes its attributes from EditFormAttributes2, the same set given to
                // the extras form.
                builder2.AddAttribute(564, "AdditionalAttributes", EditFormAttributes2);
                builder2.AddAttribute(565, "ChildContent", (RenderFragment<EditContext?>)((context) => (builder3) =>
                {
                    builder3.OpenComponent<DataAnnotationsValidator>(566);
                    builder3.CloseComponent();
                    builder3.AddMarkupContent(567, "\n            ");

                    builder3.OpenElement(568, "div");
                    builder3.AddAttribute(569, "class", "row");
                    builder3.OpenElement(570, "div");
                    builder3.AddAttribute(571, "class", "col-6");
                    builder3.OpenComponent<HxInputText>(572);
                    builder3.AddAttribute(573, "Label", Loc.Form["Label_Specs"]);
                    builder3.AddAttribute(574, "Enabled", false);
                    // Specs and Dimensions are shown read-only. Quantity is the only field here
                    // that IsEditable can unlock.
                    builder3.AddAttribute(575, "Value", _orderGlassSheet.Specs);
                    builder3.AddAttribute<string?>(576, "ValueChanged", EventCallback.Factory.Create<string?>(this, __value => _orderGlassSheet.Specs = __value));
                    builder3.AddAttribute(577, "ValueExpression", (Expression<Func<string?>>)(() => _orderGlassSheet.Specs));
                    builder3.CloseComponent();
                    builder3.CloseElement();
                    builder3.AddMarkupContent(578, "\n                ");

                    builder3.OpenElement(579, "div");
                    builder3.AddAttribute(580, "class", "col-6");
                    builder3.OpenComponent<HxInputText>(581);
                    builder3.AddAttribute(582, "Label", Loc.Form["Label_Dimensions"]);
                    builder3.AddAttribute(583, "Enabled", false);
                    builder3.AddAttribute(584, "Value", _orderGlassSheet.Dimensions);
                    builder3.AddAttribute<string?>(585, "ValueChanged", EventCallback.Factory.Create<string?>(this, __value => _orderGlassSheet.Dimensions = __value));
                    builder3.AddAttribute(586, "ValueExpression", (Expression<Func<string?>>)(() => _orderGlassSheet.Dimensions));
                    builder3.CloseComponent();
                    builder3.CloseElement();
                    builder3.CloseElement();
                    builder3.AddMarkupContent(587, "\n            ");
                    builder3.OpenElement(588, "div");
                    builder3.AddAttribute(589, "class", "row");
                    builder3.OpenElement(590, "div");
                    builder3.AddAttribute(591, "class", "col-4");
                    builder3.OpenComponent<HxInputNumber<int?>>(592);
                    builder3.AddAttribute(593, "Label", Loc.Form["Label_Quantity"]);
                    builder3.AddAttribute(594, "Enabled", _orderGlassSheet.IsEditable);
                    builder3.AddAttribute(595, "Value", _orderGlassSheet.Quantity);
                    builder3.AddAttribute<int?>(596, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => _orderGlassSheet.Quantity = __value));
                    builder3.AddAttribute(597, "ValueExpression", (Expression<Func<int?>>)(() => _orderGlassSheet.Quantity));
                    builder3.CloseComponent();
                    builder3.CloseElement();
                    builder3.CloseElement();
                }));
                builder2.CloseComponent();
            }));

            builder.AddAttribute(598, "FooterTemplate", (RenderFragment)((builder2) =>
            {
                builder2.OpenComponent<QuickViewModalFooter>(599);
                // This footer's FormId string is the same one used by the extras modal's Accept
                // button.
                builder2.AddAttribute(600, "FormId", "YadykUHBvQiKZVxlEEVd");
                builder2.AddAttribute(601, "SubmitButtonText", Loc.Shared["ButtonAccept_Text"]);
                builder2.AddAttribute(602, "CancelButtonText", Loc.Shared["ButtonCancel_Text"]);
                builder2.AddAttribute(603, "ShouldCall", ShouldCall);

                builder2.AddAttribute(604, "CancelButtonClicked", EventCallback.Factory.Create(this, async () =>
                {
                    await ModalGlassSheetQuickView.HideAsync();
                }));

                builder2.AddAttribute(605, "HasHelp", true);
                builder2.AddAttribute(606, "IsEditable", _orderGlassSheet.IsEditable);
                builder2.CloseComponent();
            }));

            builder.AddComponentReferenceCapture(607, __value => ModalGlassSheetQuickView = (HxModal)__value);
            builder.CloseComponent();

            #endregion
            builder.AddMarkupContent(608, "\n\n");

            #region System Generator Modal
            builder.OpenComponent<HxModal>(609);
            // The header close button is hidden here as well.
            builder.AddAttribute(610, "Title", Loc.Modal["SystemGenerator_Title"]);
            builder.AddAttribute(611, "ShowCloseButton", false);
            // The body comes from SystemGeneratorContent. The capture uses number 627, so
            // 613–626 stay free for frames that template may emit.
            builder.AddAttribute(612, "BodyTemplate", (RenderFragment)SystemGeneratorContent);
            builder.AddComponentReferenceCapture(627, __value => _modalSystemGenerator = (HxModal)__value);
            builder.CloseComponent();
            #endregion

            builder.AddMarkupContent(628, "\n\n");

            #region SALE OPTIONS
            // The sale-options offcanvas is opened by either Sale Options button through
            // _offcanvas.ShowAsync.
            builder.OpenComponent<HxOffcanvas>(629);
            builder.AddAttribute(630, "Title", Loc.Filter["Header_SaleOptions"]);
            builder.AddAttribute(631, "Size", OffcanvasSize.Small);
            // The body is laid out as a column with a small margin and gap between the option
            // rows.
            builder.AddAttribute(632, "BodyCssClass", "d-flex flex-column m-2 gap-2");

            builder.AddAttribute(633, "BodyTemplate", (RenderFragment)((builder2) =>
            {
                builder2.OpenElement(634, "div");
                builder2.AddAttribute(635, "class", "row");
                builder2.OpenComponent<HxButton>(636);
                builder2.AddAttribute(637, "Settings", Constants.ButtonSettingsMap[ButtonType.SaleOption]);
                builder2.AddAttribute(638, "Text", Loc.Shared["ButtonCutToSize_Text"]);

                builder2.AddAttribute(639, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // Each option button differs only in the integer passed to
                    // OnSaleOptionChanged. The integers run 0 to 4 in display order: cut to size,
                    // tempered, glass fittings, glasses, templates. Reordering the buttons without
                    // keeping these values changes what each one triggers.
                    await OnSaleOptionChanged(0);
                }));

                builder2.CloseComponent();
                builder2.CloseElement();
                builder2.AddMarkupContent(640, "\n        ");
                builder2.OpenElement(641, "div");
                builder2.AddAttribute(642, "class", "row");
                builder2.OpenComponent<HxButton>(643);
                builder2.AddAttribute(644, "Settings", Constants.ButtonSettingsMap[ButtonType.SaleOption]);
                builder2.AddAttribute(645, "Text", Loc.Shared["ButtonTempered_Text"]);

                builder2.AddAttribute(646, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    await OnSaleOptionChanged(1);
                }));

                builder2.CloseComponent();
                builder2.CloseElement();
                builder2.AddMarkupContent(647, "\n        ");
                builder2.OpenElement(648, "div");
                builder2.AddAttribute(649, "class", "row");
                builder2.OpenComponent<HxButton>(650);
                builder2.AddAttribute(651, "Settings", Constants.ButtonSettingsMap[ButtonType.SaleOption]);
                builder2.AddAttribute(652, "Text", Loc.Shared["ButtonGlassFittings_Text"]);

                builder2.AddAttribute(653, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    await OnSaleOptionChanged(2);
                }));

                builder2.CloseComponent();
                builder2.CloseElement();
                builder2.AddMarkupContent(654, "\n        ");
                builder2.OpenElement(655, "div");
                builder2.AddAttribute(656, "class", "row");
                builder2.OpenComponent<HxButton>(657);
                builder2.AddAttribute(658, "Settings", Constants.ButtonSettingsMap[ButtonType.SaleOption]);
                builder2.AddAttribute(659, "Text", Loc.Shared["ButtonGlasses_Text"]);

                builder2.AddAttribute(660, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    await OnSaleOptionChanged(3);
                }));

                builder2.CloseComponent();
                builder2.CloseElement();
                builder2.AddMarkupContent(661, "\n        ");
                builder2.OpenElement(662, "div");
                builder2.AddAttribute(663, "class", "row");
                builder2.OpenComponent<HxButton>(664);
                builder2.AddAttribute(665, "Settings", Constants.ButtonSettingsMap[ButtonType.SaleOption]);
                builder2.AddAttribute(666, "Text", Loc.Shared["ButtonTemplates_Text"]);

                builder2.AddAttribute(667, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    await OnSaleOptionChanged(4);
                }));

                builder2.CloseComponent();
                builder2.CloseElement();
            }));

            builder.AddComponentReferenceCapture(668, __value => _offcanvas = (HxOffcanvas)__value);
            builder.CloseComponent();
            #endregion
            builder.AddMarkupContent(669, "\n\n");

            #region GRID DIALOG
            // GridDialog receives the current ModelItem, GridDialogType and Settings as parameters
            // on every render. The instance is stored in GridDialog for later calls.
            builder.OpenComponent<GridDialog<IOrderModel>>(670);
            builder.AddAttribute(671, "Item", ModelItem);
            builder.AddAttribute(672, "Type", GridDialogType);
            builder.AddAttribute(673, "Settings", Settings);
            builder.AddComponentReferenceCapture(674, __value => GridDialog = (GridDialog<IOrderModel>)__value);
            builder.CloseComponent();
            #endregion
            builder.AddMarkupContent(675, "\n\n");

            #region PRINT DIALOG
            builder.OpenComponent<PrintDialog>(676);
            // The viewer (Minimal) prints a saved note; the control prints a quotation or saves first.
            builder.AddAttribute(677, "PrintMode", DisplayMode == ComponentDisplayMode.Minimal ? PrintMode.SaleViewer : PrintMode.SalesControl);
            // The PrintDialog instance is kept in the PrintDialog field.
            builder.AddComponentReferenceCapture(678, __value => PrintDialog = (PrintDialog)__value);
            builder.CloseComponent();
            #endregion
        }
        #endregion
    }
}
