/*
 * Renders a report page for process errors, with a search header, a paged grid of view rows, a
 * modal edit form, a per-row dialog and a print dialog. All markup is built by hand with
 * RenderTreeBuilder: BuildRenderTree lays out the page, and BuildColumns supplies the grid's
 * column fragment. Nearly all state and handlers come from its GridComponent base rather than from
 * this class, including Settings, Loc, ModelItem, ViewItem, Query, GridState, ItemsPerPage,
 * ShouldCall, the data provider and the open, save, update, delete and restore actions. Child
 * component instances are captured into the GridHeader, Grid, Modal, GridDialog and PrintDialog
 * members once they have rendered.
 */
using System.Linq.Expressions;
using Data;
using Data.Views;
using Data.Models;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Components.Settings;
using WebApp.Support.Components.Base;
using WebApp.Shared.DialogTemplates;
using WebApp.Shared.Controls;
using WebApp.Shared.GridTemplates;
using WebApp.Shared.ModalTemplates;

namespace WebApp.Components.Report;

#region Code
/// <summary>
/// The first type argument is the row type shared by the grid, its columns and GridDialog. The form
/// instead edits ModelItem, whose Date, EmployeeId, Process and Annotations properties are bound
/// two-way.
/// </summary>
public class ProcessErrorReport : GridComponent<ProcessErrorReportView, ProcessError>
{
    /// <summary>
    /// Emits five sibling components in a fixed order: header, grid, modal, row dialog and print
    /// dialog. Sequence numbers must stay unique literals per source position so Blazor's diff can
    /// match frames between renders. BuildColumns uses 17 to 101, the gap between 16 and 102 left
    /// here, so new attributes need unused numbers.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridHeader>(0);
        builder.AddAttribute(1, "Settings", Settings);
        builder.AddAttribute(2, "ShouldCall", ShouldCall);
        // The header reports the query as a pair of strings. Query.Item1 is reused further down as
        // the search text shown when the grid has no rows.
        builder.AddAttribute(3, "Query", EventCallback.Factory.Create<(string, string)>(this, OnQueryChanged));
        builder.AddAttribute(4, "ItemsPerPage", ItemsPerPage);
        builder.AddAttribute(5, "ItemsPerPageChanged", EventCallback.Factory.Create<int>(this, OnItemsPerPageChanged));
        builder.AddAttribute(6, "AddClicked", EventCallback.Factory.Create(this, () => OpenModal(ModalType.Add)));
        builder.AddAttribute(7, "PrintClicked", EventCallback.Factory.Create(this, () => PrintPdf()));
        // Reference captures run after the child renders, so GridHeader is still unset during the
        // first render pass.
        builder.AddComponentReferenceCapture(8, value => GridHeader = (GridHeader)value);
        builder.CloseComponent();

        builder.OpenComponent<HxGrid<ProcessErrorReportView>>(10);
        // The grid pulls each page through ViewDataProvider instead of holding a list. Header and
        // grid both read ItemsPerPage, so a change from OnItemsPerPageChanged reaches the grid's
        // page size on the next render.
        builder.AddAttribute(11, "DataProvider", new GridDataProviderDelegate<ProcessErrorReportView>(ViewDataProvider));
        builder.AddAttribute(12, "PageSize", (object)(int?)ItemsPerPage);
        // State round-trip: the grid reports paging and sorting changes to OnGridStateChanged, and
        // GridState is passed back in on each render so both sides stay in step.
        builder.AddAttribute(13, "CurrentUserState", GridState);
        builder.AddAttribute(14, "CurrentUserStateChanged", EventCallback.Factory.Create<GridUserState>(this, OnGridStateChanged));
        // Row selection is off, so per-row actions go only through the buttons in the Options
        // column.
        builder.AddAttribute(15, "SelectionEnabled", false);
        // The method group is converted to a RenderFragment, so the columns are rebuilt whenever
        // the grid renders its column set.
        builder.AddAttribute(16, "Columns", (RenderFragment)BuildColumns);
        builder.AddAttribute(102, "EmptyDataTemplate", (RenderFragment)(emptyBuilder =>
        {
            emptyBuilder.OpenComponent<GridEmpty>(103);
            emptyBuilder.AddAttribute(104, "Settings", Settings);
            emptyBuilder.AddAttribute(105, "SearchQuery", Query.Item1);
            emptyBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(106, value => Grid = (HxGrid<ProcessErrorReportView>)value);
        builder.CloseComponent();

        builder.OpenComponent<HxModal>(108);
        // The title follows the current ModalType, so the same modal serves adding and the other
        // modal modes.
        builder.AddAttribute(109, "Title", Settings.Component.ModalTitle(ModalType, Loc));
        builder.AddAttribute(110, "DialogCssClass", ModalCss);
        // The close button is shown or hidden by the same ShouldCall flag that the header and
        // footer receive.
        builder.AddAttribute(111, "ShowCloseButton", (object)(bool?)ShouldCall);
        builder.AddAttribute(112, "BodyTemplate", (RenderFragment)(bodyBuilder =>
        {
            // The form is only built while ModelItem is set, and the lambdas inside dereference
            // ModelItem without further checks. With no item, the modal body is empty while the
            // footer still renders.
            if (ModelItem is not null)
            {
                bodyBuilder.OpenComponent<EditForm>(113);
                bodyBuilder.AddAttribute(114, "Model", (object)ModelItem);
                // Save runs only after validation of ModelItem passes, so invalid data never
                // reaches it.
                bodyBuilder.AddAttribute(115, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Save));
                bodyBuilder.AddAttribute(116, "AdditionalAttributes", (object)EditFormAttributes);
                bodyBuilder.AddAttribute(117, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                {
                    // The validator must sit inside the EditForm so it attaches to that form's
                    // EditContext and applies the data annotations of the model.
                    formBuilder.OpenComponent<DataAnnotationsValidator>(118);
                    formBuilder.CloseComponent();

                    formBuilder.OpenElement(120, "div");
                    formBuilder.AddAttribute(121, "class", "row");

                    formBuilder.OpenElement(122, "div");
                    formBuilder.AddAttribute(123, "class", "col-12 col-sm-2 mb-3");
                    // Id and Order are shown through ComplexInput with text from Selector. Since
                    // no ValueChanged is wired, the form never writes these two fields back.
                    formBuilder.OpenComponent<ComplexInput>(124);
                    formBuilder.AddAttribute(125, "Label", (string)Loc.Form["Label_Id"]);
                    formBuilder.AddAttribute(126, "Value", ModelItem.Selector("Id", Loc));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(128, "div");
                    formBuilder.AddAttribute(129, "class", "col-12 col-sm-5 mb-3");
                    formBuilder.OpenComponent<ComplexInput>(130);
                    formBuilder.AddAttribute(131, "Label", (string)Loc.Form["Label_Order"]);
                    formBuilder.AddAttribute(132, "Value", ModelItem.Selector("OrderId", Loc));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(134, "div");
                    formBuilder.AddAttribute(135, "class", "col-12 col-sm-5 mb-3");
                    formBuilder.OpenComponent<HxInputDate<DateTime?>>(136);
                    formBuilder.AddAttribute(137, "Label", (string)Loc.Form["Label_Date"]);
                    formBuilder.AddAttribute(138, "ShowClearButton", (object)(bool?)false);
                    formBuilder.AddAttribute(139, "ShowPredefinedDates", (object)(bool?)false);
                    // Date and Process are enabled only for the Administration and Accounting
                    // roles; every other role sees them disabled. Employee and Annotations stay
                    // editable for every role.
                    formBuilder.AddAttribute(140, "Enabled", (object)(bool?)(Settings.UserRole is UserRole.Administration or UserRole.Accounting));
                    formBuilder.AddAttribute(141, "Value", (object)ModelItem.Date);
                    // ValueChanged writes straight into ModelItem, so edits change that object
                    // before Save runs, even if the modal is later closed without saving.
                    formBuilder.AddAttribute(142, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => ModelItem.Date = value));
                    // The expression identifies the bound field so validation messages and field
                    // state attach to ModelItem.Date.
                    formBuilder.AddAttribute(143, "ValueExpression", (Expression<Func<DateTime?>>)(() => ModelItem.Date));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(145, "div");
                    formBuilder.AddAttribute(146, "class", "col-12 col-sm-8 mb-3");
                    formBuilder.OpenComponent<HxSelect<int?, Employee>>(147);
                    formBuilder.AddAttribute(148, "Label", (string)Loc.Form["Label_Employee"]);
                    // Options come from ListService.Employees, showing Name and storing Id.
                    // Because Nullable is true, an extra entry with NullText lets the user leave
                    // EmployeeId null.
                    formBuilder.AddAttribute(149, "Data", ListService.Employees);
                    formBuilder.AddAttribute(150, "TextSelector", new Func<Employee, string>(i => i.Name));
                    formBuilder.AddAttribute(151, "ValueSelector", new Func<Employee, int?>(i => i.Id));
                    formBuilder.AddAttribute(152, "Nullable", (object)(bool?)true);
                    formBuilder.AddAttribute(153, "NullText", (string)Loc.Form["Select_NullItem"]);
                    formBuilder.AddAttribute(154, "NullDataText", (string)Loc.Form["Select_NullData"]);
                    formBuilder.AddAttribute(155, "Value", (object)ModelItem.EmployeeId);
                    formBuilder.AddAttribute(156, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelItem.EmployeeId = value));
                    formBuilder.AddAttribute(157, "ValueExpression", (Expression<Func<int?>>)(() => ModelItem.EmployeeId));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(159, "div");
                    formBuilder.AddAttribute(160, "class", "col-12 col-sm-4 mb-3");
                    formBuilder.OpenComponent<HxSelect<int?, KeyValuePair<int, string>>>(161);
                    formBuilder.AddAttribute(162, "Label", (string)Loc.Form["Label_Process"]);
                    // Options are the localized ProcessOrder values as key/text pairs, minus
                    // NotApplicable, matched by its integer key. For example, if NotApplicable
                    // maps to 0, the pair with Key 0 is dropped.
                    formBuilder.AddAttribute(163, "Data", Loc.ToCollection<ProcessOrder>().Where(i => i.Key != ProcessOrder.NotApplicable.ToInt()));
                    formBuilder.AddAttribute(164, "TextSelector", new Func<KeyValuePair<int, string>, string>(i => i.Value));
                    formBuilder.AddAttribute(165, "ValueSelector", new Func<KeyValuePair<int, string>, int?>(i => i.Key));
                    // Nullable is false, so no empty entry is offered and Process can only be one
                    // of the listed keys. AutoSort false keeps the collection's own order instead
                    // of sorting by text.
                    formBuilder.AddAttribute(166, "Nullable", (object)(bool?)false);
                    formBuilder.AddAttribute(167, "AutoSort", false);
                    formBuilder.AddAttribute(168, "Enabled", (object)(bool?)(Settings.UserRole is UserRole.Administration or UserRole.Accounting));
                    formBuilder.AddAttribute(169, "Value", (object)ModelItem.Process);
                    formBuilder.AddAttribute(170, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelItem.Process = value));
                    formBuilder.AddAttribute(171, "ValueExpression", (Expression<Func<int?>>)(() => ModelItem.Process));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(173, "div");
                    formBuilder.AddAttribute(174, "class", "col-12");
                    formBuilder.OpenComponent<HxInputTextArea>(175);
                    formBuilder.AddAttribute(176, "Label", (string)Loc.Form["Label_Annotations"]);
                    formBuilder.AddAttribute(177, "Value", ModelItem.Annotations);
                    formBuilder.AddAttribute(178, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelItem.Annotations = value));
                    formBuilder.AddAttribute(179, "ValueExpression", (Expression<Func<string>>)(() => ModelItem.Annotations));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    // Closes the outer row div; every column div above is opened and closed in
                    // pairs inside it.
                    formBuilder.CloseElement();
                }));
                bodyBuilder.CloseComponent();
            }
        }));
        // The footer is rendered even when ModelItem is null, so its buttons appear over an empty
        // body.
        builder.AddAttribute(180, "FooterTemplate", (RenderFragment)(footerBuilder =>
        {
            footerBuilder.OpenComponent<ModalFooter>(181);
            footerBuilder.AddAttribute(182, "Settings", Settings);
            footerBuilder.AddAttribute(183, "ShouldCall", ShouldCall);
            // HasHelp is passed as a constant true here, unlike the flags that come from Settings.
            footerBuilder.AddAttribute(184, "HasHelp", true);
            footerBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(185, value => Modal = (HxModal)value);
        builder.CloseComponent();

        // The dialog shows ViewItem in the mode given by GridDialogType; both are read again on
        // each render of this component.
        builder.OpenComponent<GridDialog<ProcessErrorReportView>>(187);
        builder.AddAttribute(188, "Item", ViewItem);
        builder.AddAttribute(189, "Type", GridDialogType);
        builder.AddAttribute(190, "Settings", Settings);
        builder.AddComponentReferenceCapture(191, value => GridDialog = (GridDialog<ProcessErrorReportView>)value);
        builder.CloseComponent();

        // No parameters are passed; only its instance is captured, so any use of it goes through
        // the PrintDialog member.
        builder.OpenComponent<PrintDialog>(193);
        builder.AddComponentReferenceCapture(194, value => PrintDialog = (PrintDialog)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Defines eight columns in display order. Each data column renders through GridItem with the
    /// property name as text, and sorts by the IComparable that Selector returns for the same name.
    /// SortString repeats the column name as text.
    /// </summary>
    private void BuildColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxGridColumn<ProcessErrorReportView>>(17);
        builder.AddAttribute(18, "Id", "Id");
        builder.AddAttribute(19, "HeaderText", (string)Loc.Grid["Header_Id"]);
        builder.AddAttribute(20, "SortKeySelector", (Expression<Func<ProcessErrorReportView, IComparable>>)(i => i.Selector("Id", Loc)));
        builder.AddAttribute(21, "SortString", "Id");
        // Exactly one default sort column is chosen: Id when SortById is true, otherwise Date,
        // since the Date column receives the negated flag.
        builder.AddAttribute(22, "IsDefaultSortColumn", Settings.Grid.SortById);
        // Only the Id, Status and Options columns can be hidden by settings; Date, OrderId,
        // Employee, Process and Annotations are always visible.
        builder.AddAttribute(23, "Visible", Settings.Grid.Id);
        builder.AddAttribute(24, "ItemTemplate", (RenderFragment<ProcessErrorReportView>)(i => itemBuilder =>
        {
            itemBuilder.OpenComponent<GridItem<ProcessErrorReportView>>(25);
            itemBuilder.AddAttribute(26, "Item", i);
            itemBuilder.AddAttribute(27, "Property", "Id");
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<HxGridColumn<ProcessErrorReportView>>(29);
        builder.AddAttribute(30, "Id", "Date");
        builder.AddAttribute(31, "HeaderText", (string)Loc.Grid["Header_Date"]);
        builder.AddAttribute(32, "SortString", "Date");
        // In this column, unlike Id, SortString is set before SortKeySelector; Blazor matches
        // attributes by name, so the order does not matter.
        builder.AddAttribute(33, "SortKeySelector", (Expression<Func<ProcessErrorReportView, IComparable>>)(i => i.Selector("Date", Loc)));
        builder.AddAttribute(34, "IsDefaultSortColumn", !Settings.Grid.SortById);
        builder.AddAttribute(35, "ItemTemplate", (RenderFragment<ProcessErrorReportView>)(i => itemBuilder =>
        {
            itemBuilder.OpenComponent<GridItem<ProcessErrorReportView>>(36);
            itemBuilder.AddAttribute(37, "Item", i);
            itemBuilder.AddAttribute(38, "Property", "Date");
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<HxGridColumn<ProcessErrorReportView>>(40);
        builder.AddAttribute(41, "Id", "OrderId");
        builder.AddAttribute(42, "HeaderText", (string)Loc.Grid["Header_OrderId"]);
        builder.AddAttribute(43, "SortString", "OrderId");
        builder.AddAttribute(44, "SortKeySelector", (Expression<Func<ProcessErrorReportView, IComparable>>)(i => i.Selector("OrderId", Loc)));
        builder.AddAttribute(45, "ItemTemplate", (RenderFragment<ProcessErrorReportView>)(i => itemBuilder =>
        {
            itemBuilder.OpenComponent<GridItem<ProcessErrorReportView>>(46);
            itemBuilder.AddAttribute(47, "Item", i);
            itemBuilder.AddAttribute(48, "Property", "OrderId");
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<HxGridColumn<ProcessErrorReportView>>(50);
        builder.AddAttribute(51, "Id", "Employee");
        builder.AddAttribute(52, "HeaderText", (string)Loc.Grid["Header_Employee"]);
        builder.AddAttribute(53, "SortString", "Employee");
        builder.AddAttribute(54, "SortKeySelector", (Expression<Func<ProcessErrorReportView, IComparable>>)(i => i.Selector("Employee", Loc)));
        builder.AddAttribute(55, "ItemTemplate", (RenderFragment<ProcessErrorReportView>)(i => itemBuilder =>
        {
            itemBuilder.OpenComponent<GridItem<ProcessErrorReportView>>(56);
            itemBuilder.AddAttribute(57, "Item", i);
            itemBuilder.AddAttribute(58, "Property", "Employee");
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<HxGridColumn<ProcessErrorReportView>>(60);
        builder.AddAttribute(61, "Id", "Process");
        builder.AddAttribute(62, "HeaderText", (string)Loc.Grid["Header_Process"]);
        builder.AddAttribute(63, "SortString", "Process");
        builder.AddAttribute(64, "SortKeySelector", (Expression<Func<ProcessErrorReportView, IComparable>>)(i => i.Selector("Process", Loc)));
        builder.AddAttribute(65, "ItemTemplate", (RenderFragment<ProcessErrorReportView>)(i => itemBuilder =>
        {
            itemBuilder.OpenComponent<GridItem<ProcessErrorReportView>>(66);
            itemBuilder.AddAttribute(67, "Item", i);
            itemBuilder.AddAttribute(68, "Property", "Process");
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<HxGridColumn<ProcessErrorReportView>>(70);
        builder.AddAttribute(71, "Id", "Annotations");
        builder.AddAttribute(72, "HeaderText", (string)Loc.Grid["Header_Annotations"]);
        builder.AddAttribute(73, "SortString", "Annotations");
        builder.AddAttribute(74, "SortKeySelector", (Expression<Func<ProcessErrorReportView, IComparable>>)(i => i.Selector("Annotations", Loc)));
        builder.AddAttribute(75, "ItemTemplate", (RenderFragment<ProcessErrorReportView>)(i => itemBuilder =>
        {
            itemBuilder.OpenComponent<GridItem<ProcessErrorReportView>>(76);
            itemBuilder.AddAttribute(77, "Item", i);
            itemBuilder.AddAttribute(78, "Property", "Annotations");
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<HxGridColumn<ProcessErrorReportView>>(80);
        builder.AddAttribute(81, "Id", "IsActive");
        builder.AddAttribute(82, "HeaderText", (string)Loc.Grid["Header_Status"]);
        builder.AddAttribute(83, "SortString", "IsActive");
        // Status sorts on the raw IsActive value rather than through Selector, and it renders with
        // GridStatus instead of GridItem.
        builder.AddAttribute(84, "SortKeySelector", (Expression<Func<ProcessErrorReportView, IComparable>>)(i => i.IsActive));
        builder.AddAttribute(85, "Visible", Settings.Grid.Status);
        builder.AddAttribute(86, "ItemTemplate", (RenderFragment<ProcessErrorReportView>)(context => itemBuilder =>
        {
            itemBuilder.OpenComponent<GridStatus>(87);
            itemBuilder.AddAttribute(88, "IsActive", context.IsActive);
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<HxGridColumn<ProcessErrorReportView>>(90);
        builder.AddAttribute(91, "Id", "Options");
        builder.AddAttribute(92, "HeaderText", (string)Loc.Grid["Header_Options"]);
        // With no SortKeySelector, this column cannot be sorted, and its visibility comes from
        // Settings.Grid.Options.
        builder.AddAttribute(93, "Visible", Settings.Grid.Options.Visible);
        builder.AddAttribute(94, "ItemTemplate", (RenderFragment<ProcessErrorReportView>)(context => itemBuilder =>
        {
            itemBuilder.OpenComponent<GridOptions<ProcessErrorReportView>>(95);
            itemBuilder.AddAttribute(96, "Item", context);
            itemBuilder.AddAttribute(97, "Settings", Settings);
            itemBuilder.AddAttribute(98, "ShouldCall", ShouldCall);
            // Each button lambda captures this row's context, so restore, update and delete act on
            // the row whose button was clicked.
            itemBuilder.AddAttribute(99, "RestoreButtonClicked", EventCallback.Factory.Create(this, () => RestoreItem(context)));
            itemBuilder.AddAttribute(100, "UpdateButtonClicked", EventCallback.Factory.Create(this, () => UpdateItem(context)));
            itemBuilder.AddAttribute(101, "DeleteButtonClicked", EventCallback.Factory.Create(this, () => DeleteItem(context)));
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}

#endregion
