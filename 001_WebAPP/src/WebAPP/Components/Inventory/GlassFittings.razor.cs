/*
 * Renders a glass-fittings inventory screen by hand through RenderTreeBuilder, on top of the
 * shared GridComponent base that holds the state (Settings, Loc, ModelItem, ViewItem,
 * ItemsPerPage, GridState, Query, ModalType). A header drives search, paging, add and print. A
 * paged HxGrid pulls rows through ViewDataProvider and reports selection back into ViewItem.
 * ViewItem then feeds the picture-preview modal and GridDialog. The add/edit modal hosts an
 * EditForm bound to ModelItem that submits through Save. Each child's reference is captured into
 * an inherited field (GridHeader, Grid, Modal, ModalPreview, GridDialog, PrintDialog), so other
 * members can reach the live instances after the first render.
 */
using System;
using System.Linq.Expressions;
using WebApp.Support.Enums;
using WebApp.Support.Components.Base;
using Data.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Data.Views;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.Extensions.Localization;
using Havit.Blazor.Components.Web;
using WebApp.Shared.GridTemplates;
using WebApp.Support.Extensions;
using WebApp.Support.Components.Settings;
using Microsoft.AspNetCore.Authorization;
using WebApp.Shared.ModalTemplates;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Components.Web;
using WebApp.Shared.DialogTemplates;
namespace WebApp.Components.Inventory;
/// <summary>
/// Grid rows, the preview and the dialogs work with GlassFittingView. The form binds ModelItem,
/// whose id, price, stock and picture properties come from the base class.
/// </summary>
public class GlassFittings : GridComponent<GlassFittingView, GlassFitting>
{
    /// <summary>
    /// Emits six sibling blocks in a fixed order: header, grid, edit modal, preview modal, grid
    /// dialog and print dialog. Sequence numbers are literal and rise through the file; nested
    /// fragments use the ranges skipped here, so Blazor's diff can match frames across renders.
    /// Never compute them at runtime.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridHeader>(0);
        builder.AddAttribute(1, "Settings", Settings);
        builder.AddAttribute(2, "DisplayMode", DisplayMode);
        builder.AddAttribute(3, "ShouldCall", ShouldCall);
        // The header reports a pair of strings. The first item is later shown as the search text
        // in the empty-grid template.
        builder.AddAttribute(4, "Query", EventCallback.Factory.Create<(string, string)>(this, OnQueryChanged));
        builder.AddAttribute(5, "ItemsPerPage", ItemsPerPage);
        builder.AddAttribute(6, "ItemsPerPageChanged", EventCallback.Factory.Create<int>(this, OnItemsPerPageChanged));
        // Setting the modal to Add also changes the title computed from ModalType when the edit
        // modal re-renders.
        builder.AddAttribute(7, "AddClicked", EventCallback.Factory.Create(this, () => OpenModal(ModalType.Add)));
        builder.AddAttribute(8, "PrintClicked", EventCallback.Factory.Create(this, () => PrintPdf()));
        // The reference is assigned by the renderer after the component is created, so GridHeader
        // is still null during the first render pass.
        builder.AddComponentReferenceCapture(9, value => GridHeader = (GridHeader)value);
        builder.CloseComponent();
        builder.AddMarkupContent(10, "\n\n");

        builder.OpenComponent<HxGrid<GlassFittingView>>(11);
        // A method group has no natural type, so it must be cast to the delegate type before it
        // can be passed as an object attribute.
        builder.AddAttribute(12, "DataProvider", (GridDataProviderDelegate<GlassFittingView>)ViewDataProvider);
        builder.AddAttribute(13, "SelectedDataItem", ViewItem);
        // Selecting a row flows through SelectedDataItemChanged, which is where ViewItem can be
        // updated. The same ViewItem is fed back into the grid, the preview modal and GridDialog.
        builder.AddAttribute(14, "SelectedDataItemChanged", EventCallback.Factory.Create<GlassFittingView>(this, SelectedDataItemChanged));
        builder.AddAttribute(15, "PageSize", (int?)ItemsPerPage);
        // GridState and OnGridStateChanged round-trip the grid's user state (page, sorting) so the
        // component keeps its own copy in sync.
        builder.AddAttribute(16, "CurrentUserState", GridState);
        builder.AddAttribute(17, "CurrentUserStateChanged", EventCallback.Factory.Create<GridUserState>(this, OnGridStateChanged));
        builder.AddAttribute(18, "Columns", (RenderFragment)BuildColumns);
        // The numbering jumps from 18 to 150 because 19 through 149 are used by BuildColumns and
        // the row templates it creates.
        builder.AddAttribute(150, "EmptyDataTemplate", (RenderFragment)(emptyBuilder =>
        {
            emptyBuilder.OpenComponent<GridEmpty>(151);
            emptyBuilder.AddAttribute(152, "Settings", Settings);
            // Passing the current search text lets the empty state tell "no data" apart from "no
            // match for this query".
            emptyBuilder.AddAttribute(153, "SearchQuery", Query.Item1);
            emptyBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(154, value => Grid = (HxGrid<GlassFittingView>)value);
        builder.CloseComponent();
        builder.AddMarkupContent(155, "\n\n");

        builder.OpenComponent<HxModal>(156);
        // The title is recomputed on every render from ModalType, so one modal serves every mode
        // that ModalType can take.
        builder.AddAttribute(157, "Title", Settings.Component.ModalTitle(ModalType, Loc));
        builder.AddAttribute(158, "DialogCssClass", ModalCss);
        builder.AddAttribute(159, "ShowCloseButton", (bool?)ShouldCall);
        builder.AddAttribute(160, "BodyTemplate", (RenderFragment)BuildForm);
        // The numbering jumps from 160 to 283 because 161 through 282 belong to BuildForm and
        // BuildFormFields.
        builder.AddAttribute(283, "FooterTemplate", (RenderFragment)(footerBuilder =>
        {
            footerBuilder.OpenComponent<ModalFooter>(284);
            footerBuilder.AddAttribute(285, "Settings", Settings);
            footerBuilder.AddAttribute(286, "ShouldCall", ShouldCall);
            footerBuilder.AddAttribute(287, "HasHelp", true);
            footerBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(288, value => Modal = (HxModal)value);
        builder.CloseComponent();
        builder.AddMarkupContent(289, "\n\n");

        builder.OpenComponent<HxModal>(290);
        // The title and image are read from ViewItem on every render, including while the preview
        // is closed.
        builder.AddAttribute(291, "Title", Loc.Modal["GlassFittingPreview_Title", ViewItem.Selector("Name", Loc)].Value);
        builder.AddAttribute(292, "Fullscreen", (ModalFullscreen?)ModalFullscreen.ExtraLargeDown);
        builder.AddAttribute(293, "Size", (ModalSize?)ModalSize.Small);
        // Clearing ViewItem when the preview closes also clears the grid's selected item and
        // GridDialog's Item on the next render, because all three read the same field.
        builder.AddAttribute(294, "OnClosed", EventCallback.Factory.Create(this, () => { ViewItem = null; }));
        builder.AddAttribute(295, "BodyTemplate", (RenderFragment)(previewBuilder =>
        {
            previewBuilder.OpenComponent<HxCard>(296);
            previewBuilder.AddAttribute(297, "ImageSrc", ViewItem.Selector("Picture", Loc));
            previewBuilder.AddAttribute(298, "ImageAlt", Loc.Form["Label_PictureAlt"].Value);
            previewBuilder.AddAttribute(299, "ImagePlacement", CardImagePlacement.Bottom);
            previewBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(300, value => ModalPreview = (HxModal)value);
        builder.CloseComponent();
        builder.AddMarkupContent(301, "\n\n");

        // GridDialog receives the selected row and a dialog type from the base class. The
        // confirmation flow itself lives in that component.
        builder.OpenComponent<GridDialog<GlassFittingView>>(302);
        builder.AddAttribute(303, "Item", ViewItem);
        builder.AddAttribute(304, "Type", GridDialogType);
        builder.AddAttribute(305, "Settings", Settings);
        builder.AddComponentReferenceCapture(306, value => GridDialog = (GridDialog<GlassFittingView>)value);
        builder.CloseComponent();
        builder.AddMarkupContent(307, "\n\n");

        // Only a reference is captured. PrintPdf, which the header's print button calls, can reach
        // the dialog through PrintDialog.
        builder.OpenComponent<PrintDialog>(308);
        builder.AddComponentReferenceCapture(309, value => PrintDialog = (PrintDialog)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Adds one HxGridColumn per field. Each sortable column pairs a SortKeySelector expression
    /// with a SortString of the same name. Text columns render through GridItemTemplate. Picture,
    /// Stock, Status and Options use their own templates.
    /// </summary>
    private void BuildColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxGridColumn<GlassFittingView>>(19);
        builder.AddAttribute(20, "Id", "Id");
        builder.AddAttribute(21, "HeaderText", Loc.Grid["Header_Id"].Value);
        builder.AddAttribute(22, "SortKeySelector", SortKey("Id"));
        builder.AddAttribute(23, "SortString", "Id");
        // Id and Key receive opposite IsDefaultSortColumn values, so exactly one of them is the
        // default. With SortById true the grid starts sorted by Id; with false it starts sorted by
        // Key.
        builder.AddAttribute(24, "IsDefaultSortColumn", Settings.Grid.SortById);
        builder.AddAttribute(25, "Visible", Settings.Grid.Id);
        // GridItemTemplate(27, ...) consumes sequences 27, 28 and 29, which is why the next
        // literal is 30. Each text column leaves the same three-number gap.
        builder.AddAttribute(26, "ItemTemplate", GridItemTemplate(27, "Id"));
        builder.CloseComponent();
        builder.AddMarkupContent(30, "\n        ");

        builder.OpenComponent<HxGridColumn<GlassFittingView>>(31);
        builder.AddAttribute(32, "Id", "Picture");
        builder.AddAttribute(33, "HeaderText", Loc.Grid["Header_Preview"].Value);
        // Picture has no SortKeySelector or SortString, so this column cannot be sorted.
        builder.AddAttribute(34, "ItemTemplate", (RenderFragment<GlassFittingView>)PictureTemplate);
        builder.CloseComponent();
        builder.AddMarkupContent(42, "\n        ");

        builder.OpenComponent<HxGridColumn<GlassFittingView>>(43);
        builder.AddAttribute(44, "Id", "Key");
        builder.AddAttribute(45, "HeaderText", Loc.Grid["Header_Key"].Value);
        builder.AddAttribute(46, "SortKeySelector", SortKey("Key"));
        builder.AddAttribute(47, "SortString", "Key");
        builder.AddAttribute(48, "IsDefaultSortColumn", !Settings.Grid.SortById);
        builder.AddAttribute(49, "ItemTemplate", GridItemTemplate(50, "Key"));
        builder.CloseComponent();
        builder.AddMarkupContent(53, "\n        ");

        builder.OpenComponent<HxGridColumn<GlassFittingView>>(54);
        builder.AddAttribute(55, "Id", "Name");
        builder.AddAttribute(56, "HeaderText", Loc.Grid["Header_Name"].Value);
        builder.AddAttribute(57, "SortKeySelector", SortKey("Name"));
        builder.AddAttribute(58, "SortString", "Name");
        builder.AddAttribute(59, "ItemTemplate", GridItemTemplate(60, "Name"));
        builder.CloseComponent();
        builder.AddMarkupContent(63, "\n        ");

        builder.OpenComponent<HxGridColumn<GlassFittingView>>(64);
        builder.AddAttribute(65, "Id", "Color");
        builder.AddAttribute(66, "HeaderText", Loc.Grid["Header_Color"].Value);
        builder.AddAttribute(67, "SortString", "Color");
        builder.AddAttribute(68, "SortKeySelector", SortKey("Color"));
        builder.AddAttribute(69, "ItemTemplate", GridItemTemplate(70, "Color"));
        builder.CloseComponent();
        builder.AddMarkupContent(73, "\n        ");

        builder.OpenComponent<HxGridColumn<GlassFittingView>>(74);
        builder.AddAttribute(75, "Id", "Brand");
        builder.AddAttribute(76, "HeaderText", Loc.Grid["Header_Brand"].Value);
        builder.AddAttribute(77, "SortString", "Brand");
        builder.AddAttribute(78, "SortKeySelector", SortKey("Brand"));
        builder.AddAttribute(79, "ItemTemplate", GridItemTemplate(80, "Brand"));
        builder.CloseComponent();
        builder.AddMarkupContent(83, "\n        ");

        builder.OpenComponent<HxGridColumn<GlassFittingView>>(84);
        builder.AddAttribute(85, "Id", "PriceWithGlass");
        builder.AddAttribute(86, "HeaderText", Loc.Grid["Header_PriceWithGlass"].Value);
        builder.AddAttribute(87, "SortKeySelector", SortKey("PriceWithGlass"));
        builder.AddAttribute(88, "SortString", "PriceWithGlass");
        builder.AddAttribute(89, "ItemTemplate", GridItemTemplate(90, "PriceWithGlass"));
        builder.CloseComponent();
        builder.AddMarkupContent(93, "\n        ");

        builder.OpenComponent<HxGridColumn<GlassFittingView>>(94);
        builder.AddAttribute(95, "Id", "PriceWithoutGlass");
        builder.AddAttribute(96, "HeaderText", Loc.Grid["Header_PriceWithoutGlass"].Value);
        builder.AddAttribute(97, "SortKeySelector", SortKey("PriceWithoutGlass"));
        builder.AddAttribute(98, "SortString", "PriceWithoutGlass");
        builder.AddAttribute(99, "ItemTemplate", GridItemTemplate(100, "PriceWithoutGlass"));
        builder.CloseComponent();
        builder.AddMarkupContent(103, "\n        ");

        builder.OpenComponent<HxGridColumn<GlassFittingView>>(104);
        builder.AddAttribute(105, "Id", "Stock");
        builder.AddAttribute(106, "HeaderText", Loc.Grid["Header_Stock"].Value);
        builder.AddAttribute(107, "SortString", "Stock");
        builder.AddAttribute(108, "SortKeySelector", SortKey("Stock"));
        builder.AddAttribute(109, "ItemTemplate", (RenderFragment<GlassFittingView>)StockTemplate);
        builder.CloseComponent();
        builder.AddMarkupContent(116, "\n        ");

        builder.OpenComponent<HxGridColumn<GlassFittingView>>(117);
        builder.AddAttribute(118, "Id", "Minimum");
        builder.AddAttribute(119, "HeaderText", Loc.Grid["Header_Minimum"].Value);
        builder.AddAttribute(120, "SortString", "Minimum");
        builder.AddAttribute(121, "SortKeySelector", SortKey("Minimum"));
        // Minimum is shown only when the user role is Administration or Warehouse. Every other
        // role, including an unset one, hides it.
        builder.AddAttribute(122, "Visible", Settings.UserRole is UserRole.Administration or UserRole.Warehouse);
        builder.AddAttribute(123, "ItemTemplate", GridItemTemplate(124, "Minimum"));
        builder.CloseComponent();
        builder.AddMarkupContent(127, "\n        ");

        builder.OpenComponent<HxGridColumn<GlassFittingView>>(128);
        builder.AddAttribute(129, "Id", "IsActive");
        builder.AddAttribute(130, "HeaderText", Loc.Grid["Header_Status"].Value);
        builder.AddAttribute(131, "SortString", "IsActive");
        // Status sorts by the raw IsActive value instead of the Selector lookup the other sortable
        // columns use.
        builder.AddAttribute(132, "SortKeySelector", (Expression<Func<GlassFittingView, IComparable>>)(i => i.IsActive));
        builder.AddAttribute(133, "Visible", Settings.Grid.Status);
        builder.AddAttribute(134, "ItemTemplate", (RenderFragment<GlassFittingView>)(context => statusBuilder =>
        {
            statusBuilder.OpenComponent<GridStatus>(135);
            statusBuilder.AddAttribute(136, "IsActive", context.IsActive);
            statusBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(137, "\n        ");

        builder.OpenComponent<HxGridColumn<GlassFittingView>>(138);
        builder.AddAttribute(139, "Id", "Options");
        builder.AddAttribute(140, "HeaderText", Loc.Grid["Header_Options"].Value);
        builder.AddAttribute(141, "Visible", Settings.Grid.Options.Visible);
        builder.AddAttribute(142, "ItemTemplate", (RenderFragment<GlassFittingView>)OptionsTemplate);
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds an expression, not a compiled delegate, that calls Selector with the captured
    /// property name and the localizer. Each column gets its own key, and a row is ordered by
    /// whatever Selector returns for that name.
    /// </summary>
    private Expression<Func<GlassFittingView, IComparable>> SortKey(string property) => i => i.Selector(property, Loc);

    /// <summary>
    /// Static, because it needs no instance state. The returned template opens GridItem at sequence
    /// and uses sequence + 1 and sequence + 2 for its two attributes. A caller must therefore leave
    /// three numbers free; for example, 50 uses 50, 51 and 52, and the next literal is 53.
    /// </summary>
    private static RenderFragment<GlassFittingView> GridItemTemplate(int sequence, string property) => item => itemBuilder =>
    {
        itemBuilder.OpenComponent<GridItem<GlassFittingView>>(sequence);
        itemBuilder.AddAttribute(sequence + 1, "Item", item);
        itemBuilder.AddAttribute(sequence + 2, "Property", property);
        itemBuilder.CloseComponent();
    };

    /// <summary>
    /// Centres the thumbnail on a grey strip at a fixed 71px height. Width auto keeps the image's
    /// aspect ratio. Its sequences 35 through 41 fill the gap between the Picture column (34) and
    /// the next markup (42).
    /// </summary>
    private RenderFragment PictureTemplate(GlassFittingView context) => builder =>
    {
        builder.OpenElement(35, "div");
        builder.AddAttribute(36, "class", "d-flex justify-content-center");
        builder.AddAttribute(37, "style", "background-color: #f6f6f6");
        builder.OpenElement(38, "img");
        builder.AddAttribute(39, "style", "width: auto; height: 71px;");
        builder.AddAttribute(40, "src", context.Selector("Picture", Loc));
        builder.AddAttribute(41, "alt", "...");
        builder.CloseElement();
        builder.CloseElement();
    };

    private RenderFragment StockTemplate(GlassFittingView context) => builder =>
    {
        // Stock at or above Minimum is shown as plain text. For example, Stock 5 with Minimum 3
        // prints 5, and Stock 0 with Minimum 0 also prints plain text because 0 >= 0.
        if (context.Stock >= context.Minimum)
        {
            builder.AddContent(110, context.Selector("Stock", Loc));
            // The early return keeps the badge below from also being emitted for rows that are in
            // stock.
            return;
        }
        builder.OpenComponent<HxBadge>(111);
        builder.AddAttribute(112, "Type", (BadgeType?)BadgeType.RoundedPill);
        // Below the minimum, an empty stock gets a danger pill and any other shortfall a warning
        // pill. For example, Stock 2 with Minimum 3 gives warning, and Stock 0 with Minimum 3
        // gives danger.
        builder.AddAttribute(113, "Color", (ThemeColor?)(context.Stock == 0 ? ThemeColor.Danger : ThemeColor.Warning));
        builder.AddAttribute(114, "ChildContent", (RenderFragment)(badgeBuilder => badgeBuilder.AddContent(115, context.Selector("Stock", Loc))));
        builder.CloseComponent();
    };

    /// <summary>
    /// Each lambda captures this row's context, so the restore, update and delete buttons of a row
    /// always act on that row, not on ViewItem.
    /// </summary>
    private RenderFragment OptionsTemplate(GlassFittingView context) => builder =>
    {
        builder.OpenComponent<GridOptions<GlassFittingView>>(143);
        builder.AddAttribute(144, "Item", context);
        builder.AddAttribute(145, "Settings", Settings);
        builder.AddAttribute(146, "ShouldCall", ShouldCall);
        // Restore, update and delete are raised by GridOptions. Which buttons appear there depends
        // on Settings, ShouldCall and the item, not on this method.
        builder.AddAttribute(147, "RestoreButtonClicked", EventCallback.Factory.Create(this, () => RestoreItem(context)));
        builder.AddAttribute(148, "UpdateButtonClicked", EventCallback.Factory.Create(this, () => UpdateItem(context)));
        builder.AddAttribute(149, "DeleteButtonClicked", EventCallback.Factory.Create(this, () => DeleteItem(context)));
        builder.CloseComponent();
    };

    /// <summary>
    /// Wraps the fields in an EditForm over ModelItem. OnValidSubmit invokes Save only after
    /// validation succeeds, so an invalid form never reaches Save.
    /// </summary>
    private void BuildForm(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(161);
        // Model is passed as object to match the EditForm parameter. The form's EditContext is
        // built around whatever ModelItem holds at that moment.
        builder.AddAttribute(162, "Model", (object)ModelItem);
        builder.AddAttribute(163, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, () => Save()));
        builder.AddAttribute(164, "AdditionalAttributes", EditFormAttributes);
        // The EditContext argument is ignored. Every render returns the same BuildFormFields
        // fragment, which binds to ModelItem directly.
        builder.AddAttribute(165, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormFields));
        builder.CloseComponent();
    }

    /// <summary>
    /// The DataAnnotationsValidator must sit inside the EditForm so that model annotations are
    /// checked on submit. Each input binds with a Value, ValueChanged and ValueExpression triple.
    /// The expression names the field for validation, and the callback writes the edited value
    /// straight back into ModelItem.
    /// </summary>
    private void BuildFormFields(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DataAnnotationsValidator>(166);
        builder.CloseComponent();
        builder.AddMarkupContent(167, "\n            ");
        builder.OpenElement(168, "div");
        builder.AddAttribute(169, "class", "row");

        builder.OpenElement(170, "div");
        builder.AddAttribute(171, "class", "col-12 col-sm-3 mb-3");
        builder.OpenComponent<HxInputNumber<int>>(172);
        builder.AddAttribute(173, "Label", Loc.Form["Label_Id"].Value);
        // Id is displayed but disabled, so the user can see it but not edit it. Its binding is
        // kept so the field still takes part in validation.
        builder.AddAttribute(174, "Enabled", (bool?)false);
        builder.AddAttribute(175, "Value", ModelItem.Id);
        builder.AddAttribute(176, "ValueChanged", EventCallback.Factory.Create<int>(this, value => ModelItem.Id = value));
        builder.AddAttribute(177, "ValueExpression", (Expression<Func<int>>)(() => ModelItem.Id));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(178, "\n                ");

        builder.OpenElement(179, "div");
        builder.AddAttribute(180, "class", "col-12 col-sm-9 mb-3");
        builder.OpenComponent<HxInputText>(181);
        builder.AddAttribute(182, "Label", Loc.Form["Label_Key"].Value);
        builder.AddAttribute(183, "Value", ModelItem.Key);
        builder.AddAttribute(184, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelItem.Key = value));
        builder.AddAttribute(185, "ValueExpression", (Expression<Func<string>>)(() => ModelItem.Key));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(186, "\n                ");

        builder.OpenElement(187, "div");
        builder.AddAttribute(188, "class", "col-12 col-sm-9 mb-3");
        builder.OpenComponent<HxInputText>(189);
        builder.AddAttribute(190, "Label", Loc.Form["Label_Name"].Value);
        builder.AddAttribute(191, "Value", ModelItem.Name);
        builder.AddAttribute(192, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelItem.Name = value));
        builder.AddAttribute(193, "ValueExpression", (Expression<Func<string>>)(() => ModelItem.Name));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(194, "\n                ");

        builder.OpenElement(195, "div");
        builder.AddAttribute(196, "class", " col-6 col-sm-8 mb-3");
        // Nullable selects map an item's Id to the nullable foreign key. Choosing the NullText
        // entry stores null, and NullDataText is the text for the case where there is no list
        // data.
        builder.OpenComponent<HxSelect<int?, GlassFittingColor>>(197);
        builder.AddAttribute(198, "Label", Loc.Form["Label_GlassFittingColor"].Value);
        builder.AddAttribute(199, "Data", ListService.GlassFittingColor);
        builder.AddAttribute(200, "TextSelector", (Func<GlassFittingColor, string>)(i => i.Name));
        builder.AddAttribute(201, "ValueSelector", (Func<GlassFittingColor, int?>)(i => i.Id));
        builder.AddAttribute(202, "Nullable", (bool?)true);
        builder.AddAttribute(203, "NullText", Loc.Form["Select_NullItem"].Value);
        builder.AddAttribute(204, "NullDataText", Loc.Form["Select_NullData"].Value);
        builder.AddAttribute(205, "Value", ModelItem.GlassFittingColorId);
        builder.AddAttribute(206, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelItem.GlassFittingColorId = value));
        builder.AddAttribute(207, "ValueExpression", (Expression<Func<int?>>)(() => ModelItem.GlassFittingColorId));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(208, "\n                ");

        builder.OpenElement(209, "div");
        builder.AddAttribute(210, "class", "col-6 col-sm-4 mb-3");
        builder.OpenComponent<HxSelect<int?, GlassFittingBrand>>(211);
        builder.AddAttribute(212, "Label", Loc.Form["Label_GlassFittingBrand"].Value);
        builder.AddAttribute(213, "Data", ListService.GlassFittingBrands);
        builder.AddAttribute(214, "TextSelector", (Func<GlassFittingBrand, string>)(i => i.Name));
        builder.AddAttribute(215, "ValueSelector", (Func<GlassFittingBrand, int?>)(i => i.Id));
        builder.AddAttribute(216, "Nullable", (bool?)true);
        builder.AddAttribute(217, "NullText", Loc.Form["Select_NullItem"].Value);
        builder.AddAttribute(218, "NullDataText", Loc.Form["Select_NullData"].Value);
        builder.AddAttribute(219, "Value", ModelItem.GlassFittingBrandId);
        builder.AddAttribute(220, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelItem.GlassFittingBrandId = value));
        builder.AddAttribute(221, "ValueExpression", (Expression<Func<int?>>)(() => ModelItem.GlassFittingBrandId));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(222, "\n                ");

        builder.OpenElement(223, "div");
        builder.AddAttribute(224, "class", "col-6 col-sm-6 mb-3 ");
        builder.OpenComponent<HxInputNumber<float?>>(225);
        builder.AddAttribute(226, "Label", Loc.Form["Label_PriceWithGlass"].Value);
        // The "$" is only a visual prefix; the bound value stays a nullable float without any
        // currency text.
        builder.AddAttribute(227, "InputGroupStartText", "$");
        builder.AddAttribute(228, "Value", ModelItem.PriceWithGlass);
        builder.AddAttribute(229, "ValueChanged", EventCallback.Factory.Create<float?>(this, value => ModelItem.PriceWithGlass = value));
        builder.AddAttribute(230, "ValueExpression", (Expression<Func<float?>>)(() => ModelItem.PriceWithGlass));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(231, "\n                ");

        builder.OpenElement(232, "div");
        builder.AddAttribute(233, "class", "col-6 col-sm-6 mb-3");
        builder.OpenComponent<HxInputNumber<float?>>(234);
        builder.AddAttribute(235, "Label", Loc.Form["Label_PriceWithoutGlass"].Value);
        builder.AddAttribute(236, "InputGroupStartText", "$");
        builder.AddAttribute(237, "Value", ModelItem.PriceWithoutGlass);
        builder.AddAttribute(238, "ValueChanged", EventCallback.Factory.Create<float?>(this, value => ModelItem.PriceWithoutGlass = value));
        builder.AddAttribute(239, "ValueExpression", (Expression<Func<float?>>)(() => ModelItem.PriceWithoutGlass));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(240, "\n                ");

        builder.OpenElement(241, "div");
        builder.AddAttribute(242, "class", "col-6 col-sm-6 mb-3");
        builder.OpenComponent<HxInputNumber<int?>>(243);
        builder.AddAttribute(244, "Label", Loc.Form["Label_Stock"].Value);
        builder.AddAttribute(245, "Value", ModelItem.Stock);
        builder.AddAttribute(246, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelItem.Stock = value));
        builder.AddAttribute(247, "ValueExpression", (Expression<Func<int?>>)(() => ModelItem.Stock));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(248, "\n                ");

        builder.OpenElement(249, "div");
        builder.AddAttribute(250, "class", "col-6 col-sm-6 mb-3");
        builder.OpenComponent<HxInputNumber<int?>>(251);
        builder.AddAttribute(252, "Label", Loc.Form["Label_Minimum"].Value);
        builder.AddAttribute(253, "Value", ModelItem.Minimum);
        builder.AddAttribute(254, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelItem.Minimum = value));
        builder.AddAttribute(255, "ValueExpression", (Expression<Func<int?>>)(() => ModelItem.Minimum));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(256, "\n                ");

        builder.OpenElement(257, "div");
        builder.AddAttribute(258, "class", "flex-grow-1 w-100");
        builder.OpenComponent<HxInputFile>(259);
        builder.AddAttribute(260, "Label", Loc.Form["Label_Picture"].Value);
        // Choosing a file only stores the change arguments in FileChangeEventArgs. Reading or
        // uploading the file happens elsewhere.
        builder.AddAttribute(261, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, args => FileChangeEventArgs = args));
        builder.AddAttribute(262, "Accept", "image/*");
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(263, "\n                ");

        builder.OpenElement(264, "div");
        builder.AddAttribute(265, "class", "flex-fill ms-3 mt-auto");
        // Covers three states. With no picture and an upload running, a spinner shows. With no
        // picture and no upload, the cell stays empty. With a picture, an eye button toggles the
        // preview below.
        if (string.IsNullOrEmpty(ModelItem.Picture))
        {
            if (UploadingFile)
            {
                builder.OpenComponent<HxSpinner>(266);
                builder.AddAttribute(267, "Color", ThemeColor.Primary);
                builder.CloseComponent();
            }
        }
        else
        {
            builder.OpenComponent<HxCollapseToggleButton>(268);
            builder.AddAttribute(269, "Icon", BootstrapIcon.Eye);
            // This target must match the HxCollapse Id "picturePreview" further down, or the
            // button expands nothing.
            builder.AddAttribute(270, "CollapseTarget", "#picturePreview");
            builder.AddAttribute(271, "Color", (ThemeColor?)ThemeColor.Primary);
            builder.AddAttribute(272, "Outline", (bool?)true);
            builder.CloseComponent();
        }
        builder.CloseElement();
        builder.AddMarkupContent(273, "\n                ");

        builder.OpenElement(274, "div");
        // The bottom margin is added only when Picture is exactly the empty string. A null Picture
        // gets an empty class.
        builder.AddAttribute(275, "class", ModelItem.Picture == string.Empty ? "mb-3" : "");
        // The collapse is always rendered, even without a picture, and stays hidden until the
        // toggle button opens it. Its card shows ModelItem.Picture as the image source.
        builder.OpenComponent<HxCollapse>(276);
        builder.AddAttribute(277, "Id", "picturePreview");
        builder.AddAttribute(278, "ChildContent", (RenderFragment)(collapseBuilder =>
        {
            collapseBuilder.OpenComponent<HxCard>(279);
            collapseBuilder.AddAttribute(280, "ImageSrc", ModelItem.Picture);
            collapseBuilder.AddAttribute(281, "ImageAlt", Loc.Form["Label_PictureAlt"].Value);
            collapseBuilder.AddAttribute(282, "ImagePlacement", CardImagePlacement.Bottom);
            collapseBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        // Closes the row div opened at the start of BuildFormFields, so every field above shares
        // one Bootstrap grid row.
        builder.CloseElement();
    }
}
