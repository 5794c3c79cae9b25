/*
 * Builds the payroll-period screen as a hand-written Blazor render tree with five parts: a header
 * bar, a paged grid of period rows you can select, an add/edit modal form, a grid dialog and a
 * print dialog. The grid gets its rows from ViewDataProvider and reports paging and sorting
 * changes to OnGridStateChanged. Clicks in the header, in each row's options and in the form are
 * passed to the inherited methods OpenModal, PrintPdf, UpdateItem, DeleteItem, PrintItem and Save.
 * Settings, ItemsPerPage, Query, ModelItem, ModalType and the captured component references all
 * live in GridComponent; the references stay unset until the component has rendered.
 */
using Data.Views;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Support.Components.Base;
using Data.Models;
using Microsoft.AspNetCore.Components.Forms;
using WebApp.Support.Enums;
using WebApp.Shared.GridTemplates;
using WebApp.Support.Extensions;
using WebApp.Support.Functions;
using WebApp.Shared.ModalTemplates;
using WebApp.Pages;
using Microsoft.Extensions.Localization;
using WebApp.Shared.DialogTemplates;
using DT = Havit.DateTimeRange;

namespace WebApp.Components.Payroll.Tabs;

/// <summary>
/// Ties the grid base to PayrollPeriodView as the row type the grid shows and PayrollPeriod as the
/// model type; this class adds only the markup and leaves the behaviour to the base.
/// </summary>
public class PayrollPeriods : GridComponent<PayrollPeriodView, PayrollPeriod>
{
    #region View

    /// <summary>
    /// Each sequence number is a fixed literal, unique within its builder, so Blazor's diff can
    /// match frames from one render to the next; new markup needs new constant numbers and must not
    /// be numbered from runtime values.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<GridHeader>(0);
        __builder.AddAttribute(1, "Settings", Settings);
        __builder.AddAttribute(2, "ShouldCall", ShouldCall);
        // The header reports the query as a pair of strings; the first part, Query.Item1, is
        // passed further down to GridEmpty as the search text.
        __builder.AddAttribute(3, "Query", EventCallback.Factory.Create<(string , string)>(this, OnQueryChanged));
        __builder.AddAttribute(4, "ItemsPerPage", ItemsPerPage);
        __builder.AddAttribute(5, "ItemsPerPageChanged", EventCallback.Factory.Create<int>(this, OnItemsPerPageChanged));
        // Adding opens the modal in ModalType.Add, which is the only mode in which the period
        // input below can be edited.
        __builder.AddAttribute(6, "AddClicked", EventCallback.Factory.Create(this, async () => await OpenModal(ModalType.Add)));
        __builder.AddAttribute(7, "PrintClicked", EventCallback.Factory.Create(this, async () => await PrintPdf()));
        // GridHeader is null until Blazor has rendered this component once, so code that runs
        // earlier must not use it.
        __builder.AddComponentReferenceCapture(8, (__value) => { GridHeader = (GridHeader)__value; });
        __builder.CloseComponent();

        __builder.OpenComponent<HxGrid<PayrollPeriodView>>(9);
        // The method group is cast to HxGrid's delegate type; the grid calls it whenever it needs
        // a page of rows or a new sort order.
        __builder.AddAttribute(10, "DataProvider", (GridDataProviderDelegate<PayrollPeriodView>)ViewDataProvider);
        __builder.AddAttribute(11, "SelectedDataItemChanged", EventCallback.Factory.Create<PayrollPeriodView>(this, ItemSelected));
        // The page size comes from the same ItemsPerPage the header shows, so after
        // OnItemsPerPageChanged and a re-render the grid and the header agree.
        __builder.AddAttribute(12, "PageSize", ItemsPerPage);
        __builder.AddAttribute(13, "CurrentUserState", GridState);
        // GridState goes in, and every change the grid makes to its paging or sorting comes back
        // through OnGridStateChanged, which gives two-way binding by hand.
        __builder.AddAttribute(14, "CurrentUserStateChanged", EventCallback.Factory.Create<GridUserState>(this, OnGridStateChanged));
        // Selection has to be turned on, or row clicks never raise SelectedDataItemChanged and
        // ItemSelected never runs.
        __builder.AddAttribute(15, "SelectionEnabled", true);
        __builder.AddAttribute(16, "Columns", (RenderFragment)(__builder2 => {
            __builder2.OpenComponent<HxGridColumn<PayrollPeriodView>>(17);
            __builder2.AddAttribute(18, "Id", "Id");
            __builder2.AddAttribute(19, "HeaderText", (string)Loc.Grid["Header_Id"]);
            // The Id column sorts by whatever the Selector extension returns for "Id", as an
            // IComparable, not by the raw property.
            __builder2.AddAttribute(20, "SortKeySelector", (System.Linq.Expressions.Expression<Func<PayrollPeriodView, IComparable>>)(i => i.Selector("Id", Loc)));
            __builder2.AddAttribute(21, "SortString", "Id");
            // SortById picks the default sort column: true makes Id the default, false makes
            // StartDate the default, so exactly one of the two is ever the default.
            __builder2.AddAttribute(22, "IsDefaultSortColumn", Settings.Grid.SortById);
            __builder2.AddAttribute(23, "Visible", Settings.Grid.Id);
            __builder2.AddAttribute(24, "ItemTemplate", (RenderFragment<PayrollPeriodView>)(i => __builder3 =>
            {
                __builder3.OpenComponent<GridItem<PayrollPeriodView>>(25);
                __builder3.AddAttribute(26, "Item", i);
                __builder3.AddAttribute(27, "Property", @"Id");
                __builder3.CloseComponent();

            }));
            __builder2.CloseComponent();
            
            __builder2.AddMarkupContent(28, "\n        ");

            __builder2.OpenComponent<HxGridColumn<PayrollPeriodView>>(29);
            __builder2.AddAttribute(30, "Id", "StartDate");
            __builder2.AddAttribute(31, "HeaderText", (string)Loc.Grid["Header_StartDate"]);
            // The :d format prints the start date in the current culture's short date pattern.
            __builder2.AddAttribute(32, "ItemTextSelector", (Func<PayrollPeriodView, string>)(i => $"{i.StartDate:d}"));
            __builder2.AddAttribute(33, "SortKeySelector", (System.Linq.Expressions.Expression<Func<PayrollPeriodView, IComparable>>)(i => i.StartDate));
            __builder2.AddAttribute(34, "IsDefaultSortColumn", !Settings.Grid.SortById);
            __builder2.CloseComponent();
            
            __builder2.AddMarkupContent(35, "\n        ");

            __builder2.OpenComponent<HxGridColumn<PayrollPeriodView>>(36);
            __builder2.AddAttribute(37, "Id", "EndDate");
            __builder2.AddAttribute(38, "HeaderText", (string)Loc.Grid["Header_EndDate"]);
            __builder2.AddAttribute(39, "ItemTextSelector", (Func<PayrollPeriodView, string>)(i => $"{i.EndDate:d}"));
            __builder2.AddAttribute(40, "SortKeySelector", (System.Linq.Expressions.Expression<Func<PayrollPeriodView, IComparable>>)(i => i.EndDate));
            __builder2.CloseComponent();
            
            __builder2.AddMarkupContent(41, "\n        ");

            __builder2.OpenComponent<HxGridColumn<PayrollPeriodView>>(42);
            __builder2.AddAttribute(43, "Id", "Period");
            __builder2.AddAttribute(44, "HeaderText", (string)Loc.Grid["Header_Period"]);
            // The text shown and the sort key both come from Selector("Period", Loc), so this
            // column sorts by that localized text and not by date order.
            __builder2.AddAttribute(45, "ItemTextSelector", (Func<PayrollPeriodView, string>)(i => i.Selector("Period", Loc)));
            __builder2.AddAttribute(46, "SortKeySelector", (System.Linq.Expressions.Expression<Func<PayrollPeriodView, IComparable>>)(i => i.Selector("Period", Loc)));
            __builder2.CloseComponent();
            
            __builder2.AddMarkupContent(47, "\n        ");

            __builder2.OpenComponent<HxGridColumn<PayrollPeriodView>>(48);
            __builder2.AddAttribute(49, "Id", @"IsActive");
            __builder2.AddAttribute(50, "HeaderText", (string)Loc.Grid["Header_Status"]);
            // Status sorts by the IsActive bool, so inactive rows (false) come before active ones
            // when sorted ascending.
            __builder2.AddAttribute(51, "SortKeySelector", (System.Linq.Expressions.Expression<Func<PayrollPeriodView, IComparable>>)(i => i.IsActive));
            __builder2.AddAttribute(52, "Visible", Settings.Grid.Status);
            __builder2.AddAttribute(53, "ItemTemplate", (RenderFragment<PayrollPeriodView>)(context => __builder3 =>
            {
                __builder3.OpenComponent<GridStatus>(54);
                __builder3.AddAttribute(55, "IsActive", context.IsActive);
                __builder3.CloseComponent();

            }));
            __builder2.CloseComponent();

            __builder2.AddMarkupContent(56, "\n        ");

            __builder2.OpenComponent<HxGridColumn<PayrollPeriodView>>(57);
            __builder2.AddAttribute(58, "HeaderText", (string)Loc.Grid["Header_Options"]);
            // Row actions appear only when the options settings allow them.
            __builder2.AddAttribute(59, "Visible", Settings.Grid.Options.Visible);
            __builder2.AddAttribute(60, "ItemTemplate", (RenderFragment<PayrollPeriodView>)(context => __builder3 =>
            {
                __builder3.OpenComponent<GridOptions<PayrollPeriodView>>(61);
                __builder3.AddAttribute(62, "Item", context);
                __builder3.AddAttribute(63, "Settings", Settings);
                __builder3.AddAttribute(64, "ShouldCall", ShouldCall);
                // Each lambda captures its own row's context, so every button acts on the row it
                // is drawn in.
                __builder3.AddAttribute(65, "UpdateButtonClicked", EventCallback.Factory.Create(this, async () => await UpdateItem(context)));
                __builder3.AddAttribute(66, "DeleteButtonClicked", EventCallback.Factory.Create(this, async () => await DeleteItem(context)));
                __builder3.AddAttribute(67, "PrintButtonClicked", EventCallback.Factory.Create(this, async () => await PrintItem(context)));
                __builder3.CloseComponent();

            }));
            __builder2.CloseComponent();
        }));
        __builder.AddAttribute(68, "EmptyDataTemplate", (RenderFragment)(__builder2 =>
        {
            // HxGrid shows this template when the provider returns no rows; it gets the current
            // search text so it can show it.
            __builder2.OpenComponent<GridEmpty>(69);
            __builder2.AddAttribute(70, "Settings", Settings);
            __builder2.AddAttribute(71, "SearchQuery", Query.Item1);
            __builder2.CloseComponent();

        }));
        __builder.AddComponentReferenceCapture(72, (__value) => { Grid = (HxGrid<PayrollPeriodView>)__value; });
        __builder.CloseComponent();
        
        __builder.AddMarkupContent(73, "\n\n\n");

        __builder.OpenComponent<HxModal>(74);
        // The title depends on ModalType, so ModalType must be set before the modal opens for the
        // heading to match the action.
        __builder.AddAttribute(75, "Title", Settings.Component.ModalTitle(ModalType, Loc));
        __builder.AddAttribute(76, "DialogCssClass", ModalCss);
        // The cast to bool? is needed because the parameter is nullable; the close button follows
        // ShouldCall.
        __builder.AddAttribute(77, "ShowCloseButton", (bool?)ShouldCall);
        __builder.AddAttribute(78, "BodyTemplate", (RenderFragment)(__builder2 => {
            __builder2.OpenComponent<EditForm>(79);
            // The inputs below read ModelItem's members directly, so ModelItem must be set before
            // the modal body renders.
            __builder2.AddAttribute(80, "Model", ModelItem);
            // Save runs only after the EditContext finds no validation errors.
            __builder2.AddAttribute(81, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, async () => await Save()));
            __builder2.AddAttribute(82, "AdditionalAttributes", EditFormAttributes);
            __builder2.AddAttribute(83, "ChildContent", (RenderFragment<EditContext>)(context => __builder3 => {
                // The FluentValidation and DataAnnotations validators both report to the same
                // EditContext, so a field can fail under either set of rules.
                __builder3.OpenComponent<Blazored.FluentValidation.FluentValidationValidator>(84);
                __builder3.CloseComponent();
                
                __builder3.AddMarkupContent(85, "\n            ");

                __builder3.OpenComponent<DataAnnotationsValidator>(86);
                __builder3.CloseComponent();
                
                __builder3.AddMarkupContent(87, "\n            ");

                __builder3.OpenElement(88, "div");
                __builder3.AddAttribute(89, "class", "row");

                __builder3.OpenElement(90, "div");
                __builder3.AddAttribute(91, "class", "col-3");

                __builder3.OpenComponent<HxInputNumber<System.Int32>>(92);
                __builder3.AddAttribute(93, "Label", (string)Loc.Form["Label_Id"]);
                __builder3.AddAttribute(94, "ReadOnly", (bool?)false);
                __builder3.AddAttribute(95, "Value", ModelItem.Id);
                // The ValueChanged and ValueExpression pair below is what @bind-Value would
                // generate: the callback writes the new value back to ModelItem, and the
                // expression tells validation messages which field they belong to.
                __builder3.AddAttribute(96, "ValueChanged", EventCallback.Factory.CreateInferred(this, __value => ModelItem.Id = __value, ModelItem.Id));
                __builder3.AddAttribute(97, "ValueExpression", (System.Linq.Expressions.Expression<Func<System.Int32>>)(() => ModelItem.Id));
                __builder3.CloseComponent();

                __builder3.CloseElement();
                
                __builder3.AddMarkupContent(98, "  \n                ");

                __builder3.OpenElement(99, "div");
                __builder3.AddAttribute(100, "class", "col-9");

                __builder3.OpenComponent<HxInputDateRange>(101);
                __builder3.AddAttribute(102, "Label", (string)Loc.Form["Label_Period"]);
                // The date range can be edited only while adding; in update mode the input is
                // disabled and the saved period stays as it is.
                __builder3.AddAttribute(103, "Enabled", (bool?)(ModalType == ModalType.Add));
                // Quick-pick ranges come from PayrollPeriodDates and are built with the current
                // localizer on each render.
                __builder3.AddAttribute(104, "PredefinedDateRanges", Functions.PredefinedDate.PayrollPeriodDates(Loc));
                __builder3.AddAttribute(105, "Value", ModelItem.DateTimeRange);
                __builder3.AddAttribute(106, "ValueChanged", EventCallback.Factory.CreateInferred(this, __value => ModelItem.DateTimeRange = __value, ModelItem.DateTimeRange));
                // DT is the alias for Havit.DateTimeRange declared at the top, so this lambda has
                // the range type the input expects.
                __builder3.AddAttribute(107, "ValueExpression", (System.Linq.Expressions.Expression<Func<DT>>)(() => ModelItem.DateTimeRange));
                __builder3.CloseComponent();
                
                __builder3.CloseElement();
                
                __builder3.CloseElement();

            }));
            __builder2.CloseComponent();

        }));
        __builder.AddAttribute(108, "FooterTemplate", (RenderFragment)(__builder2 => {
            __builder2.OpenComponent<ModalFooter>(109);
            __builder2.AddAttribute(110, "Settings", Settings);
            __builder2.AddAttribute(111, "ShouldCall", ShouldCall);
            // HasHelp is fixed to true, so this modal's footer always gets the help option.
            __builder2.AddAttribute(112, "HasHelp", true);
            __builder2.CloseComponent();

        }));
        __builder.AddComponentReferenceCapture(113, (__value) => { Modal = (HxModal)__value; });
        __builder.CloseComponent();
        
        __builder.AddMarkupContent(114, "\n\n");

        __builder.OpenComponent<GridDialog<PayrollPeriodView>>(115);
        // ViewItem and GridDialogType are read at render time, so they have to be set before the
        // dialog is shown.
        __builder.AddAttribute(116, "Item", ViewItem);
        __builder.AddAttribute(117, "Type", GridDialogType);
        __builder.AddAttribute(118, "Settings", Settings);
        __builder.AddComponentReferenceCapture(119, (__value) => { GridDialog = (GridDialog<PayrollPeriodView>)__value; });
        __builder.CloseComponent();

        __builder.OpenComponent<PrintDialog>(120);
        // The print dialog takes no parameters; it is reached only through this captured
        // reference.
        __builder.AddComponentReferenceCapture(121, (__value) => { PrintDialog = (PrintDialog)__value; });
        __builder.CloseComponent();
    }
    
    #endregion
}
