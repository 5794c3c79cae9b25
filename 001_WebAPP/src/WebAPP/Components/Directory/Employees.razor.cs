/*
 * Renders the employee directory screen as a hand-built Blazor render tree: a header with search,
 * page-size, add and print controls, a paged HxGrid of EmployeeView rows, a modal edit form bound
 * to an Employee, a grid dialog and a print dialog. All state and handlers it wires up (Settings,
 * Query, ItemsPerPage, GridState, ModelItem, ModalType, ViewItem, Save, OpenModal and the row
 * actions) are inherited from GridComponent, so this class only decides layout and binding. Header
 * events and grid state changes flow back into those inherited members, and the grid pulls its
 * rows through ViewDataProvider. Component references are captured into inherited fields so the
 * base can drive the grid, modal and dialogs, but those fields stay unset until the first render
 * has completed.
 */
using System;
using System.Linq.Expressions;
using Data.Models;
using Data.Views;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Shared.DialogTemplates;
using WebApp.Shared.GridTemplates;
using WebApp.Shared.ModalTemplates;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using Employee = Data.Models.Employee;


namespace WebApp.Components.Directory
{
    /// <summary>
    /// The first type argument is the read-only row shape shown in the grid and dialogs; the second
    /// is the model edited in the modal form.
    /// </summary>
    public class Employees : GridComponent<EmployeeView, Data.Models.Employee>
    {
        /// <summary>
        /// Sequence numbers are fixed literals that stay unique across this method and the
        /// fragments it uses (columns use 19–83, the form uses 100–204). Blazor diffs by these
        /// numbers, so new elements need new unused literals rather than computed values.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridHeader>(0);
            builder.AddAttribute(1, "Settings", Settings);
            builder.AddAttribute(2, "DisplayMode", DisplayMode);
            builder.AddAttribute(3, "ShouldCall", ShouldCall);
            // The query arrives as a pair of strings; its first item is later shown as the search
            // text when the grid has no rows.
            builder.AddAttribute(4, "Query", EventCallback.Factory.Create<(string, string)>(this, OnQueryChanged));
            builder.AddAttribute(5, "ItemsPerPage", ItemsPerPage);
            // Page size is passed to both the header and the grid's PageSize, so a change reported
            // here must update ItemsPerPage for the grid to follow.
            builder.AddAttribute(6, "ItemsPerPageChanged", EventCallback.Factory.Create<int>(this, OnItemsPerPageChanged));
            // Add always opens the modal in Add mode; the same modal is reused for other modes
            // chosen by ModalType.
            builder.AddAttribute(7, "AddClicked", EventCallback.Factory.Create(this, () => OpenModal(ModalType.Add)));
            builder.AddAttribute(8, "PrintClicked", EventCallback.Factory.Create(this, () => PrintPdf()));
            // The captured header reference is only available after this render pass completes,
            // not during it.
            builder.AddComponentReferenceCapture(9, value => GridHeader = (GridHeader)value);
            builder.CloseComponent();
            builder.AddMarkupContent(10, "\n\n");

            builder.OpenComponent<HxGrid<EmployeeView>>(11);
            // The grid calls this delegate for each data request, including paging and sorting
            // changes, instead of holding a fixed item list.
            builder.AddAttribute(12, "DataProvider", (GridDataProviderDelegate<EmployeeView>)ViewDataProvider);
            // With this component as the callback target, handling a selection also re-renders
            // this component.
            builder.AddAttribute(13, "SelectedDataItemChanged", EventCallback.Factory.Create<EmployeeView>(this, ItemSelected));
            builder.AddAttribute(14, "PageSize", (int?)ItemsPerPage);
            builder.AddAttribute(15, "CurrentUserState", GridState);
            // Grid user state (such as current page and sort) is bound both ways through GridState
            // and OnGridStateChanged so it survives re-renders.
            builder.AddAttribute(16, "CurrentUserStateChanged", EventCallback.Factory.Create<GridUserState>(this, OnGridStateChanged));
            // Row selection is turned on only when the settings ask for the Minimal display mode;
            // in any other mode rows are not selectable.
            builder.AddAttribute(17, "SelectionEnabled", Settings.DisplayMode == ComponentDisplayMode.Minimal);
            builder.AddAttribute(18, "Columns", (RenderFragment)RenderColumns);
            // Shown by the grid when the data provider returns no rows; it receives the current
            // search text so the empty message can refer to it.
            builder.AddAttribute(84, "EmptyDataTemplate", (RenderFragment)(emptyBuilder =>
            {
                emptyBuilder.OpenComponent<GridEmpty>(85);
                emptyBuilder.AddAttribute(86, "Settings", Settings);
                emptyBuilder.AddAttribute(87, "SearchQuery", Query.Item1);
                emptyBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(88, value => Grid = (HxGrid<EmployeeView>)value);
            builder.CloseComponent();
            builder.AddMarkupContent(89, "\n\n");

            builder.OpenComponent<HxModal>(90);
            // The title is computed on every render from the component kind, the current ModalType
            // and the localizer, so switching mode changes the title without rebuilding the modal.
            builder.AddAttribute(91, "Title", Extensions.ModalTitle(Settings.Component, ModalType, Loc));
            builder.AddAttribute(92, "DialogCssClass", ModalCss);
            builder.AddAttribute(93, "ShowCloseButton", (bool?)ShouldCall);
            // The body fragment reads ModelItem when it runs, so the form always binds to whatever
            // item is current at render time.
            builder.AddAttribute(94, "BodyTemplate", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.OpenComponent<EditForm>(95);
                bodyBuilder.AddAttribute(96, "Model", (object)ModelItem);
                // EditForm invokes OnValidSubmit only after validation succeeds, so Save is never
                // reached with a model that fails its validation rules.
                bodyBuilder.AddAttribute(97, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, () => Save()));
                bodyBuilder.AddAttribute(98, "AdditionalAttributes", EditFormAttributes);
                // The EditContext passed in is ignored; RenderForm binds each input straight to
                // ModelItem.
                bodyBuilder.AddAttribute(99, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder => RenderForm(formBuilder)));
                bodyBuilder.CloseComponent();
            }));
            builder.AddAttribute(205, "FooterTemplate", (RenderFragment)(footerBuilder =>
            {
                footerBuilder.OpenComponent<ModalFooter>(206);
                footerBuilder.AddAttribute(207, "Settings", Settings);
                footerBuilder.AddAttribute(208, "ShouldCall", ShouldCall);
                // The footer is always told that help is available for this screen.
                footerBuilder.AddAttribute(209, "HasHelp", true);
                footerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(210, value => Modal = (HxModal)value);
            builder.CloseComponent();
            builder.AddMarkupContent(211, "\n\n");

            // The dialog receives ViewItem and GridDialogType as parameters, so the base sets
            // those before showing it through the captured reference.
            builder.OpenComponent<GridDialog<EmployeeView>>(212);
            builder.AddAttribute(213, "Item", ViewItem);
            builder.AddAttribute(214, "Type", GridDialogType);
            builder.AddAttribute(215, "Settings", Settings);
            builder.AddComponentReferenceCapture(216, value => GridDialog = (GridDialog<EmployeeView>)value);
            builder.CloseComponent();
            builder.AddMarkupContent(217, "\n\n");

            // Only a reference is captured here; the print dialog gets no parameters and is driven
            // entirely through that reference.
            builder.OpenComponent<PrintDialog>(218);
            builder.AddComponentReferenceCapture(219, value => PrintDialog = (PrintDialog)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the modal form body as one Bootstrap row of labelled inputs. ModelItem,
        /// ModelItem.Address and ModelItem.Address.PostalCode must all be non-null when this runs,
        /// because every nested field is read directly. Each input gets Value, ValueChanged and
        /// ValueExpression together: the first two give two-way binding, and the expression lets
        /// the input find its field in the EditContext for validation messages.
        /// </summary>
        private void RenderForm(RenderTreeBuilder formBuilder)
        {
            // Validates the whole object graph of the model rather than only its top-level
            // properties, so rules on the nested address and postal code parts can take part.
            formBuilder.OpenComponent<ObjectGraphDataAnnotationsValidator>(100);
            formBuilder.CloseComponent();
            formBuilder.AddMarkupContent(101, "\n            ");
            formBuilder.OpenElement(102, "div");
            formBuilder.AddAttribute(103, "class", "row");

            // On small screens and up the columns pair to 12 per line: Id 3 + Name 9, Phone 6 +
            // Role 6, Street 9 + Number 3, Apartment 3 + Suburb 9, PostalCode 3 + State 9,
            // Municipality 6 + Country 6.
            formBuilder.OpenElement(104, "div");
            formBuilder.AddAttribute(105, "class", "col-12 col-sm-3 mb-3");
            formBuilder.OpenComponent<HxInputNumber<int>>(106);
            formBuilder.AddAttribute(107, "Label", (string)Loc.Form["Label_Id"]);
            // The Id is shown but cannot be edited; its ValueChanged binding is kept so the input
            // still has a complete binding triple.
            formBuilder.AddAttribute(108, "Enabled", (bool?)false);
            formBuilder.AddAttribute(109, "Value", ModelItem.Id);
            formBuilder.AddAttribute(110, "ValueChanged", EventCallback.Factory.Create<int>(this, value => ModelItem.Id = value));
            formBuilder.AddAttribute(111, "ValueExpression", (Expression<Func<int>>)(() => ModelItem.Id));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.AddMarkupContent(112, "\n                ");

            formBuilder.OpenElement(113, "div");
            formBuilder.AddAttribute(114, "class", "col-12 col-sm-9 mb-3");
            formBuilder.OpenComponent<HxInputText>(115);
            formBuilder.AddAttribute(116, "Label", (string)Loc.Form["Label_Name"]);
            formBuilder.AddAttribute(117, "Value", ModelItem.Name);
            formBuilder.AddAttribute(118, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelItem.Name = value));
            formBuilder.AddAttribute(119, "ValueExpression", (Expression<Func<string>>)(() => ModelItem.Name));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.AddMarkupContent(120, "\n                ");

            formBuilder.OpenElement(121, "div");
            formBuilder.AddAttribute(122, "class", "col-12 col-sm-6 mb-3");
            formBuilder.OpenComponent<HxInputText>(123);
            formBuilder.AddAttribute(124, "Label", (string)Loc.Form["Label_Phone"]);
            formBuilder.AddAttribute(125, "Value", ModelItem.Phone);
            formBuilder.AddAttribute(126, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelItem.Phone = value));
            formBuilder.AddAttribute(127, "ValueExpression", (Expression<Func<string>>)(() => ModelItem.Phone));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.AddMarkupContent(128, "\n                ");

            formBuilder.OpenElement(129, "div");
            formBuilder.AddAttribute(130, "class", "col-12 col-sm-6 mb-3");
            // Options are pairs of an int key and a localized display text; the selected key is
            // stored as a nullable int in ModelItem.Role.
            formBuilder.OpenComponent<HxSelect<int?, KeyValuePair<int, string>>>(131);
            formBuilder.AddAttribute(132, "Label", (string)Loc.Form["Label_RoleType"]);
            // The option list is rebuilt from the UserRole enum through the localizer on each
            // render, so the labels follow the current culture.
            formBuilder.AddAttribute(133, "Data", Extensions.ToCollection<UserRole>(Loc));
            formBuilder.AddAttribute(134, "TextSelector", (Func<KeyValuePair<int, string>, string>)(i => i.Value));
            formBuilder.AddAttribute(135, "ValueSelector", (Func<KeyValuePair<int, string>, int?>)(i => i.Key));
            // With Nullable false the select offers no empty choice, even though the bound
            // property is nullable.
            formBuilder.AddAttribute(136, "Nullable", (bool?)false);
            // AutoSort is off so options keep the order ToCollection returns instead of being
            // sorted by their text.
            formBuilder.AddAttribute(137, "AutoSort", false);
            formBuilder.AddAttribute(138, "Value", ModelItem.Role);
            formBuilder.AddAttribute(139, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelItem.Role = value));
            formBuilder.AddAttribute(140, "ValueExpression", (Expression<Func<int?>>)(() => ModelItem.Role));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.AddMarkupContent(141, "\n                ");

            formBuilder.OpenElement(142, "div");
            formBuilder.AddAttribute(143, "class", "col-12 col-sm-9 mb-3");
            formBuilder.OpenComponent<HxInputText>(144);
            formBuilder.AddAttribute(145, "Label", (string)Loc.Form["Label_Street"]);
            formBuilder.AddAttribute(146, "Value", ModelItem.Address.Street);
            formBuilder.AddAttribute(147, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelItem.Address.Street = value));
            formBuilder.AddAttribute(148, "ValueExpression", (Expression<Func<string>>)(() => ModelItem.Address.Street));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.AddMarkupContent(149, "\n                ");

            formBuilder.OpenElement(150, "div");
            // On extra-small screens Number and Apartment take col-6 each, so they share one line
            // (6 + 6 = 12) while the other fields take full width.
            formBuilder.AddAttribute(151, "class", "col-6 col-sm-3 mb-3");
            formBuilder.OpenComponent<HxInputText>(152);
            formBuilder.AddAttribute(153, "Label", (string)Loc.Form["Label_Number"]);
            formBuilder.AddAttribute(154, "Value", ModelItem.Address.Number);
            formBuilder.AddAttribute(155, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelItem.Address.Number = value));
            formBuilder.AddAttribute(156, "ValueExpression", (Expression<Func<string>>)(() => ModelItem.Address.Number));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.AddMarkupContent(157, "\n                ");

            formBuilder.OpenElement(158, "div");
            formBuilder.AddAttribute(159, "class", "col-6 col-sm-3 mb-3");
            formBuilder.OpenComponent<HxInputText>(160);
            formBuilder.AddAttribute(161, "Label", (string)Loc.Form["Label_Apartment"]);
            formBuilder.AddAttribute(162, "Value", ModelItem.Address.Apartment);
            formBuilder.AddAttribute(163, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelItem.Address.Apartment = value));
            formBuilder.AddAttribute(164, "ValueExpression", (Expression<Func<string>>)(() => ModelItem.Address.Apartment));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.AddMarkupContent(165, "\n                ");

            formBuilder.OpenElement(166, "div");
            formBuilder.AddAttribute(167, "class", "col-12 col-sm-9 mb-3");
            formBuilder.OpenComponent<HxInputText>(168);
            formBuilder.AddAttribute(169, "Label", (string)Loc.Form["Label_Suburb"]);
            formBuilder.AddAttribute(170, "Value", ModelItem.Address.Suburb);
            formBuilder.AddAttribute(171, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelItem.Address.Suburb = value));
            formBuilder.AddAttribute(172, "ValueExpression", (Expression<Func<string>>)(() => ModelItem.Address.Suburb));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.AddMarkupContent(173, "\n                ");

            formBuilder.OpenElement(174, "div");
            formBuilder.AddAttribute(175, "class", "col-4 col-sm-3 mb-3");
            // A nullable number input, so clearing the field stores null in PostalCode.Code rather
            // than zero.
            formBuilder.OpenComponent<HxInputNumber<int?>>(176);
            formBuilder.AddAttribute(177, "Label", (string)Loc.Form["Label_PostalCode"]);
            formBuilder.AddAttribute(178, "Value", ModelItem.Address.PostalCode.Code);
            formBuilder.AddAttribute(179, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelItem.Address.PostalCode.Code = value));
            formBuilder.AddAttribute(180, "ValueExpression", (Expression<Func<int?>>)(() => ModelItem.Address.PostalCode.Code));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.AddMarkupContent(181, "\n                ");

            formBuilder.OpenElement(182, "div");
            // Postal code and state split 4 + 8 on extra-small screens and 3 + 9 from small
            // screens up.
            formBuilder.AddAttribute(183, "class", "col-8 col-sm-9 mb-3");
            formBuilder.OpenComponent<HxInputText>(184);
            formBuilder.AddAttribute(185, "Label", (string)Loc.Form["Label_State"]);
            formBuilder.AddAttribute(186, "Value", ModelItem.Address.PostalCode.State);
            formBuilder.AddAttribute(187, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelItem.Address.PostalCode.State = value));
            formBuilder.AddAttribute(188, "ValueExpression", (Expression<Func<string>>)(() => ModelItem.Address.PostalCode.State));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.AddMarkupContent(189, "\n                ");

            formBuilder.OpenElement(190, "div");
            // The last two fields lack the mb-3 bottom margin the other fields use.
            formBuilder.AddAttribute(191, "class", "col-6 col-sm-6");
            formBuilder.OpenComponent<HxInputText>(192);
            formBuilder.AddAttribute(193, "Label", (string)Loc.Form["Label_Municipality"]);
            formBuilder.AddAttribute(194, "Value", ModelItem.Address.PostalCode.Municipality);
            formBuilder.AddAttribute(195, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelItem.Address.PostalCode.Municipality = value));
            formBuilder.AddAttribute(196, "ValueExpression", (Expression<Func<string>>)(() => ModelItem.Address.PostalCode.Municipality));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();
            formBuilder.AddMarkupContent(197, "\n                ");

            formBuilder.OpenElement(198, "div");
            formBuilder.AddAttribute(199, "class", "col-6 col-sm-6");
            formBuilder.OpenComponent<HxInputText>(200);
            formBuilder.AddAttribute(201, "Label", (string)Loc.Form["Label_Country"]);
            formBuilder.AddAttribute(202, "Value", ModelItem.Address.PostalCode.Country);
            formBuilder.AddAttribute(203, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelItem.Address.PostalCode.Country = value));
            formBuilder.AddAttribute(204, "ValueExpression", (Expression<Func<string>>)(() => ModelItem.Address.PostalCode.Country));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();

            formBuilder.CloseElement();
        }

        /// <summary>
        /// Defines the six grid columns. Id and Name form a pair for default sorting: Id is the
        /// default sort column when Settings.Grid.SortById is true and Name when it is false, so
        /// exactly one of them is ever the default. Each sortable column names the same property in
        /// its Id, SortString and the text passed to Extensions.Selector, so renaming a property
        /// means changing all three.
        /// </summary>
        private void RenderColumns(RenderTreeBuilder columnsBuilder)
        {
            columnsBuilder.OpenComponent<HxGridColumn<EmployeeView>>(19);
            columnsBuilder.AddAttribute(20, "Id", "Id");
            columnsBuilder.AddAttribute(21, "HeaderText", (string)Loc.Grid["Header_Id"]);
            // The sort key comes from Extensions.Selector with the property name and localizer,
            // not from the property itself, so the sort order is whatever that helper returns for
            // the column.
            columnsBuilder.AddAttribute(22, "SortKeySelector", (Expression<Func<EmployeeView, IComparable>>)(i => Extensions.Selector(i, "Id", Loc)));
            columnsBuilder.AddAttribute(23, "SortString", "Id");
            columnsBuilder.AddAttribute(24, "IsDefaultSortColumn", Settings.Grid.SortById);
            // Id, Status and Options columns can be hidden by settings; Name, Phone and Role set
            // no Visible attribute and use the column's default.
            columnsBuilder.AddAttribute(25, "Visible", Settings.Grid.Id);
            columnsBuilder.AddAttribute(26, "ItemTemplate", (RenderFragment<EmployeeView>)(item => itemBuilder =>
            {
                itemBuilder.OpenComponent<GridItem<EmployeeView>>(27);
                // GridItem receives the whole row and a property name string and renders that
                // property itself.
                itemBuilder.AddAttribute(28, "Item", item);
                itemBuilder.AddAttribute(29, "Property", "Id");
                itemBuilder.CloseComponent();
            }));
            columnsBuilder.CloseComponent();
            columnsBuilder.AddMarkupContent(30, "\n        ");

            columnsBuilder.OpenComponent<HxGridColumn<EmployeeView>>(31);
            columnsBuilder.AddAttribute(32, "Id", "Name");
            columnsBuilder.AddAttribute(33, "HeaderText", (string)Loc.Grid["Header_Name"]);
            columnsBuilder.AddAttribute(34, "SortKeySelector", (Expression<Func<EmployeeView, IComparable>>)(i => Extensions.Selector(i, "Name", Loc)));
            columnsBuilder.AddAttribute(35, "SortString", "Name");
            // Negated flag: Name becomes the default sort only when sorting by Id is turned off.
            columnsBuilder.AddAttribute(36, "IsDefaultSortColumn", !Settings.Grid.SortById);
            columnsBuilder.AddAttribute(37, "ItemTemplate", (RenderFragment<EmployeeView>)(item => itemBuilder =>
            {
                itemBuilder.OpenComponent<GridItem<EmployeeView>>(38);
                itemBuilder.AddAttribute(39, "Item", item);
                itemBuilder.AddAttribute(40, "Property", "Name");
                itemBuilder.CloseComponent();
            }));
            columnsBuilder.CloseComponent();
            columnsBuilder.AddMarkupContent(41, "\n        ");

            columnsBuilder.OpenComponent<HxGridColumn<EmployeeView>>(42);
            columnsBuilder.AddAttribute(43, "Id", "Phone");
            columnsBuilder.AddAttribute(44, "HeaderText", (string)Loc.Grid["Header_Phone"]);
            columnsBuilder.AddAttribute(45, "SortKeySelector", (Expression<Func<EmployeeView, IComparable>>)(i => Extensions.Selector(i, "Phone", Loc)));
            columnsBuilder.AddAttribute(46, "SortString", "Phone");
            columnsBuilder.AddAttribute(47, "ItemTemplate", (RenderFragment<EmployeeView>)(item => itemBuilder =>
            {
                itemBuilder.OpenComponent<GridItem<EmployeeView>>(48);
                itemBuilder.AddAttribute(49, "Item", item);
                itemBuilder.AddAttribute(50, "Property", "Phone");
                itemBuilder.CloseComponent();
            }));
            columnsBuilder.CloseComponent();
            columnsBuilder.AddMarkupContent(51, "\n        ");

            columnsBuilder.OpenComponent<HxGridColumn<EmployeeView>>(52);
            columnsBuilder.AddAttribute(53, "Id", "Role");
            columnsBuilder.AddAttribute(54, "HeaderText", (string)Loc.Grid["Header_Role"]);
            columnsBuilder.AddAttribute(55, "SortKeySelector", (Expression<Func<EmployeeView, IComparable>>)(i => Extensions.Selector(i, "Role", Loc)));
            columnsBuilder.AddAttribute(56, "SortString", "Role");
            columnsBuilder.AddAttribute(57, "ItemTemplate", (RenderFragment<EmployeeView>)(item => itemBuilder =>
            {
                itemBuilder.OpenComponent<GridItem<EmployeeView>>(58);
                itemBuilder.AddAttribute(59, "Item", item);
                itemBuilder.AddAttribute(60, "Property", "Role");
                itemBuilder.CloseComponent();
            }));
            columnsBuilder.CloseComponent();
            columnsBuilder.AddMarkupContent(61, "\n        ");

            columnsBuilder.OpenComponent<HxGridColumn<EmployeeView>>(62);
            columnsBuilder.AddAttribute(63, "Id", "IsActive");
            columnsBuilder.AddAttribute(64, "HeaderText", (string)Loc.Grid["Header_Status"]);
            // Unlike the other sortable columns, status sorts directly on the row's IsActive value
            // without going through Extensions.Selector.
            columnsBuilder.AddAttribute(65, "SortKeySelector", (Expression<Func<EmployeeView, IComparable>>)(i => i.IsActive));
            columnsBuilder.AddAttribute(66, "SortString", "IsActive");
            columnsBuilder.AddAttribute(67, "Visible", Settings.Grid.Status);
            columnsBuilder.AddAttribute(68, "ItemTemplate", (RenderFragment<EmployeeView>)(context => itemBuilder =>
            {
                itemBuilder.OpenComponent<GridStatus>(69);
                // Only the boolean is passed, so GridStatus renders the active or inactive badge
                // without seeing the row.
                itemBuilder.AddAttribute(70, "IsActive", context.IsActive);
                itemBuilder.CloseComponent();
            }));
            columnsBuilder.CloseComponent();
            columnsBuilder.AddMarkupContent(71, "\n        ");

            columnsBuilder.OpenComponent<HxGridColumn<EmployeeView>>(72);
            // Options has neither a sort key nor a sort string, so this column cannot be used for
            // sorting.
            columnsBuilder.AddAttribute(73, "Id", "Options");
            columnsBuilder.AddAttribute(74, "HeaderText", (string)Loc.Grid["Header_Options"]);
            columnsBuilder.AddAttribute(75, "Visible", Settings.Grid.Options.Visible);
            columnsBuilder.AddAttribute(76, "ItemTemplate", (RenderFragment<EmployeeView>)(context => itemBuilder =>
            {
                itemBuilder.OpenComponent<GridOptions<EmployeeView>>(77);
                itemBuilder.AddAttribute(78, "Item", context);
                itemBuilder.AddAttribute(79, "Settings", Settings);
                itemBuilder.AddAttribute(80, "ShouldCall", ShouldCall);
                // Each button lambda captures this row's item, so restore, update and delete act
                // on the row whose buttons were clicked, not on the selected item.
                itemBuilder.AddAttribute(81, "RestoreButtonClicked", EventCallback.Factory.Create(this, () => RestoreItem(context)));
                itemBuilder.AddAttribute(82, "UpdateButtonClicked", EventCallback.Factory.Create(this, () => UpdateItem(context)));
                itemBuilder.AddAttribute(83, "DeleteButtonClicked", EventCallback.Factory.Create(this, () => DeleteItem(context)));
                itemBuilder.CloseComponent();
            }));
            columnsBuilder.CloseComponent();
        }
    }
}
