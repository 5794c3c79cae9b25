/*
 * Builds the inventory screen for glass fitting brands by hand with a RenderTreeBuilder instead of
 * Razor markup: a header bar, a paged HxGrid of brand views, an add/edit modal, a confirmation
 * dialog and a print dialog. State such as Settings, ShouldCall, ItemsPerPage, GridState,
 * ModelItem, ViewItem and ModalType comes from the GridComponent base, and every render reads its
 * current values. Header and row buttons call base methods (OpenModal, PrintPdf, RestoreItem,
 * UpdateItem, DeleteItem). Those methods act on the child components through references captured
 * here.
 */
using Blazored.LocalStorage;
using Data.Models;
using Data.Views;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Png;
using SixLabors.ImageSharp.Processing;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using WebApp.Support.Components.Settings;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Shared.GridTemplates;
using WebApp.Shared.DialogTemplates;
using WebApp.Shared.ModalTemplates;
using WebApp.Support.Components.Base;
using WebApp.Support.Functions;
using Task = System.Threading.Tasks.Task;

namespace WebApp.Components.Inventory;

/// <summary>
/// Grid page whose rows are GlassFittingBrandView records and whose edit form binds a
/// GlassFittingBrand entity.
/// </summary>
public class GlassFittingBrands : GridComponent<GlassFittingBrandView, GlassFittingBrand>
{
    #region Rendering

    /// <summary>
    /// Sequence numbers are fixed per source position so Blazor can diff renders. The numbers 17 to
    /// 61 are used by RenderColumns, which fills the gap between the Columns and EmptyDataTemplate
    /// attributes.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridHeader>(0);
        builder.AddAttribute(1, "Settings", Settings);
        builder.AddAttribute(2, "ShouldCall", ShouldCall);
        // The header reports its query as a (string, string) tuple and its page size as an int
        // through these callbacks.
        builder.AddAttribute(3, "Query", EventCallback.Factory.Create<(string, string)>(this, OnQueryChanged));
        builder.AddAttribute(4, "ItemsPerPage", ItemsPerPage);
        builder.AddAttribute(5, "ItemsPerPageChanged", EventCallback.Factory.Create<int>(this, OnItemsPerPageChanged));
        builder.AddAttribute(6, "AddClicked", EventCallback.Factory.Create(this, () => OpenModal(ModalType.Add)));
        builder.AddAttribute(7, "PrintClicked", EventCallback.Factory.Create(this, () => PrintPdf()));
        // The captured reference stays null until the first render completes, so base methods must
        // not use GridHeader before then.
        builder.AddComponentReferenceCapture(8, value => GridHeader = (GridHeader)value);
        builder.CloseComponent();

        builder.OpenComponent<HxGrid<GlassFittingBrandView>>(10);
        // The grid pulls rows on demand through ViewDataProvider, so paging and sorting requests
        // go to the base class rather than to a list held here.
        builder.AddAttribute(11, "DataProvider", new GridDataProviderDelegate<GlassFittingBrandView>(ViewDataProvider));
        // The casts to nullable types here and below match the nullable parameter types of the
        // Havit components.
        builder.AddAttribute(12, "PageSize", (int?)ItemsPerPage);
        builder.AddAttribute(13, "CurrentUserState", GridState);
        builder.AddAttribute(14, "CurrentUserStateChanged",
            EventCallback.Factory.Create<GridUserState>(this, OnGridStateChanged));
        builder.AddAttribute(15, "SelectionEnabled", false);
        builder.AddAttribute(16, "Columns", (RenderFragment)RenderColumns);
        builder.AddAttribute(62, "EmptyDataTemplate", (RenderFragment)(emptyBuilder =>
        {
            emptyBuilder.OpenComponent<GridEmpty>(63);
            emptyBuilder.AddAttribute(64, "Settings", Settings);
            // Uses only the first element of the Query tuple as the search text shown in the
            // empty-state message.
            emptyBuilder.AddAttribute(65, "SearchQuery", Query.Item1);
            emptyBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(66, value => Grid = (HxGrid<GlassFittingBrandView>)value);
        builder.CloseComponent();

        builder.OpenComponent<HxModal>(68);
        // The title is recomputed on each render from ModalType, so the same modal shows an add or
        // an edit heading once the base changes ModalType and rerenders.
        builder.AddAttribute(69, "Title", Extensions.ModalTitle(Settings.Component, ModalType, Loc));
        builder.AddAttribute(70, "DialogCssClass", ModalCss);
        // The close button is shown only when ShouldCall is true.
        builder.AddAttribute(71, "ShowCloseButton", (bool?)ShouldCall);
        builder.AddAttribute(72, "BodyTemplate", (RenderFragment)(bodyBuilder =>
        {
            bodyBuilder.OpenComponent<EditForm>(73);
            bodyBuilder.AddAttribute(74, "Model", ModelItem);
            // Save runs only after every validator passes. The lambda drops the EditContext
            // argument because Save takes none.
            bodyBuilder.AddAttribute(75, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, () => Save()));
            bodyBuilder.AddAttribute(76, "AdditionalAttributes", EditFormAttributes);
            bodyBuilder.AddAttribute(77, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                // Validates ModelItem's data annotations, including nested properties marked for
                // complex validation, which the plain DataAnnotationsValidator would skip.
                formBuilder.OpenComponent<ObjectGraphDataAnnotationsValidator>(78);
                formBuilder.CloseComponent();

                formBuilder.OpenElement(80, "div");
                formBuilder.AddAttribute(81, "class", "row");

                formBuilder.OpenElement(82, "div");
                formBuilder.AddAttribute(83, "class", "col-12 col-sm-3");
                formBuilder.OpenComponent<HxInputNumber<int>>(84);
                // The cast makes the attribute a plain string, so the Label parameter receives the
                // text and not the localizer's return object.
                formBuilder.AddAttribute(85, "Label", (string)Loc.Form["Label_Id"]);
                // The Id is shown for reference but is not editable, so the ValueChanged handler
                // below only fires if the input is enabled.
                formBuilder.AddAttribute(86, "Enabled", (bool?)false);
                formBuilder.AddAttribute(87, "Value", ModelItem.Id);
                formBuilder.AddAttribute(88, "ValueChanged",
                    EventCallback.Factory.Create<int>(this, value => ModelItem.Id = value));
                // ValueExpression gives the input its field identity in the EditContext;
                // validation messages and CSS state are tied to it.
                formBuilder.AddAttribute(89, "ValueExpression", (Expression<Func<int>>)(() => ModelItem.Id));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();

                formBuilder.OpenElement(91, "div");
                formBuilder.AddAttribute(92, "class", "col-12 col-sm-9");
                formBuilder.OpenComponent<HxInputText>(93);
                formBuilder.AddAttribute(94, "Label", (string)Loc.Form["Label_Name"]);
                formBuilder.AddAttribute(95, "Value", ModelItem.Name);
                formBuilder.AddAttribute(96, "ValueChanged",
                    EventCallback.Factory.Create<string>(this, value => ModelItem.Name = value));
                // Binds the name two-way: ValueChanged writes edits straight into ModelItem, which
                // the form then validates on submit.
                formBuilder.AddAttribute(97, "ValueExpression", (Expression<Func<string>>)(() => ModelItem.Name));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();

                formBuilder.CloseElement();
            }));
            bodyBuilder.CloseComponent();
        }));
        builder.AddAttribute(98, "FooterTemplate", (RenderFragment)(footerBuilder =>
        {
            footerBuilder.OpenComponent<ModalFooter>(99);
            footerBuilder.AddAttribute(100, "Settings", Settings);
            footerBuilder.AddAttribute(101, "ShouldCall", ShouldCall);
            // Turns on the help button in the shared modal footer.
            footerBuilder.AddAttribute(102, "HasHelp", true);
            footerBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(103, value => Modal = (HxModal)value);
        builder.CloseComponent();

        builder.OpenComponent<GridDialog<GlassFittingBrandView>>(105);
        // The dialog shows whichever ViewItem and GridDialogType the base last set, and rereads
        // them on each render.
        builder.AddAttribute(106, "Item", ViewItem);
        builder.AddAttribute(107, "Type", GridDialogType);
        builder.AddAttribute(108, "Settings", Settings);
        builder.AddComponentReferenceCapture(109, value => GridDialog = (GridDialog<GlassFittingBrandView>)value);
        builder.CloseComponent();

        builder.OpenComponent<PrintDialog>(111);
        builder.AddComponentReferenceCapture(112, value => PrintDialog = (PrintDialog)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Defines the four grid columns. The Id and Name columns take turns as the default sort,
    /// depending on Settings.Grid.SortById, so there is one default sort column at a time.
    /// </summary>
    private void RenderColumns(RenderTreeBuilder columnsBuilder)
    {
        columnsBuilder.OpenComponent<HxGridColumn<GlassFittingBrandView>>(17);
        columnsBuilder.AddAttribute(18, "Id", "Id");
        columnsBuilder.AddAttribute(19, "HeaderText", (string)Loc.Grid["Header_Id"]);
        // The sort key goes through Extensions.Selector with the localizer. The IsActive column
        // below instead sorts on the raw boolean.
        columnsBuilder.AddAttribute(20, "SortKeySelector",
            (Expression<Func<GlassFittingBrandView, IComparable>>)(i => Extensions.Selector(i, "Id", Loc)));
        columnsBuilder.AddAttribute(21, "SortString", "Id");
        // When SortById is true this column is the default sort; the Name column uses the
        // negation.
        columnsBuilder.AddAttribute(22, "IsDefaultSortColumn", Settings.Grid.SortById);
        columnsBuilder.AddAttribute(23, "Visible", Settings.Grid.Id);
        columnsBuilder.AddAttribute(24, "ItemTemplate", (RenderFragment<GlassFittingBrandView>)(i => itemBuilder =>
        {
            itemBuilder.OpenComponent<GridItem<GlassFittingBrandView>>(25);
            itemBuilder.AddAttribute(26, "Item", i);
            itemBuilder.AddAttribute(27, "Property", "Id");
            itemBuilder.CloseComponent();
        }));
        columnsBuilder.CloseComponent();

        columnsBuilder.OpenComponent<HxGridColumn<GlassFittingBrandView>>(29);
        columnsBuilder.AddAttribute(30, "Id", "Name");
        columnsBuilder.AddAttribute(31, "HeaderText", (string)Loc.Grid["Header_Name"]);
        columnsBuilder.AddAttribute(32, "SortKeySelector",
            (Expression<Func<GlassFittingBrandView, IComparable>>)(i => Extensions.Selector(i, "Name", Loc)));
        columnsBuilder.AddAttribute(33, "SortString", "Name");
        columnsBuilder.AddAttribute(34, "IsDefaultSortColumn", !Settings.Grid.SortById);
        // This column has no Visible attribute, so settings cannot hide it, unlike the Id, Status
        // and Options columns.
        columnsBuilder.AddAttribute(35, "ItemTemplate", (RenderFragment<GlassFittingBrandView>)(i => itemBuilder =>
        {
            itemBuilder.OpenComponent<GridItem<GlassFittingBrandView>>(36);
            itemBuilder.AddAttribute(37, "Item", i);
            itemBuilder.AddAttribute(38, "Property", "Name");
            itemBuilder.CloseComponent();
        }));
        columnsBuilder.CloseComponent();

        columnsBuilder.OpenComponent<HxGridColumn<GlassFittingBrandView>>(40);
        columnsBuilder.AddAttribute(41, "Id", "IsActive");
        columnsBuilder.AddAttribute(42, "HeaderText", (string)Loc.Grid["Header_Status"]);
        columnsBuilder.AddAttribute(43, "SortKeySelector",
            (Expression<Func<GlassFittingBrandView, IComparable>>)(i => i.IsActive));
        columnsBuilder.AddAttribute(44, "SortString", "IsActive");
        columnsBuilder.AddAttribute(45, "Visible", Settings.Grid.Status);
        columnsBuilder.AddAttribute(46, "ItemTemplate", (RenderFragment<GlassFittingBrandView>)(context => itemBuilder =>
        {
            // Renders the row's active flag through GridStatus instead of as a raw property value.
            itemBuilder.OpenComponent<GridStatus>(47);
            itemBuilder.AddAttribute(48, "IsActive", context.IsActive);
            itemBuilder.CloseComponent();
        }));
        columnsBuilder.CloseComponent();

        // This column has neither a sort key nor a sort string, so the grid offers no sorting on
        // it.
        columnsBuilder.OpenComponent<HxGridColumn<GlassFittingBrandView>>(50);
        columnsBuilder.AddAttribute(51, "Id", "Options");
        columnsBuilder.AddAttribute(52, "HeaderText", (string)Loc.Grid["Header_Options"]);
        columnsBuilder.AddAttribute(53, "Visible", Settings.Grid.Options.Visible);
        columnsBuilder.AddAttribute(54, "ItemTemplate", (RenderFragment<GlassFittingBrandView>)(context => itemBuilder =>
        {
            itemBuilder.OpenComponent<GridOptions<GlassFittingBrandView>>(55);
            itemBuilder.AddAttribute(56, "Item", context);
            itemBuilder.AddAttribute(57, "Settings", Settings);
            itemBuilder.AddAttribute(58, "ShouldCall", ShouldCall);
            // Each lambda captures its own row's context, so a button acts on the row it was
            // rendered in.
            itemBuilder.AddAttribute(59, "RestoreButtonClicked", EventCallback.Factory.Create(this, () => RestoreItem(context)));
            itemBuilder.AddAttribute(60, "UpdateButtonClicked", EventCallback.Factory.Create(this, () => UpdateItem(context)));
            itemBuilder.AddAttribute(61, "DeleteButtonClicked", EventCallback.Factory.Create(this, () => DeleteItem(context)));
            itemBuilder.CloseComponent();
        }));
        columnsBuilder.CloseComponent();
    }

    #endregion
}
