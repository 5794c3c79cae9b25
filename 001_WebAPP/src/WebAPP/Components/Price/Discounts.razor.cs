/*
 * Renders a Blazor page that lists discount records in a grid and edits them in a modal form,
 * building the render tree by hand instead of from markup. BuildRenderTree lays out a header bar,
 * a paged HxGrid whose rows come from ModelDataProvider, a modal holding the edit form, a detail
 * dialog and a print dialog, and captures each into a reference field for the GridComponent base
 * to drive. The modal form edits ModelItem through helper methods that each write a fixed block of
 * frames starting from a base sequence number. Validation runs through FluentValidation, and Save
 * is reached only from a valid submit.
 */
using Blazored.FluentValidation;
using Data.Models;
using Data.Models.Base;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using WebApp.Shared.DialogTemplates;
using WebApp.Shared.GridTemplates;
using WebApp.Shared.ModalTemplates;
using WebApp.Support.Components.Base;
using WebApp.Support.Components.Settings;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Components.Price
{
    /// <summary>
    /// Supplies only the layout; paging, grid state, modal type, the edited item and the add,
    /// update, delete and restore actions are inherited from GridComponent, with Discount used for
    /// both type arguments.
    /// </summary>
    public class Discounts : GridComponent<Discount, Discount>
    {
        /// <summary>
        /// Sequence numbers are fixed per call site so the Blazor diff can match frames between
        /// renders. The numbers used inside BuildColumns (15 to 60) and the modal body (73 to 405)
        /// fill the gaps left here, so every literal in the component stays unique.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The header gets the page size and the search query with their change handlers; its
            // Add button opens the modal in add mode and its Print button runs PrintPdf.
            builder.OpenComponent<GridHeader>(0);
            builder.AddAttribute(1, "Settings", Settings);
            builder.AddAttribute(2, "ShouldCall", ShouldCall);
            // The query is a pair of strings; only Query.Item1 is read in this file, as the search
            // text that EmptyDataTemplate shows.
            builder.AddAttribute(3, "Query", EventCallback.Factory.Create<(string, string)>(this, OnQueryChanged));
            builder.AddAttribute(4, "ItemsPerPage", ItemsPerPage);
            builder.AddAttribute(5, "ItemsPerPageChanged", EventCallback.Factory.Create<int>(this, OnItemsPerPageChanged));
            builder.AddAttribute(6, "AddClicked", EventCallback.Factory.Create(this, async () => await OpenModal(ModalType.Add)));
            builder.AddAttribute(7, "PrintClicked", EventCallback.Factory.Create(this, async () => await PrintPdf()));
            // The reference is assigned after the header has rendered, so it is null during the
            // first BuildRenderTree pass.
            builder.AddComponentReferenceCapture(8, value => GridHeader = (GridHeader)value);
            builder.CloseComponent();

            builder.OpenComponent<HxGrid<Discount>>(9);
            // Rows are requested on demand through ModelDataProvider, so the grid asks for each
            // page and sort order itself instead of receiving a full list.
            builder.AddAttribute(10, "DataProvider", new GridDataProviderDelegate<Discount>(ModelDataProvider));
            builder.AddAttribute(11, "PageSize", (int?)ItemsPerPage);
            // GridState and its change callback form a two-way binding, so the page and sort
            // chosen in the grid are stored on the component.
            builder.AddAttribute(12, "CurrentUserState", GridState);
            builder.AddAttribute(13, "CurrentUserStateChanged", EventCallback.Factory.Create<GridUserState>(this, OnGridStateChanged));
            builder.AddAttribute(14, "Columns", new RenderFragment(BuildColumns));
            builder.AddAttribute(61, "EmptyDataTemplate", new RenderFragment(emptyBuilder =>
            {
                emptyBuilder.OpenComponent<GridEmpty>(62);
                emptyBuilder.AddAttribute(63, "Settings", Settings);
                emptyBuilder.AddAttribute(64, "SearchQuery", Query.Item1);
                emptyBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(65, value => Grid = (HxGrid<Discount>)value);
            builder.CloseComponent();

            builder.OpenComponent<HxModal>(67);
            // One modal serves every mode; its title is computed from ModalType on each render, so
            // it follows the mode the modal was opened in, such as ModalType.Add from the header.
            builder.AddAttribute(68, "Title", Settings.Component.ModalTitle(ModalType, Loc));
            builder.AddAttribute(69, "DialogCssClass", ModalCss);
            // The close button is shown only when ShouldCall is true.
            builder.AddAttribute(70, "ShowCloseButton", (bool?)ShouldCall);
            builder.AddAttribute(71, "Size", (ModalSize?)ModalSize.Small);
            builder.AddAttribute(72, "BodyTemplate", new RenderFragment(BuildModalBody));
            // HasHelp is always true here; the footer gets the same Settings and ShouldCall values
            // as the header.
            builder.AddAttribute(406, "FooterTemplate", new RenderFragment(footerBuilder =>
            {
                footerBuilder.OpenComponent<ModalFooter>(407);
                footerBuilder.AddAttribute(408, "Settings", Settings);
                footerBuilder.AddAttribute(409, "ShouldCall", ShouldCall);
                footerBuilder.AddAttribute(410, "HasHelp", true);
                footerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(411, value => Modal = (HxModal)value);
            builder.CloseComponent();

            builder.OpenComponent<GridDialog<Discount>>(413);
            // Shows ViewItem in the mode given by GridDialogType, both read again on every render.
            builder.AddAttribute(414, "Item", ViewItem);
            builder.AddAttribute(415, "Type", GridDialogType);
            builder.AddAttribute(416, "Settings", Settings);
            builder.AddComponentReferenceCapture(417, value => GridDialog = (GridDialog<Discount>)value);
            builder.CloseComponent();

            // Takes no parameters; it is used only through the captured PrintDialog reference.
            builder.OpenComponent<PrintDialog>(419);
            builder.AddComponentReferenceCapture(420, value => PrintDialog = (PrintDialog)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Defines five columns in display order. Id, glass type and thickness take their text and
        /// sort key from the same Selector lookup by property name, while Status and Options draw
        /// their cells with item templates.
        /// </summary>
        private void BuildColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxGridColumn<Discount>>(15);
            builder.AddAttribute(16, "Id", "Id");
            builder.AddAttribute(17, "HeaderText", Loc.Grid["Header_Id"].Value);
            // Each column gives both a sort string and a sort-key expression, and both name the
            // same field, so whichever one the data provider applies orders by that field.
            builder.AddAttribute(18, "ItemTextSelector", new Func<Discount, string>(i => i.Selector("Id", Loc)));
            builder.AddAttribute(19, "SortKeySelector", (Expression<Func<Discount, IComparable>>)(i => i.Selector("Id", Loc)));
            builder.AddAttribute(20, "SortString", "Id");
            // Id is the default sort column only when Settings.Grid.SortById is set; otherwise the
            // glass type and thickness columns below both carry the default flag.
            builder.AddAttribute(21, "IsDefaultSortColumn", Settings.Grid.SortById);
            builder.AddAttribute(22, "Visible", Settings.Grid.Id);
            builder.CloseComponent();

            builder.OpenComponent<HxGridColumn<Discount>>(24);
            builder.AddAttribute(25, "Id", "GlassTypeId");
            builder.AddAttribute(26, "HeaderText", Loc.Grid["Header_GlassType"].Value);
            builder.AddAttribute(27, "SortString", "GlassTypeId");
            builder.AddAttribute(28, "ItemTextSelector", new Func<Discount, string>(i => i.Selector("GlassTypeId", Loc)));
            builder.AddAttribute(29, "SortKeySelector", (Expression<Func<Discount, IComparable>>)(i => i.Selector("GlassTypeId", Loc)));
            builder.AddAttribute(30, "IsDefaultSortColumn", !Settings.Grid.SortById);
            builder.CloseComponent();

            builder.OpenComponent<HxGridColumn<Discount>>(32);
            builder.AddAttribute(33, "Id", "ThicknessId");
            builder.AddAttribute(34, "HeaderText", Loc.Grid["Header_GlassType"].Value);
            builder.AddAttribute(35, "SortString", "ThicknessId");
            builder.AddAttribute(36, "ItemTextSelector", new Func<Discount, string>(i => i.Selector("ThicknessId", Loc)));
            builder.AddAttribute(37, "SortKeySelector", (Expression<Func<Discount, IComparable>>)(i => i.Selector("ThicknessId", Loc)));
            builder.AddAttribute(38, "IsDefaultSortColumn", !Settings.Grid.SortById);
            builder.CloseComponent();

            builder.OpenComponent<HxGridColumn<Discount>>(40);
            builder.AddAttribute(41, "Id", "Status");
            builder.AddAttribute(42, "HeaderText", Loc.Grid["Header_Status"].Value);
            // Status sorts on the IsActive flag itself, and its cell is drawn by GridStatus from
            // that same flag.
            builder.AddAttribute(43, "SortKeySelector", (Expression<Func<Discount, IComparable>>)(i => i.IsActive));
            builder.AddAttribute(44, "Visible", Settings.Grid.Status);
            builder.AddAttribute(45, "ItemTemplate", new RenderFragment<Discount>(context => statusBuilder =>
            {
                statusBuilder.OpenComponent<GridStatus>(46);
                statusBuilder.AddAttribute(47, "IsActive", context.IsActive);
                statusBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<HxGridColumn<Discount>>(49);
            builder.AddAttribute(50, "Id", "Options");
            builder.AddAttribute(51, "HeaderText", Loc.Grid["Header_Options"].Value);
            builder.AddAttribute(52, "Visible", Settings.Grid.Options.Visible);
            // Each row gets its own buttons whose callbacks capture that row's Discount, so
            // restore, update and delete act on the clicked item.
            builder.AddAttribute(53, "ItemTemplate", new RenderFragment<Discount>(context => optionsBuilder =>
            {
                optionsBuilder.OpenComponent<GridOptions<Discount>>(54);
                optionsBuilder.AddAttribute(55, "Item", context);
                optionsBuilder.AddAttribute(56, "Settings", Settings);
                optionsBuilder.AddAttribute(57, "ShouldCall", ShouldCall);
                optionsBuilder.AddAttribute(58, "RestoreButtonClicked", EventCallback.Factory.Create(this, async () => await RestoreItem(context)));
                optionsBuilder.AddAttribute(59, "UpdateButtonClicked", EventCallback.Factory.Create(this, async () => await UpdateItem(context)));
                optionsBuilder.AddAttribute(60, "DeleteButtonClicked", EventCallback.Factory.Create(this, async () => await DeleteItem(context)));
                optionsBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Wraps the form in an EditForm bound to ModelItem; OnValidSubmit fires only after the
        /// validators accept the model, so Save is never called for a submit that failed
        /// validation.
        /// </summary>
        private void BuildModalBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<EditForm>(73);
            builder.AddAttribute(74, "Model", ModelItem);
            builder.AddAttribute(75, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, async () => await Save()));
            builder.AddAttribute(76, "AdditionalAttributes", EditFormAttributes);
            // The EditContext argument is ignored; the form content reads ModelItem directly
            // instead of going through the context.
            builder.AddAttribute(77, "ChildContent", new RenderFragment<EditContext>(context => BuildFormContent));
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders the validator first, then six cards in a fixed order: specs, cut-to-size price,
        /// branch prices, foreign prices, public prices and kit price.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FluentValidationValidator>(78);
            // With assembly scanning disabled, the validator for the model is not looked up by
            // scanning loaded assemblies.
            builder.AddAttribute(79, "DisableAssemblyScanning", true);
            builder.CloseComponent();

            // RenderCard uses sequence through sequence+3, so card base values must be at least
            // four apart. The body lambdas number their own frames inside the card's body builder.
            RenderCard(builder, 81, "Specs_Title", BuildSpecsBody);

            RenderCard(builder, 121, "CutToSize_Title", body =>
            {
                body.OpenElement(125, "div");
                body.AddAttribute(126, "class", "row");
                // A single cut-to-size price input at half width, bound to ModelItem.CutToSize.
                RenderPriceColumn(body, 127, "col-sm-6", "Label_CutToSize", ModelItem.CutToSize, v => ModelItem.CutToSize = v, () => ModelItem.CutToSize);
                body.CloseElement();
            });

            RenderCard(builder, 136, "BranchPrice_Title", body =>
            {
                body.OpenElement(140, "div");
                body.AddAttribute(141, "class", "row");
                // The branch, foreign and public cards share one layout: the first row holds the
                // three plain prices and the second row the matching Tempered properties. Each
                // RenderPriceColumn call takes eight sequence numbers, so calls are spaced at
                // least eight apart, here by nine (142, 151, 160).
                RenderPriceColumn(body, 142, "col-4", "Header_SeamedEdgeTemepred", ModelItem.SeamedEdgeBranch, v => ModelItem.SeamedEdgeBranch = v, () => ModelItem.SeamedEdgeBranch);
                RenderPriceColumn(body, 151, "col-4", "Header_FlatEdgeTemepred", ModelItem.FlatEdgeBranch, v => ModelItem.FlatEdgeBranch = v, () => ModelItem.FlatEdgeBranch);
                RenderPriceColumn(body, 160, "col-4", "Header_ProcessTemepred", ModelItem.ProcessBranch, v => ModelItem.ProcessBranch = v, () => ModelItem.ProcessBranch);
                body.CloseElement();
                body.OpenElement(169, "div");
                body.AddAttribute(170, "class", "row");
                RenderPriceColumn(body, 171, "col-4", "Header_SeamedEdgeTemeperedTem", ModelItem.SeamedEdgeBranchTempered, v => ModelItem.SeamedEdgeBranchTempered = v, () => ModelItem.SeamedEdgeBranchTempered);
                RenderPriceColumn(body, 180, "col-4", "Header_FlatEdgeTemepredTem", ModelItem.FlatEdgeBranchTempered, v => ModelItem.FlatEdgeBranchTempered = v, () => ModelItem.FlatEdgeBranchTempered);
                RenderPriceColumn(body, 189, "col-4", "Header_ProcessTemepredTem", ModelItem.ProcessBranchTempered, v => ModelItem.ProcessBranchTempered = v, () => ModelItem.ProcessBranchTempered);
                body.CloseElement();
            });

            RenderCard(builder, 198, "ForeignPrice_Title", body =>
            {
                body.OpenElement(202, "div");
                body.AddAttribute(203, "class", "row");
                RenderPriceColumn(body, 204, "col-4", "Header_SeamedEdgeTemepred", ModelItem.SeamedEdgeForeign, v => ModelItem.SeamedEdgeForeign = v, () => ModelItem.SeamedEdgeForeign);
                RenderPriceColumn(body, 213, "col-4", "Header_FlatEdgeTemepred", ModelItem.FlatEdgeForeign, v => ModelItem.FlatEdgeForeign = v, () => ModelItem.FlatEdgeForeign);
                RenderPriceColumn(body, 222, "col-4", "Header_ProcessTemepred", ModelItem.ProcessForeign, v => ModelItem.ProcessForeign = v, () => ModelItem.ProcessForeign);
                body.CloseElement();
                body.OpenElement(231, "div");
                body.AddAttribute(232, "class", "row");
                RenderPriceColumn(body, 233, "col-4", "Header_SeamedEdgeTemeperedTem", ModelItem.SeamedEdgeForeignTempered, v => ModelItem.SeamedEdgeForeignTempered = v, () => ModelItem.SeamedEdgeForeignTempered);
                RenderPriceColumn(body, 242, "col-4", "Header_FlatEdgeTemepredTem", ModelItem.FlatEdgeForeignTempered, v => ModelItem.FlatEdgeForeignTempered = v, () => ModelItem.FlatEdgeForeignTempered);
                RenderPriceColumn(body, 251, "col-4", "Header_ProcessTemepredTem", ModelItem.ProcessForeignTempered, v => ModelItem.ProcessForeignTempered = v, () => ModelItem.ProcessForeignTempered);
                body.CloseElement();
            });

            RenderCard(builder, 260, "PublicPrice_Title", body =>
            {
                body.OpenElement(264, "div");
                body.AddAttribute(265, "class", "row");
                RenderPriceColumn(body, 266, "col-4", "Header_SeamedEdgeTemepred", ModelItem.SeamedEdgePublic, v => ModelItem.SeamedEdgePublic = v, () => ModelItem.SeamedEdgePublic);
                RenderPriceColumn(body, 275, "col-4", "Header_FlatEdgeTemepred", ModelItem.FlatEdgePublic, v => ModelItem.FlatEdgePublic = v, () => ModelItem.FlatEdgePublic);
                RenderPriceColumn(body, 284, "col-4", "Header_ProcessTemepred", ModelItem.ProcessPublic, v => ModelItem.ProcessPublic = v, () => ModelItem.ProcessPublic);
                body.CloseElement();
                body.OpenElement(293, "div");
                body.AddAttribute(294, "class", "row");
                RenderPriceColumn(body, 295, "col-4", "Header_SeamedEdgeTemeperedTem", ModelItem.SeamedEdgePublicTempered, v => ModelItem.SeamedEdgePublicTempered = v, () => ModelItem.SeamedEdgePublicTempered);
                RenderPriceColumn(body, 304, "col-4", "Header_FlatEdgeTemepredTem", ModelItem.FlatEdgePublicTempered, v => ModelItem.FlatEdgePublicTempered = v, () => ModelItem.FlatEdgePublicTempered);
                RenderPriceColumn(body, 313, "col-4", "Header_ProcessTemepredTem", ModelItem.ProcessPublicTempered, v => ModelItem.ProcessPublicTempered = v, () => ModelItem.ProcessPublicTempered);
                body.CloseElement();
            });

            RenderCard(builder, 322, "PriceWKit_Title", BuildKitBody);
        }

        /// <summary>
        /// Two multi-selects side by side choose the glass types and thicknesses stored as lists on
        /// ModelItem. The options are the entity objects themselves, because ValueSelector returns
        /// the item unchanged.
        /// </summary>
        private void BuildSpecsBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(85, "div");
            builder.AddAttribute(86, "class", "row");

            builder.OpenElement(87, "div");
            builder.AddAttribute(88, "class", "col-6");
            builder.OpenElement(89, "h6");
            builder.AddAttribute(90, "class", "mb-2");
            builder.AddContent(91, Loc.Modal["Header_GlassType"].Value);
            builder.CloseElement();
            builder.OpenComponent<HxMultiSelect<GlassType, GlassType>>(93);
            builder.AddAttribute(94, "Data", ListService.GlassTypes);
            builder.AddAttribute(95, "ValueSelector", new Func<GlassType, GlassType>(i => i));
            // A glass type with a null name is listed with empty text.
            builder.AddAttribute(96, "TextSelector", new Func<GlassType, string>(i => i.Name ?? string.Empty));
            builder.AddAttribute(97, "EmptyText", Loc.Form["Select_NullItem"].Value);
            builder.AddAttribute(98, "NullDataText", Loc.Form["Select_NullData"].Value);
            builder.AddAttribute(99, "Value", ModelItem.GlassTypeList);
            builder.AddAttribute(100, "ValueChanged", EventCallback.Factory.Create<List<GlassType>>(this, value => ModelItem.GlassTypeList = value));
            // ValueExpression identifies the bound property, so validation messages and field
            // state attach to GlassTypeList.
            builder.AddAttribute(101, "ValueExpression", (Expression<Func<List<GlassType>>>)(() => ModelItem.GlassTypeList));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(103, "div");
            builder.AddAttribute(104, "class", "col-6");
            builder.OpenElement(105, "h6");
            builder.AddAttribute(106, "class", "mb-2");
            builder.AddContent(107, Loc.Modal["Header_Thickness"].Value);
            builder.CloseElement();
            builder.OpenComponent<HxMultiSelect<Thickness, Thickness>>(109);
            builder.AddAttribute(110, "Data", ListService.Thicknesses);
            builder.AddAttribute(111, "ValueSelector", new Func<Thickness, Thickness>(i => i));
            // Each thickness is shown as text from LinearMeasure.MM.FromValue with the localizer.
            // With AutoSort off, the options keep the order of ListService.Thicknesses.
            builder.AddAttribute(112, "TextSelector", new Func<Thickness, string>(i => LinearMeasure.MM.FromValue(Loc, i.Value)));
            builder.AddAttribute(113, "AutoSort", false);
            builder.AddAttribute(114, "EmptyText", Loc.Form["Select_NullItem"].Value);
            builder.AddAttribute(115, "NullDataText", Loc.Form["Select_NullData"].Value);
            // The thickness select is enabled only once GlassTypeList is non-null. An empty but
            // non-null list still enables it, because the check is on null and not on how many
            // items are selected.
            builder.AddAttribute(116, "Enabled", (bool?)(ModelItem.GlassTypeList != null));
            builder.AddAttribute(117, "Value", ModelItem.Thicknesses);
            builder.AddAttribute(118, "ValueChanged", EventCallback.Factory.Create<List<Thickness>>(this, value => ModelItem.Thicknesses = value));
            builder.AddAttribute(119, "ValueExpression", (Expression<Func<List<Thickness>>>)(() => ModelItem.Thicknesses));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// The width, height and Torino type selects each show ListService.PriceWithKits reduced to
        /// one kit per key. All three read and write the same ModelItem.PriceWithKits, so a change
        /// in any of them stores the list that select emits as the whole kit selection.
        /// </summary>
        private void BuildKitBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(326, "div");
            builder.AddAttribute(327, "class", "row");
            // Distinctness is by Width1 only, while the text shows Width1 and Width2 with fixed,
            // unlocalized words. Given kits with widths (60, 80) and (60, 90), only the first
            // appears, as "60 A 80 Ancho".
            RenderKitSelect(builder, 328, "col-6", "Header_Width", j => j.Width1, i => $"{i.Width1} A {i.Width2} Ancho");
            RenderKitSelect(builder, 345, "col-6", "Header_Height", j => j.Height1, i => i.Height1.ToString());
            builder.CloseElement();

            builder.OpenElement(362, "div");
            builder.AddAttribute(363, "class", "row");
            // TorinoType is converted to the enum and localized for display. This row holds this
            // select, the color select and the kit price, each a third of the width.
            RenderKitSelect(builder, 364, "col-4", "Header_TorinoType", j => j.TorinoType, i => i.TorinoType.To<TorinoType>().ToString(Loc, true));

            builder.OpenElement(381, "div");
            builder.AddAttribute(382, "class", "col-4");
            builder.OpenElement(383, "h6");
            builder.AddAttribute(384, "class", "mb-3");
            builder.AddContent(385, Loc.Modal["Header_Color"].Value);
            builder.CloseElement();
            // Colors are bound to their own list, GlassFittingColors, separate from the kit
            // selection.
            builder.OpenComponent<HxMultiSelect<GlassFittingColor, GlassFittingColor>>(387);
            builder.AddAttribute(388, "Data", ListService.GlassFittingColor);
            builder.AddAttribute(389, "ValueSelector", new Func<GlassFittingColor, GlassFittingColor>(i => i));
            builder.AddAttribute(390, "TextSelector", new Func<GlassFittingColor, string>(i => i.Name));
            builder.AddAttribute(391, "AutoSort", false);
            builder.AddAttribute(392, "EmptyText", Loc.Form["Select_NullItem"].Value);
            builder.AddAttribute(393, "NullDataText", Loc.Form["Select_NullData"].Value);
            builder.AddAttribute(394, "Value", ModelItem.GlassFittingColors);
            builder.AddAttribute(395, "ValueChanged", EventCallback.Factory.Create<List<GlassFittingColor>>(this, value => ModelItem.GlassFittingColors = value));
            builder.AddAttribute(396, "ValueExpression", (Expression<Func<List<GlassFittingColor>>>)(() => ModelItem.GlassFittingColors));
            builder.CloseComponent();
            builder.CloseElement();

            // The price input sits inside the second row, which closes right after it.
            RenderPriceColumn(builder, 398, "col-4", "Label_Price", ModelItem.PriceWithKit, v => ModelItem.PriceWithKit = v, () => ModelItem.PriceWithKit);
            builder.CloseElement();
        }

        /// <summary>
        /// Writes an HxCard with a localized header and the given body. It uses sequence through
        /// sequence+3, and sequence+2 is used inside the header fragment's own builder.
        /// </summary>
        private void RenderCard(RenderTreeBuilder builder, int sequence, string titleKey, RenderFragment body)
        {
            builder.OpenComponent<HxCard>(sequence);
            builder.AddAttribute(sequence + 1, "HeaderTemplate", new RenderFragment(header => header.AddContent(sequence + 2, Loc.Modal[titleKey].Value)));
            builder.AddAttribute(sequence + 3, "BodyTemplate", body);
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses sequence through sequence+15 (sequence+5 is skipped), so callers space base values
        /// at least 16 apart; the calls here at 328, 345, 364 and the color block at 381 are 17 or
        /// 19 apart.
        /// </summary>
        private void RenderKitSelect(RenderTreeBuilder builder, int sequence, string cssClass, string headerKey, Func<PriceWithKit, int?> distinctKey, Func<PriceWithKit, string> textSelector)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", cssClass);
            builder.OpenElement(sequence + 2, "h6");
            builder.AddAttribute(sequence + 3, "class", "mb-3");
            builder.AddContent(sequence + 4, Loc.Modal[headerKey].Value);
            builder.CloseElement();
            builder.OpenComponent<HxMultiSelect<PriceWithKit, PriceWithKit>>(sequence + 6);
            // DistinctBy keeps the first kit for each key in ListService order. A null key counts
            // as one value, so all kits lacking that key collapse into a single entry. The
            // filtered sequence is rebuilt on every render.
            builder.AddAttribute(sequence + 7, "Data", ListService.PriceWithKits.DistinctBy(distinctKey));
            builder.AddAttribute(sequence + 8, "ValueSelector", new Func<PriceWithKit, PriceWithKit>(i => i));
            builder.AddAttribute(sequence + 9, "TextSelector", textSelector);
            builder.AddAttribute(sequence + 10, "AutoSort", false);
            builder.AddAttribute(sequence + 11, "EmptyText", Loc.Form["Select_NullItem"].Value);
            builder.AddAttribute(sequence + 12, "NullDataText", Loc.Form["Select_NullData"].Value);
            // Value is the full shared selection, so it can hold kits picked in a sibling select
            // that this select's deduplicated Data does not list.
            builder.AddAttribute(sequence + 13, "Value", ModelItem.PriceWithKits);
            builder.AddAttribute(sequence + 14, "ValueChanged", EventCallback.Factory.Create<List<PriceWithKit>>(this, value => ModelItem.PriceWithKits = value));
            builder.AddAttribute(sequence + 15, "ValueExpression", (Expression<Func<List<PriceWithKit>>>)(() => ModelItem.PriceWithKits));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Writes one labelled input for a nullable float with a "$" prefix, using sequence through
        /// sequence+7. The value, setter and expression passed in must all refer to the same
        /// ModelItem property: the setter stores edits and the expression ties validation messages
        /// to that field.
        /// </summary>
        private void RenderPriceColumn(RenderTreeBuilder builder, int sequence, string cssClass, string labelKey, float? value, Action<float?> setValue, Expression<Func<float?>> valueExpression)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", cssClass);
            builder.OpenComponent<HxInputNumber<float?>>(sequence + 2);
            builder.AddAttribute(sequence + 3, "Label", Loc.Modal[labelKey].Value);
            builder.AddAttribute(sequence + 4, "InputGroupStartText", "$");
            builder.AddAttribute(sequence + 5, "Value", value);
            // Creating the callback with this as receiver makes the component re-render after each
            // edit, so the input shows the value the setter stored.
            builder.AddAttribute(sequence + 6, "ValueChanged", EventCallback.Factory.Create<float?>(this, setValue));
            builder.AddAttribute(sequence + 7, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
