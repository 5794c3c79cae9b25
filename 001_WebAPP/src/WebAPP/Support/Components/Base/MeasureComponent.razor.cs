/*
 * Edits one measure line of an order: each input handler writes a single field on the inherited
 * ModelItem, and most then call Calculate. Calculate validates the model, loads the price lists it
 * needs through ListService, lets the model price itself and reports the result through
 * MeasureModelChanged. Dimension edits also rebuild SystemLabels and re-run disaggregation before
 * pricing. LabelsFix turns the sale concept and the system's Uid into captions for the eight
 * measure slots and for the guide. A separate flow picks a glass fitting, asks for a quantity, and
 * then either merges it into an existing order line in Data or raises a new line.
 */
using Data.Models.Base;
using Data.Models;
using Data.Views;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Functions;
using Enums = WebApp.Support.Enums;
using Sys = WebApp.Support.Systems;
using WebApp.Models;
using WebApp.Support.Validation;
using WebApp.Support.Extensions;
using WebApp.Resources.Localization;
using FluentValidation;
using Havit.Blazor.Components.Web.Bootstrap;
using System;
using System.ComponentModel.DataAnnotations;
using WebApp.Shared.Measure;
using WebApp.Shared.Systems;
using Microsoft.VisualBasic;

namespace WebApp.Support.Components.Base
{
    /// <summary>
    /// Works on the inherited ModelItem, ListService, Loc, Notification, ModalDialog and
    /// DataService; nearly every handler returns early when ModelItem is null, so nothing is
    /// written or priced until a model is bound.
    /// </summary>
    public class MeasureComponent : BaseComponent<MeasureModel, MeasureModel>
    {

        #region Parameters


        [Parameter] public EventCallback<TabType> TabTypeChanged { get; set; }

        [Parameter] public MeasureModel? MeasureModel { get; set; }
        /// <summary>
        /// Raised at the end of a successful Calculate with the priced ModelItem; when validation
        /// fails, totals are zeroed and this callback is not raised.
        /// </summary>
        [Parameter] public EventCallback<MeasureModel?> MeasureModelChanged { get; set; }

        /// <summary>
        /// Dereferenced with the null-forgiving operator in Calculate and LabelsFix, so it must be
        /// set before either runs; ExtraValidation treats a null here as Uid 0 and does nothing.
        /// </summary>
        [Parameter] public Sys.SystemModel? SystemModel { get; set; }

        /// <summary>
        /// Chooses which label blocks in LabelsFix can apply: FinishedMeasure and GapMeasure each
        /// have their own Uid lists.
        /// </summary>
        [Parameter] public SaleConcept SaleConcept { get; set; }

        /// <summary>
        /// Order lines that fitting quantities are merged into; SaveQuantity creates the list when
        /// it is null and edits matching OrderGlassFitting entries in place.
        /// </summary>
        [Parameter] public List<IOrderModel>? Data { get; set; }

        /// <summary>
        /// Raised only when SaveQuantity builds a new fitting line; a merge into an existing line
        /// changes that line directly and does not raise this.
        /// </summary>
        [Parameter] public EventCallback<OrderGlassFitting> GlassFittingChanged { get; set; }

        /// <summary>
        /// Raised with ModelItem only after the user confirms the delete dialog.
        /// </summary>
        [Parameter] public EventCallback<MeasureModel?> MeasureModelDeleted { get; set; }

        #endregion

        #region Modals

        protected HxModal ModalGlassDesign = default!;

        protected HxModal ModalFrostedGlass = default!;

        protected HxModal ModalGlassFittings = default!;

        protected HxModal ModalQuantity = default!;

        /// <summary>
        /// One instance is reused across picks: OnGlassFittingChanged sets its fitting,
        /// OpenQuantityModal resets only Quantity to 1, and SaveQuantity reads all three members,
        /// so PriceType keeps its last value between uses.
        /// </summary>
        protected readonly QuantityModelC QuantityModel = new();

        protected HxModal ModalDrilling = default!;

        protected HxModal ModalPerforation = default!;

        #endregion

        #region Variables

        protected bool IsChecked = false;

        protected SystemGenerator? SystemGenerator;
        /// <summary>
        /// When set, SetSystemLabels calls Disaggregate on it after every rebuild of SystemLabels;
        /// when null that call is skipped.
        /// </summary>
        protected DisaggregatedMeasures? DisaggregatedMeasures;
        /// <summary>
        /// Eight dimension values keyed 0 to 7 in a fixed order: fixed width and height, door width
        /// and height, width and height, extra width and height.
        /// </summary>
        private protected List<KeyValuePair<int, float?>>? SystemLabels;
        /// <summary>
        /// Captions keyed 0 to 7, built by LabelsFix; keys 6 and 7 always take Label7 and Label8.
        /// </summary>
        protected List<KeyValuePair<int, string>>? SystemLabelsGuide;

        /// <summary>
        /// Gates Calculate: any validation failure sets Subtotal and Total to 0 and stops pricing.
        /// </summary>
        private MeasureValidator _validator = default!;
        /// <summary>
        /// Each section validator backs one of the Valid predicates below, which the selectors use
        /// to decide between a summary and "not applicable".
        /// </summary>
        protected MeasureValidator ValidatorMeasures = default!;
        protected MeasureValidator ValidatorFrostedGlass = default!;
        protected MeasureValidator ValidatorGlassDesign = default!;
        protected MeasureValidator ValidatorDrilling = default!;
        protected MeasureValidator ValidatorPerforation = default!;
        protected MeasureValidator ValidatorPrice = default!;

        /// <summary>
        /// Captions for the eight measure slots; LabelsFix assigns only the ones its matching
        /// blocks touch, so the rest keep whatever they held before, starting as empty strings.
        /// </summary>
        protected string Label1 = string.Empty;
        protected string Label2 = string.Empty;
        protected string Label3 = string.Empty;
        protected string Label4 = string.Empty;
        protected string Label5 = string.Empty;
        protected string Label6 = string.Empty;
        protected string Label7 = string.Empty;
        protected string Label8 = string.Empty;

        protected bool SecondRow = true;
        protected bool SecondRowDoorHeight = false;
        protected bool ThirdRow = false;
        protected bool FourthRow = false;

        protected bool ThicknessListLoaded = false;

        /// <summary>
        /// ShowGuide changes which caption several LabelsFix blocks put into the guide slots, so it
        /// must already hold its final value when LabelsFix runs.
        /// </summary>
        protected bool ShowGuide = false, ShowGlassFinishes = false;
        /// <summary>
        /// Set to false by ShowDisaggregatedMeasures once labels and price have been refreshed.
        /// </summary>
        protected bool ShowMeasures = true;

        #endregion

        #region Events

        /// <summary>
        /// The dialog type is set before ShowAsync so the shared dialog opens as a delete
        /// confirmation; cancelling returns before the callback and the notification.
        /// </summary>
        protected async Task DeleteItem()
        {
            ModalDialogType = ModalDialogType.Delete;
            var result = await ModalDialog.ShowAsync();

            if (!result.Successful) return;

            await MeasureModelDeleted.InvokeAsync(ModelItem);
            Notification.Show(NotificationType.DeleteSuccess, Component, null);
        }

        /// <summary>
        /// Stores the image only; the price does not depend on it, so no Calculate follows.
        /// </summary>
        protected void OnSystemModelImageChanged(byte[]? value)
        {
            if (ModelItem == null) return;
            ModelItem.SystemModelImage = value;
        }

        /// <summary>
        /// Resolves the full GlassSpecs record from the cached ListService.GlassSpecs by id; a null
        /// or unknown id leaves GlassSpecs null, and the following Calculate then prices with
        /// whatever the model's own rules allow.
        /// </summary>
        protected async Task OnThicknessChanged(int? value)
        {
            if (ModelItem == null) return;
            
            ModelItem.GlassSpecsId = value;
            ModelItem.GlassSpecs = ListService.GlassSpecs.FirstOrDefault(i => i.Id == ModelItem.GlassSpecsId);

            await Calculate();
        }

        /// <summary>
        /// This handler and the five that follow share one pattern: write one pricing input, then
        /// recalculate so totals and the parent stay in step with the edit.
        /// </summary>
        protected async Task OnMeasureTypeChanged(int? value)
        {
            if (ModelItem == null) return;
            ModelItem.MeasureType = value;
            await Calculate();
        }

        protected async Task OnPriceTypeChanged(int? value)
        {
            if (ModelItem == null) return;
            ModelItem.PriceType = value;
            await Calculate();
        }

        protected async Task OnQuantityChanged(int? value)
        {
            if (ModelItem == null) return;
            ModelItem.Quantity = value;
            await Calculate();
        }

        protected async Task OnAdjustmentsChanged(float? value)
        {
            if (ModelItem == null) return;
            ModelItem.Adjustments = value;
            await Calculate();
        }

        protected async Task OnDrillingTypeChanged(int? value)
        {
            if (ModelItem == null) return;
            ModelItem.DrillingType = value;
            await Calculate();
        }

        protected async Task OnDrillingNumberChanged(int? value)
        {
            if (ModelItem == null) return;
            ModelItem.DrillingNumber = value;
            await Calculate();
        }

        #region System Measures OnChange

        /// <summary>
        /// Each dimension handler writes its value, then rebuilds SystemLabels before Calculate, so
        /// disaggregation sees the new dimension before the line is priced.
        /// </summary>
        protected async Task OnFixedWidthChanged(float? i)
        {
            if (ModelItem == null)
                return;

            ModelItem.FixedWidth = i;
            SetSystemLabels();
            await Calculate();
        }

        protected async Task OnFixedHeightChanged(float? i)
        {
            if (ModelItem == null)
                return;
            ModelItem.FixedHeight = i;
            SetSystemLabels();
            await Calculate();
        }

        protected async Task OnDoorWidthChanged(float? i)
        {
            if (ModelItem == null)
                return;

            ModelItem.DoorWidth = i;
            SetSystemLabels();
            await Calculate();
        }

        /// <summary>
        /// Door height, width and height also run ExtraValidation first, so the Needed flags are up
        /// to date when the validator in Calculate checks them.
        /// </summary>
        protected async Task OnDoorHeightChanged(float? i)
        {
            if (ModelItem == null)
                return;

            ModelItem.DoorHeight = i;

            ExtraValidation();

            SetSystemLabels();
            await Calculate();
        }

        protected async Task OnWidthChanged(float? i)
        {
            if (ModelItem == null)
                return;

            ModelItem.Width = i;

		    ExtraValidation();

            SetSystemLabels();
            await Calculate();
        }

        protected async Task OnHeightChanged(float? i)
        {
            if (ModelItem == null)
                return;

            ModelItem.Height = i;

		    ExtraValidation();

            SetSystemLabels();
            await Calculate();
        }

        protected async Task OnExtraWidthChanged(float? i)
        {
            if (ModelItem == null)
                return;

            ModelItem.ExtraWidth = i;

            SetSystemLabels();
            await Calculate();
        }

        protected async Task OnExtraHeightChanged(float? i)
        {
            if (ModelItem == null)
                return;

            ModelItem.ExtraHeight = i;

            SetSystemLabels();
            await Calculate();
        }

        #endregion

        #endregion

        #region Calculate

        /// <summary>
        /// The order matters: validate first, then load only the price lists the current options
        /// require, then let ModelItem.GetPrice read those lists from ListService, then notify the
        /// parent and re-render.
        /// </summary>
        protected async Task Calculate()
        {

            // A null model or a failed validation returns without raising MeasureModelChanged or
            // calling StateHasChanged; a model that exists still gets Subtotal and Total set to 0
            // so a stale price is not shown.
            if (ModelItem == null || !_validator.Validate(ModelItem).IsValid)
            {
                if (ModelItem != null)
                    ModelItem.Subtotal = ModelItem.Total = 0;
                return;
            }

            // Get Frosted Glasses
            if (ModelItem.FrostedGlassType.HasValue && ModelItem.FrostedGlassSide.HasValue)
                await ListService.GetFrostedGlasses(true, false);

            // Get Extra Prices
            if (ModelItem.DrillingType.HasValue && ModelItem.DrillingNumber.HasValue) await ListService.GetExtraPrices(true, false);

            // Three system types also need the price-with-kit list; for every other type no extra
            // list is loaded.
            switch (SystemModel!.Type)
            {
                case SystemType.RioBravo:
                case SystemType.Acuario:
                case SystemType.Libra:
                    await ListService.GetPriceWithKit(true, false);
                    break;
            }

            // GetPrice reads the lists loaded just above, which is why it runs after the loading
            // calls.
            ModelItem.GetPrice(ListService);
            await MeasureModelChanged.InvokeAsync(ModelItem);
            StateHasChanged();
        }

        /// <summary>
        /// Applies only to the system whose Uid is 20. The two conditions are complementary, so
        /// exactly one of them applies: entering any of door height, width or height makes all
        /// three required, and clearing all three drops the requirement. For example, Width 100
        /// with the others null sets all three flags true; clearing Width again sets them all
        /// false.
        /// </summary>
        private void ExtraValidation()
        {
            if (ModelItem == null || (SystemModel?.Uid ?? 0) != 20) return;
            if (ModelItem.DoorHeight != null || ModelItem.Width != null || ModelItem.Height != null)
            {
                ModelItem.WidthNeeded = ModelItem.HeightNeeded = ModelItem.DoorHeightNeeded = true;
            }
            if (ModelItem.DoorHeight == null && ModelItem.Width == null && ModelItem.Height == null)
            {
                ModelItem.WidthNeeded = ModelItem.HeightNeeded = ModelItem.DoorHeightNeeded = false;
            }
        }

        #endregion

        #region Validations

        /// <summary>
        /// Checks only that both ids are present; no validator is involved.
        /// </summary>
        protected bool ValidSpecs()
        {
            return ModelItem?.GlassTypeId != null && ModelItem?.GlassSpecsId != null;
        }

        protected bool ValidMeasures()
        {
            return ModelItem != null && ValidatorMeasures.Validate(ModelItem).IsValid; // !=null
        }

        /// <summary>
        /// Both the frosted glass type and the side must be chosen, and the section validator must
        /// pass.
        /// </summary>
        protected bool ValidFrostedGlass()
        {
            if (ModelItem == null)
                return false;
            return ModelItem.FrostedGlassType != null && ModelItem.FrostedGlassSide != null &&
                   ValidatorFrostedGlass.Validate(ModelItem).IsValid;
        }

        /// <summary>
        /// Either a per-meter design price or a total design price is enough, provided the section
        /// validator passes.
        /// </summary>
        protected bool ValidGlassDesign()
        {
            if (ModelItem == null)
                return false;
            return (ModelItem.MeterDesignPrice != null || ModelItem.TotalDesignPrice != null) &&
                   ValidatorGlassDesign.Validate(ModelItem).IsValid;
        }

        /// <summary>
        /// Both the drilling count and the drilling type must be set before the section validator
        /// is even consulted.
        /// </summary>
        protected bool ValidDrilling()
        {
            if (ModelItem == null)
                return false;
            return ModelItem.DrillingNumber != null && ModelItem.DrillingType != null &&
                   ValidatorDrilling.Validate(ModelItem).IsValid;
        }

        /// <summary>
        /// Both a perforation count and a perforation price are required.
        /// </summary>
        protected bool ValidPerforation()
        {
            if (ModelItem == null)
                return false;
            return ModelItem.PerforationNumber != null && ModelItem.PerforationPrice != null &&
                   ValidatorPerforation.Validate(ModelItem).IsValid;
        }

        protected bool ValidPrice()
        {
            return ModelItem != null && ValidatorPrice.Validate(ModelItem).IsValid; // !=null
        }

        #endregion

        #region Selectors

        /// <summary>
        /// Each selector returns the short localized summary shown for its section and falls back
        /// to the shared "Not_Applicable" text whenever its Valid predicate is false.
        /// </summary>
        protected string GlassMeasuresSelector()
        {
            return ValidMeasures()
                ? Loc.Form["Label_MeasuresValid"]
                : Loc.Shared["Not_Applicable"];
        }

        /// <summary>
        /// Reads ListService.FrostedGlasses, which OpenFrostedGlassModal and Calculate load. A type
        /// id that is not in that list gives a placeholder whose Type is "Not_Applicable", and the
        /// result reads as type, comma, side text.
        /// </summary>
        protected string FrostedGlassSelector()
        {
            if (!ValidFrostedGlass())
                return Loc.Shared["Not_Applicable"];

            var resultFrostedGlass =
                ListService.FrostedGlasses.FirstOrDefault(i => i.Id == ModelItem!.FrostedGlassType) ??
                new FrostedGlass {Type = Loc.Shared["Not_Applicable"]};
            var resultFrostedGlassType = Functions.Functions.FrostedGlassSide.AvailableFrostedGlassSides(Loc)
                .FirstOrDefault(i => i.Key == ModelItem!.FrostedGlassSide).Value;

            return (resultFrostedGlass.Type ?? Loc.Shared["Not_Applicable"]) + ", " + resultFrostedGlassType;
        }

        protected string GlassDesignSelector()
        {
            if (!ValidGlassDesign())
                return Loc.Shared["Not_Applicable"];
            return Loc.Shared["Applicable"] + " — " + Loc.Form["Check_Sheet"];
        }

        /// <summary>
        /// Produces the localized drilling type name followed by the count, for example "type — 4".
        /// </summary>
        protected string DrillingSelector()
        {
            if (!ValidDrilling())
                return Loc.Shared["Not_Applicable"];

            var resultDrillingType = Functions.Functions.DrillingType.AvailableDrillingTypes(Loc)
                .FirstOrDefault(j => j.Key == ModelItem!.DrillingType).Value;

            return resultDrillingType + " — " + ModelItem!.DrillingNumber;
        }

        /// <summary>
        /// A missing perforation type shows as "Not_Applicable"; the count is always appended after
        /// the dash.
        /// </summary>
        protected string PerforationSelector()
        {
            if (!ValidPerforation())
                return Loc.Shared["Not_Applicable"];
            return (ModelItem!.PerforationType ?? Loc.Shared["Not_Applicable"]) + " — " +
                   ModelItem.PerforationNumber;
        }

        #endregion

        #region Labels Fix

        /// <summary>
        /// The guide has six working slots that start empty, and flag records whether any block
        /// matched. The blocks are separate if statements run in order, so when more than one
        /// matches the same system, later assignments win. The SubType-based GapMeasure blocks can
        /// also match a system already handled by a Uid block.
        /// </summary>
        protected void LabelsFix()
        {
            List<string> guideLabels = new List<string>(new[]
                { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty });
            var flag = false;

            // FINISHED MEASURE
            if (SaleConcept == SaleConcept.FinishedMeasure)
            {
                // Under FinishedMeasure, Uids 19 and 50 also match the later SaleConcept switch,
                // which rewrites every caption and guide slot this block sets.
                switch (SystemModel!.Uid)
                {
                    case 19:
                    case 50:
                        guideLabels[4] = Label1 = Loc.Form["Modal_DoorWidth"];
                        guideLabels[3] = ShowGuide ? Loc.Form["Modal_FixedHeight"] : Loc.Form["Modal_DoorHeight"];
                        Label2 = Loc.Form["Modal_DoorHeight"];
                        Label3 = Loc.Form["Modal_FixedWidth"];
                        guideLabels[2] = ShowGuide ? Loc.Form["Modal_TapeHeight"] : Loc.Form["Modal_FixedHeight"];
                        Label4 = Loc.Form["Modal_FixedHeight"];
                        Label5 = Loc.Form["Modal_TapeWidth"];
                        guideLabels[0] = ShowGuide ? Loc.Form["Modal_TapeWidth"] : Loc.Form["Modal_DoorHeight"];
                        guideLabels[1] = ShowGuide ? Loc.Form["Modal_DoorHeight"] : Loc.Form["Modal_TapeWidth"];
                        Label6 = Loc.Form["Modal_TapeHeight"];
                        flag = true;
                        break;
                }
            }

            // GAP MEASURE
            if (SaleConcept == SaleConcept.GapMeasure)
            {
                // All five Uids share these captions; the inner switch only relabels slots 3 and 4
                // for every Uid except 20 and leaves the guide slots as set here.
                switch (SystemModel!.Uid)
                {
                    case 20:
                    case 49:
                    case 41:
                    case 46:
                    case 43:
                        guideLabels[4] = Label1 = Loc.Form["Modal_TotalWidth"];
                        guideLabels[3] = Label2 = Label7 = Loc.Form["Modal_TotalHeight"];
                        guideLabels[5] = Label3 = Loc.Form["Modal_DoorWidth"];
                        Label4 = Loc.Form["Modal_DoorWidth2"];
                        guideLabels[0] = ShowGuide ? Loc.Form["Modal_DoorHeight2"] : Loc.Form["Modal_DoorWidth2"];
                        Label5 = Loc.Form["Modal_TotalWidth2"];
                        guideLabels[1] = Loc.Form["Modal_TotalWidth2"];
                        Label6 = Loc.Form["Modal_TotalHeight2"];
                        guideLabels[2] = ShowGuide ? Loc.Form["Modal_DoorWidth2"] : Loc.Form["Modal_TotalHeight2"];
                        Label8 = Loc.Form["Modal_TotalHeight2"];

                        switch (SystemModel.Uid)
                        {
                            case 49:
                            case 41:
                            case 46:
                            case 43:
                                Label3 = Loc.Form["Modal_TotalWidth2"];
                                Label4 = Loc.Form["Modal_TotalHeight2"];
                                break;
                        }

                        flag = true;
                        break;
                }
            }

            // GAP MEASURE
            if (SaleConcept == SaleConcept.GapMeasure)
            {
                // The captions here are swapped when ShowGuide is on: for example, guide slot 4
                // shows DoorsWidth instead of TotalWidth.
                switch (SystemModel!.Uid)
                {
                    case 30:
                    case 36:
                    case 63:
                        guideLabels[4] = ShowGuide ? Loc.Form["Modal_DoorsWidth"] : Loc.Form["Modal_TotalWidth"];
                        Label1 = Loc.Form["Modal_TotalWidth"];
                        guideLabels[3] = ShowGuide ? Loc.Form["Modal_DoorsHeight"] : Loc.Form["Modal_TotalHeight"];
                        Label2 = Loc.Form["Modal_TotalHeight"];
                        Label3 = Loc.Form["Modal_DoorsWidth"];
                        guideLabels[0] = ShowGuide ? Loc.Form["Modal_TotalHeight"] : Loc.Form["Modal_DoorsHeight"];
                        Label4 = Loc.Form["Modal_DoorsHeight"];
                        Label7 = Loc.Form["Modal_TotalWidth"];
                        flag = true;
                        break;
                }
            }

            // FINISHED MEASURE
            if (SaleConcept == SaleConcept.FinishedMeasure)
            {
                // Uid 63 renames only the first two field captions to the single-door wording; its
                // guide slots keep the plural DoorsWidth and DoorsHeight captions.
                switch (SystemModel!.Uid)
                {
                    case 30:
                    case 36:
                    case 63:
                        guideLabels[4] = Label1 = Loc.Form["Modal_DoorsWidth"];
                        guideLabels[3] = Label2 = Loc.Form["Modal_DoorsHeight"];
                        if (SystemModel.Uid == 63)
                        {
                            Label1 = Loc.Form["Modal_DoorWidth"];
                            Label2 = Loc.Form["Modal_DoorHeight"];
                        }
                        guideLabels[5] = guideLabels[1] = Label3 = Label5 = Loc.Form["Modal_FixedWidth"];
                        guideLabels[0] = guideLabels[2] = Label4 = Label6 = Loc.Form["Modal_FixedHeight"];
                        Label7 = Loc.Form["Modal_LedgeWidth"];
                        Label8 = Loc.Form["Modal_LedgeHeight"];
                        flag = true;
                        break;
                }
            }

            // GAP MEASURE
            // Things like Door with Lateral
            if (SaleConcept == SaleConcept.GapMeasure)
            {
                // Matches on SubType for any Uid, and flag is set for all of them. Uids 55, 34 and
                // 48 differ from the default only in guide slots 3 and 0 when ShowGuide is on.
                if (SystemModel!.SubType == SystemSubType.OneDoorOneFixed)
                {
                    switch (SystemModel.Uid)
                    {
                        case 55:
                        case 34:
                        case 48:
                            guideLabels[4] = Label1 = Loc.Form["Modal_TotalWidth"];
                            guideLabels[3] = ShowGuide ? Loc.Form["Modal_DoorHeight"] : Loc.Form["Modal_TotalHeight"];
                            Label2 = Loc.Form["Modal_TotalHeight"];
                            guideLabels[5] = Label3 = Loc.Form["Modal_DoorWidth"];
                            guideLabels[0] = Label4 = Loc.Form["Modal_FixedHeight"];
                            break;
                        default:
                            guideLabels[4] = Label1 = Loc.Form["Modal_TotalWidth"];
                            guideLabels[3] = ShowGuide ? Loc.Form["Modal_FixedHeight"] : Loc.Form["Modal_TotalHeight"];
                            Label2 = Loc.Form["Modal_TotalHeight"];
                            guideLabels[5] = Label3 = Loc.Form["Modal_DoorWidth"];
                            guideLabels[0] = ShowGuide ? Loc.Form["Modal_DoorHeight"] : Loc.Form["Modal_FixedHeight"];
                            Label4 = Loc.Form["Modal_FixedHeight"];
                            break;
                    }

                    flag = true;
                }
            }

            // GAP MEASURE
            // Things like Door with Lateral
            if (SaleConcept == SaleConcept.GapMeasure)
            {
                // Also keyed on SubType alone; it writes four captions and four guide slots and
                // leaves Label5 to Label8 as they were.
                if (SystemModel!.SubType == SystemSubType.OneDoorTwoFixedSmall)
                {
                    guideLabels[4] = Label1 = Loc.Form["Modal_TotalWidth"];
                    guideLabels[0] = Label2 = Loc.Form["Modal_TotalHeight"];
                    guideLabels[1] = Label3 = Loc.Form["Modal_DoorWidth"];
                    guideLabels[3] = Label4 = Loc.Form["Modal_DoorHeight"];
                    flag = true;
                }
            }

            // GAP MEASURE
            if (SaleConcept == SaleConcept.GapMeasure)
            {
                // Net result after this block: Label1 TotalWidth, Label2 TotalHeight, Label3
                // DoorWidth, Label4 FixedWidth, Label5 and Label6 TotalHeight. The guide reads
                // TotalWidth, TotalHeight, DoorWidth, TotalHeight, FixedWidth, TotalHeight for
                // keys 0 to 5.
                switch (SystemModel!.Uid)
                {
                    case 12:
                    case 13:
                    case 14:
                    case 26:
                    case 27:
                    case 35:
                    case 56:
                        guideLabels[5] = Label1 = Loc.Form["Modal_DoorWidth"];
                        guideLabels[0] = Label2 = Loc.Form["Modal_DoorHeight"];
                        guideLabels[4] = Label1 = Loc.Form["Modal_TotalWidth"];
                        guideLabels[2] = guideLabels[3] = guideLabels[0] = Label2 = Loc.Form["Modal_TotalHeight"];
                        Label6 = Label5 = Loc.Form["Modal_TotalHeight"];
                        guideLabels[5] = Label3 = Loc.Form["Modal_DoorWidth"];
                        guideLabels[1] = Label4 = Loc.Form["Modal_FixedWidth"];
                        flag = true;
                        break;
                }
            }

            // FINISHED MEASURE
            switch (SaleConcept)
            {
                case SaleConcept.FinishedMeasure:
                    switch (SystemModel!.Uid)
                    {
                        // Uid 18 keeps the first assignments. For 19 and 50 the inner switch
                        // reshuffles four slots, and the guide ends as DoorWidth, FixedHeight,
                        // FixedWidth, TapeWidth, DoorHeight, TapeHeight for keys 0 to 5, whatever
                        // ShowGuide holds, since every slot set in the earlier 19/50 block is
                        // rewritten here.
                        case 18:
                        case 19:
                        case 50:
                            guideLabels[5] = Label1 = Loc.Form["Modal_DoorWidth"];
                            guideLabels[3] = Label2 = Loc.Form["Modal_DoorHeight"];
                            guideLabels[4] = Label3 = Loc.Form["Modal_FixedWidth"];
                            guideLabels[1] = Label4 = Loc.Form["Modal_FixedHeight"];
                            guideLabels[0] = Label5 = Loc.Form["Modal_TapeWidth"];
                            guideLabels[2] = Label6 = Loc.Form["Modal_TapeHeight"];

                            switch (SystemModel.Uid)
                            {
                                case 19:
                                case 50:
                                    guideLabels[4] = Label1 = Loc.Form["Modal_DoorWidth"];
                                    guideLabels[1] = Label2 = Loc.Form["Modal_DoorHeight"];
                                    guideLabels[5] = Label3 = Loc.Form["Modal_FixedWidth"];
                                    guideLabels[3] = Label4 = Loc.Form["Modal_FixedHeight"];
                                    break;
                            }

                            flag = true;
                            break;
                    }

                    break;
            }

            // SPECIAL CASE
            // GAP MEASURE
            if (SaleConcept == SaleConcept.GapMeasure)
            {
                // Example for Uid 29 with no other block matching: guide slot 4 and slot 2 hold
                // FixedWidth, slot 3 TotalHeight, slot 5 DoorWidth, slot 0 DoorHeight and slot 1
                // TotalWidth. Keys 0 to 7 then read FixedWidth, TotalHeight, DoorWidth,
                // DoorHeight, TotalWidth, FixedWidth, LedgeWidth, LedgeHeight.
                switch (SystemModel!.Uid)
                {
                    case 29:
                        guideLabels[1] = Label1 = Loc.Form["Modal_TotalWidth"];
                        guideLabels[3] = Label2 = Loc.Form["Modal_TotalHeight"];
                        guideLabels[5] = Label3 = Loc.Form["Modal_DoorWidth"];
                        guideLabels[0] = Label4 = Loc.Form["Modal_DoorHeight"];
                        Label7 = Loc.Form["Modal_LedgeWidth"];
                        guideLabels[2] = guideLabels[4] = Label5 = Loc.Form["Modal_FixedWidth"];
                        Label6 = Loc.Form["Modal_LedgeHeight"];
                        flag = true;
                        break;
                }
            }

            // Keys 0 to 5 take guide slots 4, 3, 5, 0, 1 and 2 in that order when a block matched;
            // otherwise they fall back to Label1 to Label6 as they stand, which may be empty or
            // left over from an earlier call.
            SystemLabelsGuide = new List<KeyValuePair<int, string>>(new[]
            {
                new KeyValuePair<int, string>(0, flag ? guideLabels[4] : Label1),
                new KeyValuePair<int, string>(1, flag ? guideLabels[3] : Label2),
                new KeyValuePair<int, string>(2, flag ? guideLabels[5] : Label3),
                new KeyValuePair<int, string>(3, flag ? guideLabels[0] : Label4),
                new KeyValuePair<int, string>(4, flag ? guideLabels[1] : Label5),
                new KeyValuePair<int, string>(5, flag ? guideLabels[2] : Label6),
                new KeyValuePair<int, string>(6, Label7),
                new KeyValuePair<int, string>(7, Label8)
            });
        }

        #endregion

        #region DisggregatedMeasures

        /// <summary>
        /// Refreshes the dimension list and the price before hiding the measure inputs, so the
        /// disaggregated view opens with current values.
        /// </summary>
        protected async Task ShowDisaggregatedMeasures()
        {
            if (ModelItem == null)
                return;

            SetSystemLabels();
            await Calculate();

            ShowMeasures = false;
        }

        /// <summary>
        /// Rebuilds the whole list from ModelItem on every call rather than patching one entry,
        /// then asks DisaggregatedMeasures, if present, to Disaggregate; it uses the same keys 0 to
        /// 7 as SystemLabelsGuide.
        /// </summary>
        private void SetSystemLabels()
        {

            if (ModelItem == null)
                return;
            SystemLabels = new List<KeyValuePair<int, float?>>(new[]
            {
                new KeyValuePair<int, float?>(0, ModelItem.FixedWidth),
                new KeyValuePair<int, float?>(1, ModelItem.FixedHeight),
                new KeyValuePair<int, float?>(2, ModelItem.DoorWidth),
                new KeyValuePair<int, float?>(3, ModelItem.DoorHeight),
                new KeyValuePair<int, float?>(4, ModelItem.Width),
                new KeyValuePair<int, float?>(5, ModelItem.Height),
                new KeyValuePair<int, float?>(6, ModelItem.ExtraWidth),
                new KeyValuePair<int, float?>(7, ModelItem.ExtraHeight)
            });
            DisaggregatedMeasures?.Disaggregate();

        }

        #endregion

        #region Modals

        #region FrostedGlass

        /// <summary>
        /// Clearing the type also clears the side, since the side means nothing without a type; no
        /// recalculation happens until FrostedGlassSave or FrostedGlassClear.
        /// </summary>
        protected void OnFrostedGlassTypeChanged(int? value)
        {
            if (ModelItem == null)
                return;
            if (value == null)
                ModelItem.FrostedGlassSide = null;
            ModelItem.FrostedGlassType = value;
        }

        /// <summary>
        /// Loads the frosted glass list before opening the modal so its options and
        /// FrostedGlassSelector have data to look up.
        /// </summary>
        protected async Task OpenFrostedGlassModal()
        {
            if (ModelItem == null)
                return;
            await ListService.GetFrostedGlasses(true, false);
            await ModalFrostedGlass.ShowAsync();
        }

        /// <summary>
        /// Prices with the chosen options before closing, so the summary and totals are current
        /// when the modal disappears.
        /// </summary>
        protected async Task FrostedGlassSave()
        {
            if (ModelItem == null)
                return;
            await Calculate();
            await ModalFrostedGlass.HideAsync();
        }

        /// <summary>
        /// After clearing, ValidFrostedGlass is false and the selector shows "Not_Applicable";
        /// Calculate no longer reloads the frosted glass list.
        /// </summary>
        protected async Task FrostedGlassClear()
        {
            if (ModelItem == null)
                return;
            ModelItem.FrostedGlassType = null;
            ModelItem.FrostedGlassSide = null;
            await Calculate();
        }

        #endregion

        #region GlassDesign

        protected async Task OpenGlassDesignModal()
        {
            if (ModelItem == null)
                return;
            await ModalGlassDesign.ShowAsync();
        }

        /// <summary>
        /// No null check is needed here because Calculate itself returns when ModelItem is null;
        /// the modal still closes.
        /// </summary>
        protected async Task GlassDesignSave()
        {
            await Calculate();
            await ModalGlassDesign.HideAsync();
        }

        /// <summary>
        /// Clearing both prices makes ValidGlassDesign false, since it needs at least one of them.
        /// </summary>
        protected async Task GlassDesignClear()
        {
            if (ModelItem == null)
                return;
            ModelItem.MeterDesignPrice = null;
            ModelItem.TotalDesignPrice = null;
            await Calculate();
        }

        #endregion

        #region Drilling

        protected async Task OpenDrillingModal()
        {
            if (ModelItem == null)
                return;
            await ModalDrilling.ShowAsync();
        }

        protected async Task DrillingSave()
        {
            await Calculate();
            await ModalDrilling.HideAsync();
        }

        /// <summary>
        /// The drilling price is reset to 0 rather than null, while type and count go to null,
        /// which also stops Calculate from reloading extra prices.
        /// </summary>
        protected async Task DrillingClear()
        {
            if (ModelItem == null)
                return;
            ModelItem.DrillingType = null;
            ModelItem.DrillingNumber = null;
            ModelItem.DrillingPrice = 0;
            await Calculate();
        }

        #endregion

        #region Perforation

        protected async Task OpenPerforationModal()
        {
            if (ModelItem == null)
                return;
            await ModalPerforation.ShowAsync();
        }

        protected async Task PerforationSave()
        {
            await Calculate();
            await ModalPerforation.HideAsync();
        }

        /// <summary>
        /// All three perforation fields go to null, so ValidPerforation fails and the selector
        /// falls back to "Not_Applicable".
        /// </summary>
        protected async Task PerforationClear()
        {
            if (ModelItem == null)
                return;
            ModelItem.PerforationType = null;
            ModelItem.PerforationNumber = null;
            ModelItem.PerforationPrice = null;
            await Calculate();
        }

        #endregion

        protected async Task OpenGlassFittingsModals() => await ModalGlassFittings.ShowAsync();

        /// <summary>
        /// The picker supplies only a view row, so the full GlassFitting is fetched by its Id
        /// through DataService; the picker closes before the quantity modal opens, one modal at a
        /// time.
        /// </summary>
        protected async Task OnGlassFittingChanged(GlassFittingView glassFitting)
        {
            QuantityModel.GlassFitting = await DataService.Get<GlassFitting>(Component, glassFitting.Id);
            await ModalGlassFittings.HideAsync();
            await OpenQuantityModal();
        }

        /// <summary>
        /// Every opening starts at quantity 1, which meets the declared minimum of 1; PriceType is
        /// not reset here.
        /// </summary>
        private async Task OpenQuantityModal()
        {
            QuantityModel.Quantity = 1;
            await ModalQuantity.ShowAsync();
        }

        /// <summary>
        /// A null ModelItem returns before the modal is hidden. With no fitting chosen, only the
        /// modal closes. Otherwise the selection is merged or added and a success notification is
        /// shown in both cases.
        /// </summary>
        protected async Task SaveQuantity()
        {
            if (ModelItem == null)
                return;

            Data ??= new List<IOrderModel>();

            if (QuantityModel.GlassFitting != null)
            {
                // Only entries whose runtime type is exactly OrderGlassFitting are considered, and
                // a match needs both the same fitting Id and the same PriceType; the same fitting
                // with a different price type becomes a separate line.
                var fitting = Data?.Where(i => i.GetType() == typeof(OrderGlassFitting)).Cast<OrderGlassFitting>()
                    .FirstOrDefault(i =>
                        i.GlassFitting?.Id == QuantityModel.GlassFitting.Id &&
                        i.PriceType == QuantityModel.PriceType);

                // On merge Quantity is increased and Total on the existing line is recomputed.
                if (fitting != null)
                {
                    // Example: an existing line with Price 12.5 and Quantity 2 plus 3 more gives
                    // Quantity 5 and Total 62.5. This path raises no callback and does not
                    // recalculate the measure.
                    fitting.Quantity += QuantityModel.Quantity ?? 0;
                    fitting.Total = fitting.Price * (float) fitting.Quantity;
                }
                else
                {
                    // PriceType 0 uses the price with glass, and any other value the price without
                    // glass; a missing price counts as 0. For example, PriceType 1 with
                    // PriceWithoutGlass 8 and Quantity 4 gives Total 32.
                    var price = (QuantityModel.PriceType == 0
                        ? QuantityModel.GlassFitting.PriceWithGlass
                        : QuantityModel.GlassFitting.PriceWithoutGlass) ?? 0;
                    var model = new OrderGlassFitting
                    {
                        Id = 0,
                        PriceType = QuantityModel.PriceType,
                        Price = price,
                        Quantity = QuantityModel.Quantity ?? 0,
                        Total = price * (float) (QuantityModel.Quantity ?? 0),
                        Status = 0,
                        GlassFittingId = QuantityModel.GlassFitting.Id,
                        GlassFitting = QuantityModel.GlassFitting,
                        NoteId = 0,
                        NoteStatus = 1,
                        IsActive = true
                    };
                    // The new line goes to the parent through the callback instead of being added
                    // to Data here; the measure is then linked to the fitting and repriced.
                    await GlassFittingChanged.InvokeAsync(model);

                    ModelItem.GlassFitting = QuantityModel.GlassFitting;

                    await Calculate();
                }

                Notification.Show(NotificationType.AddNoteSuccess, Component, Loc);
            }

            await ModalQuantity.HideAsync();
        }

        /// <summary>
        /// The quantity modal's form model; its attributes declare that Quantity is required and at
        /// least 1, with messages taken from the shared localizer resources.
        /// </summary>
        protected class QuantityModelC
        {
            public GlassFitting? GlassFitting { get; set; }

            [Required(ErrorMessageResourceType = typeof(SharedLocalizer),
                ErrorMessageResourceName = "Validation_Required")]
            [Range(1, int.MaxValue, ErrorMessageResourceType = typeof(SharedLocalizer),
                ErrorMessageResourceName = "Validation_Check")]
            public int? Quantity { get; set; }

            /// <summary>
            /// 0 selects the fitting's price with glass and any other value its price without
            /// glass; it is also part of the key used to merge order lines.
            /// </summary>
            public int PriceType { get; set; }
        }

        #endregion
    }
}
