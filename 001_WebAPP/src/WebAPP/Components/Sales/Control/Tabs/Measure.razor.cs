/*
 * Drives the measure tab of one sales order line. It edits a given OrderMeasure or builds a new
 * one for the picked system, and lets the user choose glass type and thickness, enter up to eight
 * measures, add extras (frosted glass, design, drilling, perforation) and glass fittings, and see
 * the price. Most input handlers write into ModelItem and then run Calculate, which validates the
 * whole line, prices it through PriceService, hands it to the parent through OrderMeasureChanged
 * and rebuilds the subtotal and total texts. LabelsFix and SetSystemLabels keep two parallel
 * eight-slot lists, label texts and measure values, read by the SystemGenerator drawing and the
 * DisaggregatedMeasures view; the captured references to the modals, the extras grid and
 * DisaggregatedMeasures are only set after the first render.
 */
using Blazored.FluentValidation;
using Data.Models;
using Data.Models.Base;
using Data.Support.Systems;
using FluentValidation;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using System.Linq.Expressions;
using WebApp.Shared.DialogTemplates;
using WebApp.Shared.Measure;
using WebApp.Shared.Systems;
using WebApp.Shared.StatusTemplates;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Validation;
using Data.Support.Enums;
using WebApp.Components.Inventory;
using Data.Views;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace WebApp.Components.Sales.Control.Tabs;

public partial class Measure : BaseComponent<OrderMeasure, OrderMeasure>
{
    /// <summary>
    /// The line to edit when the parent passes one; when it is null, OnParametersSetAsync builds a
    /// new line from SystemModel.
    /// </summary>
    [Parameter] public OrderMeasure OrderMeasure { get; set; }
    /// <summary>
    /// The system being measured; while it is null OnParametersSetAsync leaves ModelItem as it is
    /// and BuildRenderTree skips the drawing.
    /// </summary>
    [Parameter] public SystemModelC SystemModel { get; set; }
    /// <summary>
    /// Picks which label case LabelsFix applies, is stored as Concept on a new line and is passed
    /// to the glass type query.
    /// </summary>
    [Parameter] public SaleConcept SaleConcept { get; set; }

    [Parameter] public EventCallback<TabType> TabTypeChanged { get; set; }
    /// <summary>
    /// Raised by Calculate after each successful pricing with ModelItem itself, so the parent holds
    /// the same instance it may later pass back as OrderMeasure.
    /// </summary>
    [Parameter] public EventCallback<OrderMeasure> OrderMeasureChanged { get; set; }
    /// <summary>
    /// Raised by SaveGlassFitting with the new fitting in the first slot, null in the second and
    /// false in the third.
    /// </summary>
    [Parameter] public EventCallback<(IOrderModel A, IOrderModel B, bool C)> OrderAdded { get; set; }
    [Parameter] public EventCallback<IOrderModel> OrderDeleted { get; set; }

    /// <summary>
    /// Modal references captured in BuildRenderTree; they stay null until the first render, and the
    /// Open, Save and fitting methods call them.
    /// </summary>
    private HxModal _modalGlassDesign;
    private HxModal _modalFrostedGlass;
    private HxModal _modalGlassFittings;
    private HxModal _modalGlassFittingQuickView;
    private HxModal _modalDrilling;
    private HxModal _modalPerforation;
    /// <summary>
    /// The extras grid reference; BuildExtraSpecs renders the grid only while _showExtraSpecs is
    /// true, and the Save and Clear methods refresh it.
    /// </summary>
    private HxGrid<Model> _grid;

    /// <summary>
    /// Labels of the eight measure inputs in BuildMeasureInputs, in the order FixedWidth,
    /// FixedHeight, DoorWidth, DoorHeight, Width, Height, ExtraWidth, ExtraHeight; LabelsFix sets
    /// them, and they double as guide texts when no label case matches.
    /// </summary>
    private string _label1 = string.Empty;
    private string _label2 = string.Empty;
    private string _label3 = string.Empty;
    private string _label4 = string.Empty;
    private string _label5 = string.Empty;
    private string _label6 = string.Empty;
    private string _label7 = string.Empty;
    private string _label8 = string.Empty;
    /// <summary>
    /// Row switches for BuildMeasureInputs: the door width row shows by default, while the door
    /// height field and the third and fourth rows show only when their flags are set.
    /// </summary>
    private bool _secondRow = true;
    private bool _secondRowDoorHeight;
    private bool _thirdRow;
    private bool _fourthRow;
    /// <summary>
    /// Enables the thickness select; it becomes true once a glass type is known, either from an
    /// edited line or after OnGlassTypeChanged loads that type's thicknesses.
    /// </summary>
    private bool _thicknessListLoaded;
    /// <summary>
    /// Toggled from the measures footer; LabelsFix reads it to swap several guide texts, and
    /// SystemGenerator receives it as ShowGuide.
    /// </summary>
    private bool _showGuide;
    /// <summary>
    /// True shows the measure input card and hides the disaggregated view by CSS;
    /// ShowDisaggregatedMeasures clears it and the view's EditClicked sets it back.
    /// </summary>
    private bool _showMeasures = true;
    /// <summary>
    /// False renders the extras section as a collapsed header with an expand button, true renders
    /// the full card with the grid.
    /// </summary>
    private bool _showExtraSpecs;
    /// <summary>
    /// Tape side switch, offered only when the system Uid is 20, and passed to
    /// DisaggregatedMeasures as IsChecked.
    /// </summary>
    private bool _isChecked;

    private SystemGenerator _systemGenerator;
    /// <summary>
    /// Used by SetSystemLabels to rerun Disaggregate; the view is always in the tree, hidden by CSS
    /// while the inputs show, so this reference is set after the first render.
    /// </summary>
    private DisaggregatedMeasures _disaggregatedMeasures;
    /// <summary>
    /// Eight slots, keys 0 to 7, pairing each key with one measure value; the keys line up with
    /// _systemLabelsGuide, so key n carries both its text and its number.
    /// </summary>
    private List<KeyValuePair<int, float?>> _systemLabels;
    private List<KeyValuePair<int, string>> _systemLabelsGuide;

    /// <summary>
    /// One validator per scope: All gates pricing in Calculate, and the others back the Valid
    /// checks and the form of the same scope.
    /// </summary>
    private MeasureValidator _validator;
    private MeasureValidator _validatorMeasures;
    private MeasureValidator _validatorFrostedGlass;
    private MeasureValidator _validatorGlassDesign;
    private MeasureValidator _validatorDrilling;
    private MeasureValidator _validatorPerforation;
    private MeasureValidator _validatorPrice;

    /// <summary>
    /// The fitting picked from the glass fittings list, kept between OnGlassFittingChanged and
    /// SaveGlassFitting and bound by the quick view form.
    /// </summary>
    private OrderGlassFitting _orderGlassFitting;
    /// <summary>
    /// Last SystemModel and OrderMeasure pair seen by OnParametersSetAsync, used to skip parameter
    /// sets that bring nothing new.
    /// </summary>
    private (SystemModelC, OrderMeasure) _shown;

    protected override void OnInitialized()
    {
        // Validators are built once with the localizer, before any parameter set or handler can
        // use them.
        _validator = new MeasureValidator(Loc, MeasureValidatorType.All);
        _validatorMeasures = new MeasureValidator(Loc, MeasureValidatorType.Measures);
        _validatorFrostedGlass = new MeasureValidator(Loc, MeasureValidatorType.FrostedGlass);
        _validatorGlassDesign = new MeasureValidator(Loc, MeasureValidatorType.GlassDesign);
        _validatorDrilling = new MeasureValidator(Loc, MeasureValidatorType.Drilling);
        _validatorPerforation = new MeasureValidator(Loc, MeasureValidatorType.Perforation);
        _validatorPrice = new MeasureValidator(Loc, MeasureValidatorType.Price);
    }

    /// <summary>
    /// A system picked in the Systems tab starts a new line (the parent then gets it back through
    /// OrderMeasureChanged); a line opened from the note is edited itself.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        // The pair is recorded before the checks, so a call with a null SystemModel still becomes
        // the last pair seen.
        var shown = _shown;
        _shown = (SystemModel, OrderMeasure);
        // Returns when there is no system, when the pair equals the last one under ==, or when
        // OrderMeasure is the very ModelItem already being edited, as happens after the parent
        // stores what OrderMeasureChanged sent and passes it back; without this last check every
        // priced change would reset _showMeasures, the labels and the glass lists.
        if (SystemModel is null || shown == _shown || OrderMeasure is not null && OrderMeasure == ModelItem) return;

        // An edited line is used as it is; a new one starts with quantity 1, zero money fields,
        // status Cut, a fresh Guid and the picked system attached.
        ModelItem = OrderMeasure ?? new OrderMeasure
        {
            Quantity = 1, Subtotal = 0, Adjustments = 0, Total = 0, PriceType = 0,
            Concept = SaleConcept.ToInt(),
            Status = ProcessOrder.Cut.ToInt(),
            SystemModelId = SystemModel.Id,
            SystemModel = SystemModel,
            // The form's default rows (fixed measures, an optional door) are priced as layout 1.
            Index = 1,
            IsActive = true,
            Guid = Guid.NewGuid(),
            ItemStatus = ItemStatus.Added.ToInt(),
            IsEditable = true,
            Visibility = (false, true, true),
            LinearMeasure = LinearMeasure.CM.ToInt(),
        };
        // A new or switched line always opens on the input card, with the label texts and the
        // eight value slots rebuilt for this system.
        _showMeasures = true;
        LabelsFix();
        SetSystemLabels();
        // Glass types are loaded for the current sale concept before the thickness state is
        // decided, so the type select has data on the next render.
        await ListService.GetGlassTypes(onlyActive: true, SaleConcept);
        // Thicknesses are offered once the line has a glass type (an edited line has one).
        _thicknessListLoaded = ModelItem.GlassTypeId is not null;
        if (_thicknessListLoaded) await ListService.GetGlassSpecs(onlyActive: true, ModelItem.GlassTypeId);
    }

    /// <summary>
    /// Builds the four fixed rows of the extras grid on every refresh: frosted glass, design,
    /// drilling and perforation. Each row's Text and Value are read from the matching Selector and
    /// Valid method at that moment, so after an extra changes the grid must be refreshed before it
    /// shows the new state, which is why the Save and Clear methods call RefreshDataAsync first.
    /// </summary>
    private async Task<GridDataProviderResult<Model>> SpecsProvider(GridDataProviderRequest<Model> request)
    {
        // The one awaited delay makes the provider yield before building the list; the rows do not
        // depend on it.
        await Task.Delay(1);

        List<Model> list =
        [
            new()
            {
                ButtonText = Loc.Form["Label_FrostedGlass"],
                Text = FrostedGlassSelector(),
                Value = ValidFrostedGlass(),
                OnClick = EventCallback.Factory.Create(this, OpenFrostedGlassModal),
                OnClearClick = EventCallback.Factory.Create(this, FrostedGlassClear)
            },
            new()
            {
                ButtonText = Loc.Form["Label_Design"],
                Text = GlassDesignSelector(),
                Value = ValidGlassDesign(),
                OnClick = EventCallback.Factory.Create(this, OpenGlassDesignModal),
                OnClearClick = EventCallback.Factory.Create(this, GlassDesignClear)
            },
            new()
            {
                ButtonText = Loc.Form["Label_Drilling"],
                Text = DrillingSelector(),
                Value = ValidDrilling(),
                OnClick = EventCallback.Factory.Create(this, OpenDrillingModal),
                OnClearClick = EventCallback.Factory.Create(this, DrillingClear)
            },
            new()
            {
                ButtonText = Loc.Form["Label_Perforation"],
                Text = PerforationSelector(),
                Value = ValidPerforation(),
                OnClick = EventCallback.Factory.Create(this, OpenPerforationModal),
                OnClearClick = EventCallback.Factory.Create(this, PerforationClear)
            }
        ];

        // TotalCount is the list size, since all four rows are returned in one call.
        return new GridDataProviderResult<Model> { Data = list, TotalCount = list.Count };
    }

    /// <summary>
    /// Stores the image that SystemGenerator reports back; no repricing follows.
    /// </summary>
    private void OnSystemModelImageChanged(byte[] value)
    {
        if (ModelItem is null) return;

        ModelItem.SystemModelImage = value;
    }

    /// <summary>
    /// The chosen id is looked up in the loaded thickness list; an id not found there leaves
    /// GlassSpecs null while GlassSpecsId keeps the id.
    /// </summary>
    private async Task OnThicknessChanged(int? value)
    {
        if (ModelItem is null) return;

        ModelItem.GlassSpecsId = value;
        ModelItem.GlassSpecs = ListService.GlassSpecs.FirstOrDefault(i => i.Id == ModelItem.GlassSpecsId);

        await Calculate();
    }

    /// <summary>
    /// Simple handlers store the new value on ModelItem and reprice; they return at once while
    /// there is no line.
    /// </summary>
    private async Task OnMeasureTypeChanged(int? value)
    {
        if (ModelItem is null) return;
        ModelItem.MeasureType = value;
        await Calculate();
    }

    private async Task OnPriceTypeChanged(int? value)
    {
        if (ModelItem is null) return;
        ModelItem.PriceType = value;
        await Calculate();
    }

    /// <summary>
    /// Null becomes 1 and anything below 1 is raised to 1, so -3 and 0 both store 1 while 4 stays
    /// 4.
    /// </summary>
    private async Task OnQuantityChanged(int? value)
    {
        if (ModelItem is null) return;
        ModelItem.Quantity = value ?? 1;
        ModelItem.Quantity = ModelItem.Quantity < 1 ? 1 : ModelItem.Quantity;
        await Calculate();
    }

    /// <summary>
    /// Null becomes 0, and a negative adjustment may not exceed the subtotal: with Subtotal 100,
    /// -150 becomes -100 while -50 and 20 stay as typed. If Subtotal is null the lifted comparison
    /// is false and the typed value stays. The clamp uses the subtotal from the last pricing,
    /// before Calculate runs again.
    /// </summary>
    private async Task OnAdjustmentsChanged(float? value)
    {
        if (ModelItem is null) return;
        ModelItem.Adjustments = value ?? 0;
        ModelItem.Adjustments = ModelItem.Adjustments < 0 && ModelItem.Adjustments < -ModelItem.Subtotal ? -ModelItem.Subtotal : ModelItem.Adjustments;
        await Calculate();
    }

    private async Task OnDrillingTypeChanged(int? value)
    {
        if (ModelItem is null) return;
        ModelItem.DrillingType = value;
        await Calculate();
    }

    private async Task OnDrillingNumberChanged(int? value)
    {
        if (ModelItem is null) return;
        ModelItem.DrillingNumber = value;
        await Calculate();
    }

    /// <summary>
    /// Measure handlers store the value, rebuild the eight value slots so the drawing and the
    /// disaggregated view follow, then reprice.
    /// </summary>
    private async Task OnFixedWidthChanged(float? i)
    {
        if (ModelItem is null) return;
        ModelItem.FixedWidth = i;
        // SetSystemLabels runs before Calculate, so the slots match the new value even when
        // Calculate stops on an invalid line.
        SetSystemLabels();
        await Calculate();
    }

    private async Task OnFixedHeightChanged(float? i)
    {
        if (ModelItem is null) return;
        ModelItem.FixedHeight = i;
        SetSystemLabels();
        await Calculate();
    }

    private async Task OnDoorWidthChanged(float? i)
    {
        if (ModelItem is null) return;
        ModelItem.DoorWidth = i;
        SetSystemLabels();
        await Calculate();
    }

    /// <summary>
    /// DoorHeight, Width and Height also run ExtraValidation first, so the three Needed flags are
    /// already updated when Calculate validates the line.
    /// </summary>
    private async Task OnDoorHeightChanged(float? i)
    {
        if (ModelItem is null) return;
        ModelItem.DoorHeight = i;
        ExtraValidation();
        SetSystemLabels();
        await Calculate();
    }

    private async Task OnWidthChanged(float? i)
    {
        if (ModelItem is null) return;
        ModelItem.Width = i;
        ExtraValidation();
        SetSystemLabels();
        await Calculate();
    }

    private async Task OnHeightChanged(float? i)
    {
        if (ModelItem is null) return;
        ModelItem.Height = i;
        ExtraValidation();
        SetSystemLabels();
        await Calculate();
    }

    private async Task OnExtraWidthChanged(float? i)
    {
        if (ModelItem is null) return;
        ModelItem.ExtraWidth = i;
        SetSystemLabels();
        await Calculate();
    }

    private async Task OnExtraHeightChanged(float? i)
    {
        if (ModelItem is null) return;
        ModelItem.ExtraHeight = i;
        SetSystemLabels();
        await Calculate();
    }

    /// <summary>
    /// Validates the whole line with the All validator; when ModelItem is missing or invalid it
    /// zeroes Subtotal and Total and returns without notifying the parent or re-rendering.
    /// Otherwise it loads the price lists the line needs, prices it, sends it to the parent through
    /// OrderMeasureChanged, then rebuilds SubtotalText and TotalText before calling
    /// StateHasChanged.
    /// </summary>
    private async Task Calculate()
    {
        if (ModelItem is null || !_validator.Validate(ModelItem).IsValid)
        {
            if (ModelItem is not null)
            {
                // An invalid line thus does not keep the price of its last valid state; the texts
                // are left as they were.
                ModelItem.Subtotal = ModelItem.Total = 0;
            }

            return;
        }

        // Frosted glass prices are loaded only when both type and side are set, and extra prices
        // only when drilling type and number are set.
        if (ModelItem.FrostedGlassType is not null && ModelItem.FrostedGlassSide is not null)
        {
            await ListService.GetFrostedGlasses(true, false);
        }

        if (ModelItem.DrillingType is not null && ModelItem.DrillingNumber is not null)
        {
            await ListService.GetExtraPrices(true, false);
        }

        // These three system types also need the kit price list loaded before pricing.
        if (SystemModel.Type == Data.Support.Enums.SystemType.EnclosureForShower ||
            SystemModel.Type == Data.Support.Enums.SystemType.GPGlassKit ||
            SystemModel.Type == Data.Support.Enums.SystemType.GPCoupling)
        {
            await ListService.GetPriceWithKit(true, false);
        }


        // The parent is notified only after GetPrice, so whatever pricing sets on ModelItem is in
        // place when the parent receives it.
        await PriceService.GetPrice(ModelItem);
        await OrderMeasureChanged.InvokeAsync(ModelItem);

        // The texts shown over the disabled subtotal and total boxes are rebuilt from the values
        // just priced.
        ModelItem.SubtotalText = ModelItem.Selector(nameof(OrderMeasure.Subtotal), Loc);
        ModelItem.TotalText = ModelItem.Selector(nameof(OrderMeasure.Total), Loc);

        StateHasChanged();
    }

    /// <summary>
    /// Only for the system with Uid 20: once any of DoorHeight, Width or Height has a value, all
    /// three Needed flags become true, and when all three are empty they go back to false. For
    /// example, entering Width 120 alone sets all three flags; clearing it with the other two empty
    /// resets them.
    /// </summary>
    private void ExtraValidation()
    {
        if (ModelItem is not null && SystemModel?.Uid == 20)
        {
            if (ModelItem.DoorHeight is not null ||
                ModelItem.Width is not null ||
                ModelItem.Height is not null)
            {
                ModelItem.WidthNeeded = ModelItem.HeightNeeded = ModelItem.DoorHeightNeeded = true;
            }

            if (ModelItem.DoorHeight is null &&
                ModelItem.Width is null &&
                ModelItem.Height is null)
            {
                ModelItem.WidthNeeded = ModelItem.HeightNeeded = ModelItem.DoorHeightNeeded = false;
            }
        }
    }

    /// <summary>
    /// Badge check for the glass card: both the glass type id and the thickness id must be set; no
    /// validator is involved.
    /// </summary>
    private bool ValidSpecs()
    {
        return ModelItem?.GlassTypeId is not null && ModelItem?.GlassSpecsId is not null;
    }

    /// <summary>
    /// Drives the measures badge and GlassMeasuresSelector using only the measures validator.
    /// </summary>
    private bool ValidMeasures()
    {
        return ModelItem is not null && _validatorMeasures.Validate(ModelItem).IsValid;
    }

    /// <summary>
    /// Each extra check pairs its own null checks with its scope's validator, so an extra whose key
    /// fields are empty counts as not set even if the validator would pass.
    /// </summary>
    private bool ValidFrostedGlass()
    {
        return ModelItem is not null && ModelItem.FrostedGlassType is not null && ModelItem.FrostedGlassSide is not null && _validatorFrostedGlass.Validate(ModelItem).IsValid;
    }

    private bool ValidGlassDesign()
    {
        // Design counts as set when either the meter price or the total price is filled.
        return ModelItem is not null && (ModelItem.MeterDesignPrice is not null || ModelItem.TotalDesignPrice is not null) && _validatorGlassDesign.Validate(ModelItem).IsValid;
    }

    private bool ValidDrilling()
    {
        return ModelItem is not null && ModelItem.DrillingNumber is not null && ModelItem.DrillingType is not null && _validatorDrilling.Validate(ModelItem).IsValid;
    }

    private bool ValidPerforation()
    {
        return ModelItem is not null && ModelItem.PerforationNumber is not null && ModelItem.PerforationPrice is not null && _validatorPerforation.Validate(ModelItem).IsValid;
    }

    private bool ValidPrice()
    {
        return ModelItem is not null && _validatorPrice.Validate(ModelItem).IsValid;
    }

    private string GlassMeasuresSelector()
    {
        return ValidMeasures() ? Loc.Form["Label_MeasuresValid"] : Loc.Shared["Not_Applicable"];
    }

    /// <summary>
    /// Text for the frosted glass row: the frosted glass name from the loaded list and the
    /// localized side, joined by a comma. A type id missing from the list, or a null name, falls
    /// back to the not applicable text, so the row still reads as name, side.
    /// </summary>
    private string FrostedGlassSelector()
    {
        if (!ValidFrostedGlass())
        {
            return Loc.Shared["Not_Applicable"];
        }

        FrostedGlass frostedGlass = ListService.FrostedGlasses.FirstOrDefault(i => i.Id == ModelItem.FrostedGlassType);
        frostedGlass ??= new FrostedGlass { Name = Loc.Shared["Not_Applicable"] };
        string frostedGlassText = frostedGlass.Name ?? Loc.Shared["Not_Applicable"];

        string frostedGlassSideText = ModelItem?.FrostedGlassSide.To<FrostedGlassSide>().ToString(Loc);

        return $"{frostedGlassText}, {frostedGlassSideText}";
    }

    private string GlassDesignSelector()
    {
        if (!ValidGlassDesign())
        {
            return Loc.Shared["Not_Applicable"];
        }

        // The design row names no amounts; it only says the extra applies and points to the sheet.
        return $"{Loc.Shared["Applicable"]} — {Loc.Shared["Check_Sheet"]}";
    }

    private string DrillingSelector()
    {
        if (!ValidDrilling())
        {
            return Loc.Shared["Not_Applicable"];
        }

        // Localized drilling type followed by the number of drillings.
        return $"{ModelItem.DrillingType.To<DrillingType>().ToString(Loc)} — {ModelItem.DrillingNumber}";
    }

    private string PerforationSelector()
    {
        if (!ValidPerforation())
        {
            return Loc.Shared["Not_Applicable"];
        }

        // The free-text perforation type, or the not applicable text when it is null, followed by
        // the count.
        return $"{ModelItem.PerforationType ?? Loc.Shared["Not_Applicable"]} — {ModelItem.PerforationNumber}";
    }

    /// <summary>
    /// Chooses label texts for the current SaleConcept and system. It fills _label1 to _label8 for
    /// the inputs and a six-entry list for the guide, and b records whether any case matched. The
    /// cases are checked in order and are not exclusive, so when two match, the later one
    /// overwrites what both set. Labels that no matching case touches keep their previous values,
    /// which start as empty strings.
    /// </summary>
    private void LabelsFix()
    {
        // Guide texts by position; the mapping at the end reads them in the order 4, 3, 5, 0, 1, 2
        // for keys 0 to 5.
        List<string> list = [string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty];
        bool b = false;

        // With _showGuide set, list entries 3, 2, 0 and 1 switch text here, while the _label
        // fields stay the same in both modes.
        if (SaleConcept is SaleConcept.FinishedMeasure && (SystemModel.Uid is 19 or 50))
        {
            list[4] = _label1 = Loc.Form["Modal_DoorWidth"];
            list[3] = _showGuide ? Loc.Form["Modal_FixedHeight"] : Loc.Form["Modal_DoorHeight"];
            _label2 = Loc.Form["Modal_DoorHeight"];
            _label3 = Loc.Form["Modal_FixedWidth"];
            list[2] = _showGuide ? Loc.Form["Modal_TapeHeight"] : Loc.Form["Modal_FixedHeight"];
            _label4 = Loc.Form["Modal_FixedHeight"];
            _label5 = Loc.Form["Modal_TapeWidth"];
            list[0] = _showGuide ? Loc.Form["Modal_TapeWidth"] : Loc.Form["Modal_DoorHeight"];
            list[1] = _showGuide ? Loc.Form["Modal_DoorHeight"] : Loc.Form["Modal_TapeWidth"];
            _label6 = Loc.Form["Modal_TapeHeight"];
            b = true;
        }

        // Uid 20 keeps door labels for the second row, while 49, 41, 46 and 43 relabel that row as
        // a second total width and height just below.
        if (SaleConcept is SaleConcept.GapMeasure && (
            SystemModel.Uid is 20 or 49 or 41 or 46 or 43))
        {
            list[4] = _label1 = Loc.Form["Modal_TotalWidth"];
            list[3] = _label2 = _label7 = Loc.Form["Modal_TotalHeight"];
            list[5] = _label3 = Loc.Form["Modal_DoorWidth"];
            _label4 = Loc.Form["Modal_DoorWidth2"];
            list[0] = _showGuide ? Loc.Form["Modal_DoorHeight2"] : Loc.Form["Modal_DoorWidth2"];
            _label5 = Loc.Form["Modal_TotalWidth2"];
            list[1] = Loc.Form["Modal_TotalWidth2"];
            _label6 = Loc.Form["Modal_TotalHeight2"];
            list[2] = _showGuide ? Loc.Form["Modal_DoorWidth2"] : Loc.Form["Modal_TotalHeight2"];
            _label8 = Loc.Form["Modal_TotalHeight2"];

            if (SystemModel.Uid is 49 or 41 or 46 or 43)
            {
                _label3 = Loc.Form["Modal_TotalWidth2"];
                _label4 = Loc.Form["Modal_TotalHeight2"];
            }

            b = true;
        }

        // Trace with _showGuide false and no later case matching: guide keys come out as 0
        // TotalWidth, 1 TotalHeight, 3 DoorsHeight, and keys 2, 4 and 5 empty, since list entries
        // 5, 1 and 2 are not set here.
        if (SaleConcept is SaleConcept.GapMeasure && (SystemModel.Uid is 30 or 36 or 63))
        {
            list[4] = _showGuide ? Loc.Form["Modal_DoorsWidth"] : Loc.Form["Modal_TotalWidth"];
            _label1 = Loc.Form["Modal_TotalWidth"];
            list[3] = _showGuide ? Loc.Form["Modal_DoorsHeight"] : Loc.Form["Modal_TotalHeight"];
            _label2 = Loc.Form["Modal_TotalHeight"];
            _label3 = Loc.Form["Modal_DoorsWidth"];
            list[0] = _showGuide ? Loc.Form["Modal_TotalHeight"] : Loc.Form["Modal_DoorsHeight"];
            _label4 = Loc.Form["Modal_DoorsHeight"];
            _label7 = Loc.Form["Modal_TotalWidth"];
            b = true;
        }

        // Uid 63 renames the first two inputs to single-door texts while the guide keeps the
        // plural door texts in list entries 4 and 3.
        if (SaleConcept is SaleConcept.FinishedMeasure && (SystemModel.Uid is 30 or 36 or 63))
        {
            list[4] = _label1 = Loc.Form["Modal_DoorsWidth"];
            list[3] = _label2 = Loc.Form["Modal_DoorsHeight"];

            if (SystemModel.Uid == 63)
            {
                _label1 = Loc.Form["Modal_DoorWidth"];
                _label2 = Loc.Form["Modal_DoorHeight"];
            }

            // Chained assignment: both list slots and both labels receive the same text.
            list[5] = list[1] = _label3 = _label5 = Loc.Form["Modal_FixedWidth"];
            list[0] = list[2] = _label4 = _label6 = Loc.Form["Modal_FixedHeight"];
            _label7 = Loc.Form["Modal_LedgeWidth"];
            _label8 = Loc.Form["Modal_LedgeHeight"];
            b = true;
        }

        // Sliding doors are matched by SubType rather than Uid; 55, 34, 48 and 70 use guide texts
        // that ignore _showGuide except for list entry 3, while the others also switch list entry
        // 0.
        if (SaleConcept is SaleConcept.GapMeasure && SystemModel.SubType == SystemSubType.SlidingDoor)
        {
            if (SystemModel.Uid is 55 or 34 or 48 or 70)
            {
                list[4] = _label1 = Loc.Form["Modal_TotalWidth"];
                list[3] = _showGuide ? Loc.Form["Modal_DoorHeight"] : Loc.Form["Modal_TotalHeight"];
                _label2 = Loc.Form["Modal_TotalHeight"];
                list[5] = _label3 = Loc.Form["Modal_DoorWidth"];
                list[0] = _label4 = Loc.Form["Modal_FixedHeight"];
            }
            else
            {
                list[4] = _label1 = Loc.Form["Modal_TotalWidth"];
                list[3] = _showGuide ? Loc.Form["Modal_FixedHeight"] : Loc.Form["Modal_TotalHeight"];
                _label2 = Loc.Form["Modal_TotalHeight"];
                list[5] = _label3 = Loc.Form["Modal_DoorWidth"];
                list[0] = _showGuide ? Loc.Form["Modal_DoorHeight"] : Loc.Form["Modal_FixedHeight"];
                _label4 = Loc.Form["Modal_FixedHeight"];
            }

            b = true;
        }

        // Stationary windows, matched by SubType, set four labels and four guide entries with no
        // guide switching.
        if (SaleConcept is SaleConcept.GapMeasure && SystemModel.SubType == SystemSubType.StationaryWindow)
        {
            list[4] = _label1 = Loc.Form["Modal_TotalWidth"];
            list[0] = _label2 = Loc.Form["Modal_TotalHeight"];
            list[1] = _label3 = Loc.Form["Modal_DoorWidth"];
            list[3] = _label4 = Loc.Form["Modal_DoorHeight"];
            b = true;
        }

        // The or pattern binds to Uid before the && applies, so this reads as GapMeasure and a Uid
        // in the list.
        if (SaleConcept is SaleConcept.GapMeasure && SystemModel.Uid is 12 or 13 or 14 or 26 or 27 or 35 or 56)
        {
            _label1 = Loc.Form["Modal_DoorWidth"];
            _label2 = Loc.Form["Modal_DoorHeight"];
            list[4] = _label1 = Loc.Form["Modal_TotalWidth"];
            list[0] = list[2] = list[3] = _label2 = _label6 = _label5 = Loc.Form["Modal_TotalHeight"];
            list[5] = _label3 = Loc.Form["Modal_DoorWidth"];
            list[1] = _label4 = Loc.Form["Modal_FixedWidth"];
            b = true;
        }

        // The or pattern binds to Uid here too; this case also matches Uid 19 and 50, which the
        // first case already handled for FinishedMeasure, and running later it overwrites all six
        // list entries and the first six labels.
        if (SaleConcept is SaleConcept.FinishedMeasure && SystemModel.Uid is 18 or 19 or 50)
        {
            list[5] = _label1 = Loc.Form["Modal_DoorWidth"];
            list[3] = _label2 = Loc.Form["Modal_DoorHeight"];
            list[4] = _label3 = Loc.Form["Modal_FixedWidth"];
            list[1] = _label4 = Loc.Form["Modal_FixedHeight"];
            list[0] = _label5 = Loc.Form["Modal_TapeWidth"];
            list[2] = _label6 = Loc.Form["Modal_TapeHeight"];

            // For 19 and 50 the door and fixed slots move: door width goes to list entry 4, door
            // height to 1, fixed width to 5 and fixed height to 3.
            if (SystemModel.Uid is 19 or 50)
            {
                list[4] = _label1 = Loc.Form["Modal_DoorWidth"];
                list[1] = _label2 = Loc.Form["Modal_DoorHeight"];
                list[5] = _label3 = Loc.Form["Modal_FixedWidth"];
                list[3] = _label4 = Loc.Form["Modal_FixedHeight"];
            }

            b = true;
        }

        // Uid 29 also fills the ledge labels for the fourth row and shares one fixed width text
        // across list entries 2 and 4.
        if (SaleConcept is SaleConcept.GapMeasure && SystemModel.Uid == 29)
        {
            list[1] = _label1 = Loc.Form["Modal_TotalWidth"];
            list[3] = _label2 = Loc.Form["Modal_TotalHeight"];
            list[5] = _label3 = Loc.Form["Modal_DoorWidth"];
            list[0] = _label4 = Loc.Form["Modal_DoorHeight"];
            _label7 = Loc.Form["Modal_LedgeWidth"];
            list[2] = list[4] = _label5 = Loc.Form["Modal_FixedWidth"];
            _label6 = Loc.Form["Modal_LedgeHeight"];
            b = true;
        }

        // Builds the eight guide slots passed to SystemGenerator. When a case matched, keys 0 to 5
        // take list entries 4, 3, 5, 0, 1, 2; otherwise they take _label1 to _label6, the same
        // texts as the inputs. Keys 6 and 7 always use _label7 and _label8. A new list is assigned
        // each time, so the child sees a new reference on the next render.
        _systemLabelsGuide =
        [
            new(0, b ? list[4] : _label1),
            new(1, b ? list[3] : _label2),
            new(2, b ? list[5] : _label3),
            new(3, b ? list[0] : _label4),
            new(4, b ? list[1] : _label5),
            new(5, b ? list[2] : _label6),
            new(6, _label7),
            new(7, _label8)
        ];
    }

    /// <summary>
    /// Valid submit of the measures form: refreshes the slots, reprices, then switches to the
    /// disaggregated view. _showMeasures is cleared after Calculate, so the switch happens even
    /// when the whole-line check fails and the price is zeroed.
    /// </summary>
    private async Task ShowDisaggregatedMeasures()
    {
        if (ModelItem is null) return;

        SetSystemLabels();
        await Calculate();

        _showMeasures = false;
    }

    /// <summary>
    /// Rebuilds the eight value slots in the same key order as the inputs and the guide, then asks
    /// DisaggregatedMeasures to recompute. Does nothing without a line; the Disaggregate call is
    /// skipped while the reference is still null before the first render.
    /// </summary>
    private void SetSystemLabels()
    {
        if (ModelItem is null) return;

        _systemLabels =
        [
            new(0, ModelItem.FixedWidth),
            new(1, ModelItem.FixedHeight),
            new(2, ModelItem.DoorWidth),
            new(3, ModelItem.DoorHeight),
            new(4, ModelItem.Width),
            new(5, ModelItem.Height),
            new(6, ModelItem.ExtraWidth),
            new(7, ModelItem.ExtraHeight)
        ];

        _disaggregatedMeasures?.Disaggregate();
    }

    private void OnFrostedGlassTypeChanged(int? value)
    {
        if (ModelItem is null) return;

        // Clearing the type also clears the side, since the side select is offered only with a
        // type; repricing waits for FrostedGlassSave.
        if (value is null)
        {
            ModelItem.FrostedGlassSide = null;
        }

        ModelItem.FrostedGlassType = value;
    }

    /// <summary>
    /// As in the cut-to-size tab: a new glass type clears the thickness and reloads the thicknesses
    /// of that type.
    /// </summary>
    private async Task OnGlassTypeChanged(int? value)
    {
        if (ModelItem is null) return;

        ModelItem.GlassTypeId = value;
        ModelItem.GlassType = ListService.GlassTypes.FirstOrDefault(i => i.Id == value);
        // The thickness is reset before the new list loads, so a thickness of the old type does
        // not stay on the line.
        ModelItem.GlassSpecsId = null;
        ModelItem.GlassSpecs = null;

        await ListService.GetGlassSpecs(onlyActive: true, value);
        _thicknessListLoaded = true;
        await Calculate();
    }

    /// <summary>
    /// Content of the frosted glass form: the type, then its side once a type is chosen.
    /// </summary>
    private void BuildFrostedGlassForm(RenderTreeBuilder builder)
    {
        // The validator is passed in explicitly with assembly scanning off, so only
        // _validatorFrostedGlass checks this form; these sequence numbers fill the gap left for
        // this body in BuildRenderTree's modal range.
        builder.OpenComponent<FluentValidationValidator>(349);
        builder.AddAttribute(350, "Validator", _validatorFrostedGlass);
        builder.AddAttribute(351, "DisableAssemblyScanning", true);
        builder.CloseComponent();
        builder.OpenComponent<HxSelect<int?, FrostedGlass>>(352);
        builder.AddAttribute(353, "Label", (string)Loc.Form["Label_FrostedGlassType"]);
        builder.AddAttribute(354, "Data", ListService.FrostedGlasses);
        builder.AddAttribute(355, "ValueSelector", (Func<FrostedGlass, int?>)(i => i.Id));
        builder.AddAttribute(356, "TextSelector", (Func<FrostedGlass, string>)(i => i.Name));
        builder.AddAttribute(357, "Nullable", (bool?)true);
        builder.AddAttribute(358, "NullText", (string)Loc.Form["Select_NullItem"]);
        builder.AddAttribute(359, "Value", ModelItem.FrostedGlassType);
        builder.AddAttribute(360, "ValueChanged", EventCallback.Factory.Create<int?>(this, OnFrostedGlassTypeChanged));
        builder.AddAttribute(361, "ValueExpression", (Expression<Func<int?>>)(() => ModelItem.FrostedGlassType));
        builder.CloseComponent();

        // The side select appears only after a type is chosen; OnFrostedGlassTypeChanged clears
        // the side when the type goes back to null.
        if (ModelItem.FrostedGlassType is null) return;

        builder.OpenComponent<HxSelect<int?, KeyValuePair<int, string>>>(362);
        builder.AddAttribute(363, "CssClass", "mt-3");
        builder.AddAttribute(364, "Label", (string)Loc.Form["Label_FrostedGlassSide"]);
        builder.AddAttribute(365, "Data", Loc.ToCollection<FrostedGlassSide>());
        builder.AddAttribute(366, "ValueSelector", (Func<KeyValuePair<int, string>, int?>)(i => i.Key));
        builder.AddAttribute(367, "TextSelector", (Func<KeyValuePair<int, string>, string>)(i => i.Value));
        builder.AddAttribute(368, "Nullable", (bool?)true);
        builder.AddAttribute(369, "NullText", (string)Loc.Form["Select_NullItem"]);
        builder.AddAttribute(370, "Value", ModelItem.FrostedGlassSide);
        // The side is written straight to ModelItem without repricing.
        builder.AddAttribute(371, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelItem.FrostedGlassSide = value));
        builder.AddAttribute(372, "ValueExpression", (Expression<Func<int?>>)(() => ModelItem.FrostedGlassSide));
        builder.CloseComponent();
    }

    /// <summary>
    /// Frosted glasses are loaded before the modal shows, so the type select has its data when it
    /// opens.
    /// </summary>
    private async Task OpenFrostedGlassModal()
    {
        if (ModelItem is null) return;

        await ListService.GetFrostedGlasses(true, false);
        await _modalFrostedGlass.ShowAsync();
    }

    /// <summary>
    /// Runs on valid submit of the frosted glass form: refreshes the grid so its row shows the new
    /// text and state, reprices, then closes the modal.
    /// </summary>
    private async Task FrostedGlassSave()
    {
        if (ModelItem is null) return;

        await _grid.RefreshDataAsync();
        await Calculate();

        await _modalFrostedGlass.HideAsync();
    }

    /// <summary>
    /// Clear button of the frosted glass row: empties both fields, refreshes the grid and reprices
    /// without opening the modal.
    /// </summary>
    private async Task FrostedGlassClear()
    {
        if (ModelItem is null) return;

        ModelItem.FrostedGlassType = null;
        ModelItem.FrostedGlassSide = null;

        await _grid.RefreshDataAsync();
        await Calculate();
    }

    private async Task OpenGlassDesignModal()
    {
        if (ModelItem is null) return;

        await _modalGlassDesign.ShowAsync();
    }

    /// <summary>
    /// Same order as FrostedGlassSave: grid refresh, repricing, then closing the modal.
    /// </summary>
    private async Task GlassDesignSave()
    {
        await _grid.RefreshDataAsync();
        await Calculate();

        await _modalGlassDesign.HideAsync();
    }

    private async Task GlassDesignClear()
    {
        if (ModelItem is null) return;

        ModelItem.MeterDesignPrice = null;
        ModelItem.TotalDesignPrice = null;

        await _grid.RefreshDataAsync();
        await Calculate();
    }

    private async Task OpenDrillingModal()
    {
        if (ModelItem is null) return;

        await _modalDrilling.ShowAsync();
    }

    private async Task DrillingSave()
    {
        await _grid.RefreshDataAsync();
        await Calculate();

        await _modalDrilling.HideAsync();
    }

    /// <summary>
    /// The drilling price is set to 0 here, while type and number become null.
    /// </summary>
    private async Task DrillingClear()
    {
        if (ModelItem is null) return;

        ModelItem.DrillingType = null;
        ModelItem.DrillingNumber = null;
        ModelItem.DrillingPrice = 0;

        await _grid.RefreshDataAsync();
        await Calculate();
    }

    private async Task OpenPerforationModal()
    {
        if (ModelItem is null) return;

        await _modalPerforation.ShowAsync();
    }

    private async Task PerforationSave()
    {
        await _grid.RefreshDataAsync();
        await Calculate();

        await _modalPerforation.HideAsync();
    }

    /// <summary>
    /// Empties all three perforation fields, then refreshes the grid and reprices as the other
    /// Clear methods do.
    /// </summary>
    private async Task PerforationClear()
    {
        if (ModelItem is null) return;

        ModelItem.PerforationType = null;
        ModelItem.PerforationNumber = null;
        ModelItem.PerforationPrice = null;

        await _grid.RefreshDataAsync();
        await Calculate();
    }

    /// <summary>
    /// Selection from the glass fittings list: closes the list, loads the full fitting by id and
    /// prepares a new order fitting priced without glass, quantity 1. A fitting that is not found
    /// leaves price and total at 0, GlassFittingId at -1 and GlassFitting null.
    /// </summary>
    private async Task OnGlassFittingChanged(GlassFittingView glassFitting)
    {
        await _modalGlassFittings.HideAsync();

        GlassFitting entity = await DataService.Get<GlassFitting>(glassFitting.Id);

        _orderGlassFitting = new OrderGlassFitting
        {
            Id = 0,
            PriceType = GlassFittingPriceType.PriceWithoutGlass.ToInt(),
            Price = entity?.PriceWithoutGlass ?? 0,
            Quantity = 1,
            Total = entity?.PriceWithoutGlass ?? 0,
            Status = ProcessOrder.NotApplicable.ToInt(),
            GlassFittingId = (entity?.Id ?? -1),
            GlassFitting = entity,
            NoteId = 0,
            ItemStatus = ItemStatus.Added.ToInt(),
            IsActive = true
        };

        // The quick view form binds _orderGlassFitting, so it is set before the modal shows.
        await _modalGlassFittingQuickView.ShowAsync();
    }

    /// <summary>
    /// Does nothing when no fitting was prepared; otherwise it hands the fitting to the parent and
    /// closes the quick view, leaving the fitting in _orderGlassFitting.
    /// </summary>
    private async Task SaveGlassFitting()
    {
        if (_orderGlassFitting is null) return;

        await OrderAdded.InvokeAsync((_orderGlassFitting, null, false));
        await _modalGlassFittingQuickView.HideAsync();
    }

    /// <summary>
    /// Hand-written render tree: a two-column row with the system drawing and the side panel, then
    /// six modals and the base class grid dialog. Sequence numbers are fixed per source position so
    /// the renderer can match elements between renders; a new element needs numbers not used
    /// elsewhere in this tree, and the ranges continue into the helper Build methods.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col-12 col-md-7 mb-3");
        // The drawing renders only once a system is set; its value and guide lists come from
        // SetSystemLabels and LabelsFix.
        if (SystemModel is not null)
        {
            builder.OpenComponent<SystemGenerator>(4);
            builder.AddAttribute(5, "SystemModel", SystemModel);
            builder.AddAttribute(6, "LabelSystemsMeasure", _systemLabels);
            builder.AddAttribute(7, "ShowGuide", _showGuide);
            builder.AddAttribute(8, "StringSystemsMeasure", _systemLabelsGuide);
            builder.AddAttribute(9, "FinishedMeasure", SaleConcept == SaleConcept.FinishedMeasure);
            builder.AddAttribute(10, "SystemModelImage", EventCallback.Factory.Create<byte[]>(this, OnSystemModelImageChanged));
            builder.AddComponentReferenceCapture(11, value => _systemGenerator = (SystemGenerator)value);
            builder.CloseComponent();
        }
        builder.CloseElement();
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "col-12 col-md-5 mb-3");
        builder.OpenComponent<EditForm>(15);
        builder.AddAttribute(16, "Model", ModelItem);
        // The side panel content for this form is built by BuildSidePanel.
        builder.AddAttribute(17, "ChildContent", (RenderFragment<EditContext>)(context => BuildSidePanel));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        // Each modal's body and footer come from a Build method, and its reference capture fills
        // the field that the Open and Save methods call.
        builder.OpenComponent<HxModal>(340);
        builder.AddAttribute(341, "Title", (string)Loc.Modal["FrostedGlass_Title"]);
        builder.AddAttribute(342, "ShowCloseButton", (bool?)false);
        builder.AddAttribute(343, "BodyTemplate", (RenderFragment)BuildFrostedGlassBody);
        builder.AddAttribute(384, "FooterTemplate", (RenderFragment)BuildFrostedGlassFooter);
        builder.AddComponentReferenceCapture(389, value => _modalFrostedGlass = (HxModal)value);
        builder.CloseComponent();

        builder.OpenComponent<HxModal>(391);
        builder.AddAttribute(392, "Title", (string)Loc.Modal["GlassDesign_Title"]);
        builder.AddAttribute(393, "ShowCloseButton", (bool?)false);
        builder.AddAttribute(394, "BodyTemplate", (RenderFragment)BuildGlassDesignBody);
        builder.AddAttribute(423, "FooterTemplate", (RenderFragment)BuildGlassDesignFooter);
        builder.AddComponentReferenceCapture(428, value => _modalGlassDesign = (HxModal)value);
        builder.CloseComponent();

        builder.OpenComponent<HxModal>(430);
        builder.AddAttribute(431, "Title", (string)Loc.Modal["Drilling_Title"]);
        builder.AddAttribute(432, "ShowCloseButton", (bool?)false);
        builder.AddAttribute(433, "BodyTemplate", (RenderFragment)BuildDrillingBody);
        builder.AddAttribute(479, "FooterTemplate", (RenderFragment)BuildDrillingFooter);
        builder.AddComponentReferenceCapture(484, value => _modalDrilling = (HxModal)value);
        builder.CloseComponent();

        builder.OpenComponent<HxModal>(486);
        builder.AddAttribute(487, "Title", (string)Loc.Modal["Perforation_Title"]);
        builder.AddAttribute(488, "ShowCloseButton", (bool?)false);
        builder.AddAttribute(489, "BodyTemplate", (RenderFragment)BuildPerforationBody);
        builder.AddAttribute(525, "FooterTemplate", (RenderFragment)BuildPerforationFooter);
        builder.AddComponentReferenceCapture(530, value => _modalPerforation = (HxModal)value);
        builder.CloseComponent();

        builder.OpenComponent<HxModal>(532);
        builder.AddAttribute(533, "Title", (string)Loc.Modal[ModalComponentType.GlassFittings.GetName(false, false) + "_Title"]);
        builder.AddAttribute(534, "Size", ModalSize.Large);
        builder.AddAttribute(535, "BodyTemplate", (RenderFragment)BuildGlassFittingsBody);
        builder.AddComponentReferenceCapture(539, value => _modalGlassFittings = (HxModal)value);
        builder.CloseComponent();

        builder.OpenComponent<HxModal>(541);
        builder.AddAttribute(542, "Title", (string)Loc.Modal["QuickView_Title", Component.GlassFittings.Singular(Loc, false)]);
        builder.AddAttribute(543, "ShowCloseButton", (bool?)false);
        builder.AddAttribute(544, "BodyTemplate", (RenderFragment)BuildGlassFittingQuickViewBody);
        builder.AddAttribute(594, "FooterTemplate", (RenderFragment)BuildGlassFittingQuickViewFooter);
        builder.AddComponentReferenceCapture(604, value => _modalGlassFittingQuickView = (HxModal)value);
        builder.CloseComponent();

        // GridDialog, GridDialogType and Settings come from the base class; the dialog receives
        // the current line.
        builder.OpenComponent<GridDialog<OrderMeasure>>(606);
        builder.AddAttribute(607, "Item", ModelItem);
        builder.AddAttribute(608, "Type", GridDialogType);
        builder.AddAttribute(609, "Settings", Settings);
        builder.AddComponentReferenceCapture(610, value => GridDialog = (GridDialog<OrderMeasure>)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Side panel, in order: the glass card with type and thickness selects, the measure inputs
    /// when _showMeasures is true, the disaggregated view, the extras card and the price card.
    /// </summary>
    private void BuildSidePanel(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxCard>(18);
        builder.AddAttribute(19, "HeaderTemplate", (RenderFragment)(header =>
        {
            header.OpenComponent<StatusBadge>(20);
            header.AddAttribute(21, "Text", (string)Loc.Form["Header_GlassSpecs"]);
            header.AddAttribute(22, "Tooltip", ((string)Loc.Form["OrderInvalid_Tooltip"], (string)null));
            header.AddAttribute(23, "Icon", ((IconBase)BootstrapIcon.HandThumbsDown, (IconBase)BootstrapIcon.HandThumbsUp));
            header.AddAttribute(24, "IconColor", (ThemeColor.Danger, ThemeColor.Success));
            // The badge state follows ValidSpecs on each render.
            header.AddAttribute(25, "Value", ValidSpecs());
            header.CloseComponent();
        }));
        builder.AddAttribute(26, "BodyTemplate", (RenderFragment)(body =>
        {
            body.OpenElement(27, "div");
            body.AddAttribute(28, "class", "row mb-3");
            body.OpenElement(29, "div");
            body.AddAttribute(30, "class", "col-12 col-sm-6 col-md-6 mb-3");
            body.OpenComponent<HxSelect<int?, GlassType>>(31);
            body.AddAttribute(32, "Label", (string)Loc.Form["Label_GlassType"]);
            body.AddAttribute(33, "Data", ListService.GlassTypes);
            body.AddAttribute(34, "Value", ModelItem.GlassTypeId);
            body.AddAttribute(35, "ValueExpression", (Expression<Func<int?>>)(() => ModelItem.GlassTypeId));
            body.AddAttribute(36, "ValueChanged", EventCallback.Factory.Create<int?>(this, OnGlassTypeChanged));
            body.AddAttribute(37, "ValueSelector", (Func<GlassType, int?>)(i => i.Id));
            body.AddAttribute(38, "TextSelector", (Func<GlassType, string>)(i => i.Name));
            body.AddAttribute(39, "Nullable", (bool?)true);
            body.AddAttribute(40, "NullText", (string)Loc.Form["Select_NullItem"]);
            body.AddAttribute(41, "NullDataText", (string)Loc.Form["Select_NullData"]);
            body.CloseComponent();
            body.CloseElement();
            body.OpenElement(43, "div");
            body.AddAttribute(44, "class", "col-12 col-sm-6 col-md-6 mb-3");
            body.OpenComponent<HxSelect<int?, GlassSpecs>>(45);
            body.AddAttribute(46, "Label", (string)Loc.Form["Label_Thickness"]);
            body.AddAttribute(47, "Data", ListService.GlassSpecs);
            body.AddAttribute(48, "Value", ModelItem.GlassSpecsId);
            body.AddAttribute(49, "ValueExpression", (Expression<Func<int?>>)(() => ModelItem.GlassSpecsId));
            body.AddAttribute(50, "ValueChanged", EventCallback.Factory.Create<int?>(this, OnThicknessChanged));
            body.AddAttribute(51, "ValueSelector", (Func<GlassSpecs, int?>)(i => i.Id));
            // AutoSort is off to keep the order of ListService.GlassSpecs, and each thickness is
            // shown through LinearMeasure.MM.FromValue.
            body.AddAttribute(52, "AutoSort", false);
            body.AddAttribute(53, "TextSelector", (Func<GlassSpecs, string>)(i => LinearMeasure.MM.FromValue(Loc, i.Thickness?.Value)));
            body.AddAttribute(54, "Nullable", (bool?)true);
            body.AddAttribute(55, "NullText", (string)Loc.Form["Select_NullItem"]);
            body.AddAttribute(56, "NullDataText", (string)Loc.Form["Select_NullData"]);
            // Disabled until a glass type has loaded its thicknesses.
            body.AddAttribute(57, "Enabled", (bool?)_thicknessListLoaded);
            body.CloseComponent();
            body.CloseElement();
            body.CloseElement();
        }));
        builder.CloseComponent();

        if (_showMeasures)
        {
            BuildMeasuresCard(builder);
        }

        // DisaggregatedMeasures stays in the tree and is only hidden by CSS while the inputs show,
        // so its reference stays available to SetSystemLabels; its changes reprice through
        // Calculate and its edit button brings the inputs back.
        builder.OpenElement(178, "div");
        builder.AddAttribute(179, "class", _showMeasures ? "visually-hidden" : string.Empty);
        builder.OpenComponent<DisaggregatedMeasures>(180);
        builder.AddAttribute(181, "MeasureModel", ModelItem);
        builder.AddAttribute(182, "MeasureModelChanged", EventCallback.Factory.Create<OrderMeasure>(this, Calculate));
        builder.AddAttribute(183, "SaleConcept", SaleConcept);
        builder.AddAttribute(184, "SystemModel", SystemModel);
        builder.AddAttribute(185, "EditClicked", EventCallback.Factory.Create(this, () => { _showMeasures = true; }));
        builder.AddAttribute(186, "IsSalesControl", true);
        builder.AddAttribute(187, "IsChecked", _isChecked);
        builder.AddComponentReferenceCapture(188, value => _disaggregatedMeasures = (DisaggregatedMeasures)value);
        builder.CloseComponent();
        builder.CloseElement();

        BuildExtraSpecs(builder);
        BuildPriceCard(builder);
    }

    /// <summary>
    /// Measures card: badge from ValidMeasures, an optional measure type select in the header, a
    /// tape side switch for Uid 20, the input form, and a footer with the guide toggle and the
    /// submit that opens the disaggregated view.
    /// </summary>
    private void BuildMeasuresCard(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxCard>(58);
        builder.AddAttribute(59, "HeaderCssClass", "d-flex justify-content-between");
        builder.AddAttribute(60, "FooterCssClass", "d-flex justify-content-between");
        builder.AddAttribute(61, "HeaderTemplate", (RenderFragment)(header =>
        {
            header.OpenComponent<StatusBadge>(62);
            header.AddAttribute(63, "Text", (string)Loc.Form["Header_Measures"]);
            header.AddAttribute(64, "Tooltip", ((string)Loc.Form["OrderInvalid_Tooltip"], (string)null));
            header.AddAttribute(65, "Icon", ((IconBase)BootstrapIcon.HandThumbsDown, (IconBase)BootstrapIcon.HandThumbsUp));
            header.AddAttribute(66, "IconColor", (ThemeColor.Danger, ThemeColor.Success));
            header.AddAttribute(67, "Value", ValidMeasures());
            header.CloseComponent();

            // The measure type select shows only when the line sets MeasureTypeNeeded and the
            // system Uid is neither 65 nor 67; a null ModelItem counts as not needed, while a null
            // SystemModel passes the Uid test.
            if ((ModelItem?.MeasureTypeNeeded ?? false) && SystemModel?.Uid is not (65 or 67))
            {
                header.OpenElement(68, "div");
                header.AddAttribute(69, "class", "d-flex gap-2");
                header.OpenElement(70, "h6");
                header.AddAttribute(71, "class", "col-form-label");
                header.AddContent(72, (string)Loc.Form["Label_MeasureType"]);
                header.CloseElement();
                header.OpenComponent<HxSelect<int?, KeyValuePair<int, string>>>(74);
                header.AddAttribute(75, "AutoSort", false);
                header.AddAttribute(76, "Nullable", (bool?)false);
                header.AddAttribute(77, "Data", Loc.ToCollection<MeasureType>());
                header.AddAttribute(78, "Value", ModelItem.MeasureType);
                header.AddAttribute(79, "ValueExpression", (Expression<Func<int?>>)(() => ModelItem.MeasureType));
                header.AddAttribute(80, "ValueChanged", EventCallback.Factory.Create<int?>(this, OnMeasureTypeChanged));
                header.AddAttribute(81, "ValueSelector", (Func<KeyValuePair<int, string>, int?>)(i => i.Key));
                header.AddAttribute(82, "TextSelector", (Func<KeyValuePair<int, string>, string>)(i => i.Value));
                header.CloseComponent();
                header.CloseElement();
            }
        }));
        builder.AddAttribute(83, "BodyTemplate", (RenderFragment)(body =>
        {
            if (SystemModel.Uid == 20)
            {
                body.OpenComponent<HxSwitch>(84);
                // The switch label names the current tape side, right when checked and left
                // otherwise.
                body.AddAttribute(85, "Text", _isChecked ? (string)Loc.Form["Tape_right"] : (string)Loc.Form["Tape_left"]);
                body.AddAttribute(86, "Reverse", true);
                body.AddAttribute(87, "Value", _isChecked);
                body.AddAttribute(88, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => _isChecked = value));
                body.AddAttribute(89, "ValueExpression", (Expression<Func<bool>>)(() => _isChecked));
                body.CloseComponent();
            }

            body.OpenComponent<EditForm>(90);
            body.AddAttribute(91, "Model", ModelItem);
            // Valid submit, checked by _validatorMeasures, leads to ShowDisaggregatedMeasures.
            body.AddAttribute(92, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, ShowDisaggregatedMeasures));
            body.AddAttribute(93, "AdditionalAttributes", EditFormAttributes6);
            body.AddAttribute(94, "ChildContent", (RenderFragment<EditContext>)(context => BuildMeasureInputs));
            body.CloseComponent();
        }));
        builder.AddAttribute(167, "FooterTemplate", (RenderFragment)(footer =>
        {
            footer.OpenComponent<HxButton>(168);
            footer.AddAttribute(169, "Tooltip", (string)Loc.Form["ButtonGuide_Text"]);
            footer.AddAttribute(170, "Color", ThemeColor.Secondary);
            footer.AddAttribute(171, "Icon", (IconBase)(_showGuide ? BootstrapIcon.EyeFill : BootstrapIcon.EyeSlashFill));
            // Toggling the guide rebuilds the guide texts at once, since LabelsFix reads
            // _showGuide.
            footer.AddAttribute(172, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                _showGuide = !_showGuide;
                LabelsFix();
            }));
            footer.CloseComponent();
            // This submit button sits in the footer, outside the form, and reaches it through
            // FormId.
            footer.OpenComponent<HxSubmit>(174);
            footer.AddAttribute(175, "Text", (string)Loc.Shared["ButtonDisaggregatedMeasures_Text"]);
            footer.AddAttribute(176, "Color", ThemeColor.Secondary);
            footer.AddAttribute(177, "FormId", "QfzjmWiUYswxnKZnJrrr");
            footer.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Measure inputs in up to four rows, each field bound to one ModelItem measure with its own
    /// Changed handler; the first row always shows and the rest follow _secondRow,
    /// _secondRowDoorHeight, _thirdRow and _fourthRow.
    /// </summary>
    private void BuildMeasureInputs(RenderTreeBuilder builder)
    {
        builder.OpenComponent<FluentValidationValidator>(95);
        // This form validates only with the measures validator, not the whole-line one.
        builder.AddAttribute(96, "Validator", (IValidator)_validatorMeasures);
        builder.AddAttribute(97, "DisableAssemblyScanning", true);
        builder.CloseComponent();

        builder.OpenElement(99, "div");
        builder.AddAttribute(100, "class", "row");
        builder.OpenElement(101, "div");
        builder.AddAttribute(102, "class", "col-12 col-sm-6 col-md-6 mb-3");
        builder.OpenComponent<HxInputNumber<float?>>(103);
        builder.AddAttribute(104, "Label", _label1);
        builder.AddAttribute(105, "Value", ModelItem.FixedWidth);
        builder.AddAttribute(106, "ValueExpression", (Expression<Func<float?>>)(() => ModelItem.FixedWidth));
        builder.AddAttribute(107, "ValueChanged", EventCallback.Factory.Create<float?>(this, OnFixedWidthChanged));
        // The first input also carries the HTML id fixedWidth.
        builder.AddAttribute(108, "AdditionalAttributes", new Dictionary<string, object> { { "id", "fixedWidth" } });
        builder.CloseComponent();
        builder.CloseElement();
        builder.OpenElement(110, "div");
        builder.AddAttribute(111, "class", "col-12 col-sm-6 col-md-6 mb-3");
        builder.OpenComponent<HxInputNumber<float?>>(112);
        builder.AddAttribute(113, "Label", _label2);
        builder.AddAttribute(114, "Value", ModelItem.FixedHeight);
        builder.AddAttribute(115, "ValueExpression", (Expression<Func<float?>>)(() => ModelItem.FixedHeight));
        builder.AddAttribute(116, "ValueChanged", EventCallback.Factory.Create<float?>(this, OnFixedHeightChanged));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        if (_secondRow)
        {
            builder.OpenElement(117, "div");
            builder.AddAttribute(118, "class", "row");
            builder.OpenElement(119, "div");
            builder.AddAttribute(120, "class", "col-12 col-sm-6 col-md-6 mb-3");
            builder.OpenComponent<HxInputNumber<float?>>(121);
            builder.AddAttribute(122, "Label", _label3);
            builder.AddAttribute(123, "Value", ModelItem.DoorWidth);
            builder.AddAttribute(124, "ValueExpression", (Expression<Func<float?>>)(() => ModelItem.DoorWidth));
            builder.AddAttribute(125, "ValueChanged", EventCallback.Factory.Create<float?>(this, OnDoorWidthChanged));
            builder.CloseComponent();
            builder.CloseElement();

            if (_secondRowDoorHeight)
            {
                builder.OpenElement(126, "div");
                builder.AddAttribute(127, "class", "col-12 col-sm-6 col-md-6 mb-3");
                builder.OpenComponent<HxInputNumber<float?>>(128);
                builder.AddAttribute(129, "Label", _label4);
                builder.AddAttribute(130, "Value", ModelItem.DoorHeight);
                builder.AddAttribute(131, "ValueExpression", (Expression<Func<float?>>)(() => ModelItem.DoorHeight));
                builder.AddAttribute(132, "ValueChanged", EventCallback.Factory.Create<float?>(this, OnDoorHeightChanged));
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        if (_thirdRow)
        {
            builder.OpenElement(133, "div");
            builder.AddAttribute(134, "class", "row");
            builder.OpenElement(135, "div");
            builder.AddAttribute(136, "class", "col-12 col-sm-12 col-md-6 mb-3");
            builder.OpenComponent<HxInputNumber<float?>>(137);
            builder.AddAttribute(138, "Label", _label5);
            builder.AddAttribute(139, "Value", ModelItem.Width);
            builder.AddAttribute(140, "ValueExpression", (Expression<Func<float?>>)(() => ModelItem.Width));
            builder.AddAttribute(141, "ValueChanged", EventCallback.Factory.Create<float?>(this, OnWidthChanged));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(143, "div");
            builder.AddAttribute(144, "class", "col-12 col-sm-12 col-md-6 mb-3");
            builder.OpenComponent<HxInputNumber<float?>>(145);
            builder.AddAttribute(146, "Label", _label6);
            builder.AddAttribute(147, "Value", ModelItem.Height);
            builder.AddAttribute(148, "ValueExpression", (Expression<Func<float?>>)(() => ModelItem.Height));
            builder.AddAttribute(149, "ValueChanged", EventCallback.Factory.Create<float?>(this, OnHeightChanged));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        if (_fourthRow)
        {
            builder.OpenElement(150, "div");
            builder.AddAttribute(151, "class", "row");
            builder.OpenElement(152, "div");
            builder.AddAttribute(153, "class", "col-12 col-sm-12 col-md-6 mb-3");
            builder.OpenComponent<HxInputNumber<float?>>(154);
            builder.AddAttribute(155, "Label", _label7);
            builder.AddAttribute(156, "Value", ModelItem.ExtraWidth);
            builder.AddAttribute(157, "ValueExpression", (Expression<Func<float?>>)(() => ModelItem.ExtraWidth));
            builder.AddAttribute(158, "ValueChanged", EventCallback.Factory.Create<float?>(this, OnExtraWidthChanged));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(160, "div");
            builder.AddAttribute(161, "class", "col-12 col-sm-12 col-md-6 mb-3");
            builder.OpenComponent<HxInputNumber<float?>>(162);
            builder.AddAttribute(163, "Label", _label8);
            builder.AddAttribute(164, "Value", ModelItem.ExtraHeight);
            builder.AddAttribute(165, "ValueExpression", (Expression<Func<float?>>)(() => ModelItem.ExtraHeight));
            builder.AddAttribute(166, "ValueChanged", EventCallback.Factory.Create<float?>(this, OnExtraHeightChanged));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Collapsed, the extras section is just a card header with a button that expands it; expanded,
    /// it is a card with the extras grid and a button to add a glass fitting. The grid, and so
    /// _grid, exists only while expanded.
    /// </summary>
    private void BuildExtraSpecs(RenderTreeBuilder builder)
    {
        if (!_showExtraSpecs)
        {
            builder.OpenElement(189, "div");
            builder.AddAttribute(190, "class", "card");
            builder.OpenElement(191, "div");
            builder.AddAttribute(192, "class", "card-header d-flex justify-content-between");
            builder.OpenElement(193, "div");
            builder.AddAttribute(194, "class", "my-auto");
            builder.AddContent(195, (string)Loc.Form["Header_ExtraSpecs"]);
            builder.CloseElement();
            builder.OpenComponent<HxButton>(197);
            builder.AddAttribute(198, "Settings", WebApp.Support.Constants.ButtonSettingsMap[ButtonType.Extras]);
            builder.AddAttribute(199, "Tooltip", (string)Loc.Shared["ButtonExtras_Tooltip"]);
            builder.AddAttribute(200, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { _showExtraSpecs = true; }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            return;
        }

        builder.OpenComponent<HxCard>(201);
        builder.AddAttribute(202, "HeaderCssClass", "d-flex justify-content-between");
        builder.AddAttribute(203, "FooterCssClass", "d-flex justify-content-end");
        builder.AddAttribute(204, "HeaderTemplate", (RenderFragment)(header =>
        {
            header.OpenElement(205, "div");
            header.AddAttribute(206, "class", "my-auto");
            header.AddContent(207, (string)Loc.Form["Header_ExtraSpecs"]);
            header.CloseElement();
            header.OpenComponent<HxButton>(209);
            header.AddAttribute(210, "Settings", WebApp.Support.Constants.ButtonSettingsMap[ButtonType.Extras]);
            header.AddAttribute(211, "Tooltip", (string)Loc.Shared["ButtonExtrasHide_Tooltip"]);
            header.AddAttribute(212, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { _showExtraSpecs = false; }));
            header.CloseComponent();
        }));
        builder.AddAttribute(213, "BodyTemplate", (RenderFragment)(body =>
        {
            // The grid takes its rows from SpecsProvider; its header row is hidden and selection
            // is off.
            body.OpenComponent<HxGrid<Model>>(214);
            body.AddAttribute(215, "DataProvider", (GridDataProviderDelegate<Model>)SpecsProvider);
            body.AddAttribute(216, "HeaderRowCssClass", "visually-hidden");
            body.AddAttribute(217, "ItemRowCssClass", "h-100");
            body.AddAttribute(218, "SelectionEnabled", false);
            body.AddAttribute(219, "Columns", (RenderFragment)(columns =>
            {
                columns.OpenComponent<HxGridColumn<Model>>(220);
                columns.AddAttribute(221, "HeaderText", "Specs");
                columns.AddAttribute(222, "ItemTemplate", (RenderFragment<Model>)(item => cell =>
                {
                    cell.OpenComponent<HxButtonGroup>(223);
                    cell.AddAttribute(224, "CssClass", "w-100");
                    cell.AddAttribute(225, "ChildContent", (RenderFragment)(group =>
                    {
                        group.OpenComponent<HxButton>(226);
                        group.AddAttribute(227, "Icon", (IconBase)BootstrapIcon.X);
                        // The clear button is enabled only when the extra is set and valid, and
                        // both buttons turn primary in that case.
                        group.AddAttribute(228, "Enabled", (bool?)item.Value);
                        group.AddAttribute(229, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, item.OnClearClick));
                        group.AddAttribute(230, "Color", item.Value ? ThemeColor.Primary : ThemeColor.Secondary);
                        group.CloseComponent();
                        group.OpenComponent<HxButton>(232);
                        group.AddAttribute(233, "Text", item.ButtonText);
                        group.AddAttribute(234, "CssClass", "w-100");
                        group.AddAttribute(235, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, item.OnClick));
                        group.AddAttribute(236, "Color", item.Value ? ThemeColor.Primary : ThemeColor.Secondary);
                        group.CloseComponent();
                    }));
                    cell.CloseComponent();
                }));
                columns.CloseComponent();
                columns.OpenComponent<HxGridColumn<Model>>(238);
                columns.AddAttribute(239, "HeaderText", "Description");
                columns.AddAttribute(240, "ItemCssClass", "h-100");
                columns.AddAttribute(241, "ItemTemplate", (RenderFragment<Model>)(item => cell =>
                {
                    // The description badge shows the row Text, colored by the same Value.
                    cell.OpenComponent<StatusBadge>(242);
                    cell.AddAttribute(243, "Icon", ((IconBase)BootstrapIcon.CircleFill, (IconBase)BootstrapIcon.CircleFill));
                    cell.AddAttribute(244, "ShowingInGrid", true);
                    cell.AddAttribute(245, "IconColor", (ThemeColor.Secondary, ThemeColor.Primary));
                    cell.AddAttribute(246, "Text", item.Text);
                    cell.AddAttribute(247, "TextColor", (ThemeColor.Secondary, ThemeColor.Primary));
                    cell.AddAttribute(248, "Value", item.Value);
                    cell.CloseComponent();
                }));
                columns.CloseComponent();
            }));
            body.AddComponentReferenceCapture(249, value => _grid = (HxGrid<Model>)value);
            body.CloseComponent();
        }));
        builder.AddAttribute(250, "FooterTemplate", (RenderFragment)(footer =>
        {
            footer.OpenComponent<HxButton>(251);
            footer.AddAttribute(252, "Text", (string)Loc.Shared["ButtonAdd_Text", Loc.Component["GlassFittings_Singular"].Value.ToLower()]);
            footer.AddAttribute(253, "Color", ThemeColor.Secondary);
            // Opens the fitting list; a pick goes through OnGlassFittingChanged to the quick view.
            footer.AddAttribute(254, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await _modalGlassFittings.ShowAsync()));
            footer.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Price card: quantity and price type reprice on change, adjustments are limited by
    /// OnAdjustmentsChanged, and subtotal and total are read-only.
    /// </summary>
    private void BuildPriceCard(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxCard>(255);
        builder.AddAttribute(256, "HeaderTemplate", (RenderFragment)(header =>
        {
            header.OpenComponent<StatusBadge>(257);
            header.AddAttribute(258, "Text", (string)Loc.Form["Header_Price"]);
            header.AddAttribute(259, "Tooltip", ((string)Loc.Form["OrderInvalid_Tooltip"], (string)null));
            header.AddAttribute(260, "Icon", ((IconBase)BootstrapIcon.HandThumbsDown, (IconBase)BootstrapIcon.HandThumbsUp));
            header.AddAttribute(261, "IconColor", (ThemeColor.Danger, ThemeColor.Success));
            header.AddAttribute(262, "Value", ValidPrice());
            header.CloseComponent();
        }));
        builder.AddAttribute(263, "BodyTemplate", (RenderFragment)(body =>
        {
            body.OpenElement(264, "div");
            body.AddAttribute(265, "class", "row d-flex");
            body.OpenElement(266, "div");
            body.AddAttribute(267, "class", "col-4 col-md-3 mb-3");
            body.OpenComponent<HxInputNumber<int?>>(268);
            body.AddAttribute(269, "Label", (string)Loc.Form["Label_Quantity"]);
            body.AddAttribute(270, "Value", ModelItem.Quantity);
            body.AddAttribute(271, "ValueChanged", EventCallback.Factory.Create<int?>(this, OnQuantityChanged));
            body.AddAttribute(272, "ValueExpression", (Expression<Func<int?>>)(() => ModelItem.Quantity));
            body.CloseComponent();
            body.CloseElement();
            body.OpenElement(274, "div");
            body.AddAttribute(275, "class", "col-8 col-md-3 mb-3");
            body.OpenComponent<HxSelect<int?, KeyValuePair<int, string>>>(276);
            body.AddAttribute(277, "Data", Loc.ToCollection<PriceTypeNoProcess>());
            body.AddAttribute(278, "Label", (string)Loc.Form["Label_PriceType"]);
            body.AddAttribute(279, "Value", ModelItem.PriceType);
            body.AddAttribute(280, "ValueExpression", (Expression<Func<int?>>)(() => ModelItem.PriceType));
            body.AddAttribute(281, "ValueChanged", EventCallback.Factory.Create<int?>(this, OnPriceTypeChanged));
            body.AddAttribute(282, "ValueSelector", (Func<KeyValuePair<int, string>, int?>)(i => i.Key));
            body.AddAttribute(283, "TextSelector", (Func<KeyValuePair<int, string>, string>)(i => i.Value));
            body.AddAttribute(284, "Nullable", (bool?)false);
            body.AddAttribute(285, "AutoSort", false);
            body.CloseComponent();
            body.CloseElement();
            body.CloseElement();

            body.OpenElement(287, "div");
            body.AddAttribute(288, "class", "row d-flex mt-3");
            body.OpenElement(289, "div");
            body.AddAttribute(290, "class", "col-4 col-md-4 mb-3");
            body.OpenElement(291, "div");
            body.AddAttribute(292, "class", "position-relative w-100 h-100");
            // The number box keeps the label and bound value but has white, transparent input
            // styling; the disabled text box placed over it at the bottom shows SubtotalText
            // instead.
            body.OpenComponent<HxInputNumber<float?>>(293);
            body.AddAttribute(294, "Label", (string)Loc.Form["Label_Subtotal"]);
            body.AddAttribute(295, "Value", ModelItem.Subtotal);
            body.AddAttribute(296, "ValueExpression", (Expression<Func<float?>>)(() => ModelItem.Subtotal));
            body.AddAttribute(297, "InputCssClass", "text-white bg-transparent");
            body.AddAttribute(298, "CssClass", "position-absolute bottom-0 start-0 w-100");
            body.AddAttribute(299, "Enabled", (bool?)false);
            body.CloseComponent();
            body.OpenComponent<HxInputText>(301);
            body.AddAttribute(302, "Enabled", (bool?)false);
            body.AddAttribute(303, "CssClass", "position-absolute bottom-0 start-0 w-100");
            body.AddAttribute(304, "InputCssClass", "border-0");
            body.AddAttribute(305, "style", "margin: 1px; width: calc(100% - 2px);");
            body.AddAttribute(306, "Value", ModelItem.SubtotalText);
            body.AddAttribute(307, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelItem.SubtotalText = value));
            body.AddAttribute(308, "ValueExpression", (Expression<Func<string>>)(() => ModelItem.SubtotalText));
            body.CloseComponent();
            body.CloseElement();
            body.CloseElement();
            body.OpenElement(310, "div");
            body.AddAttribute(311, "class", "col-4 col-md-4 mb-3");
            body.OpenComponent<HxInputNumber<float?>>(312);
            body.AddAttribute(313, "Label", (string)Loc.Form["Label_Adjustments"]);
            body.AddAttribute(314, "Value", ModelItem.Adjustments);
            body.AddAttribute(315, "ValueChanged", EventCallback.Factory.Create<float?>(this, OnAdjustmentsChanged));
            body.AddAttribute(316, "ValueExpression", (Expression<Func<float?>>)(() => ModelItem.Adjustments));
            body.AddAttribute(317, "InputGroupStartText", "$");
            body.CloseComponent();
            body.CloseElement();
            body.OpenElement(319, "div");
            body.AddAttribute(320, "class", "col-4 col-md-4 mb-3");
            body.OpenElement(321, "div");
            body.AddAttribute(322, "class", "position-relative w-100 h-100");
            // Total is a non-nullable float, unlike Subtotal, and uses the same overlay with
            // TotalText.
            body.OpenComponent<HxInputNumber<float>>(323);
            body.AddAttribute(324, "Label", (string)Loc.Form["Label_Total"]);
            body.AddAttribute(325, "Value", ModelItem.Total);
            body.AddAttribute(326, "ValueExpression", (Expression<Func<float>>)(() => ModelItem.Total));
            body.AddAttribute(327, "InputCssClass", "text-white bg-transparent");
            body.AddAttribute(328, "CssClass", "position-absolute bottom-0 start-0 w-100");
            body.AddAttribute(329, "Enabled", (bool?)false);
            body.CloseComponent();
            body.OpenComponent<HxInputText>(331);
            body.AddAttribute(332, "Enabled", (bool?)false);
            body.AddAttribute(333, "CssClass", "position-absolute bottom-0 start-0 w-100");
            body.AddAttribute(334, "InputCssClass", "border-0");
            body.AddAttribute(335, "style", "margin: 1px; width: calc(100% - 2px);");
            body.AddAttribute(336, "Value", ModelItem.TotalText);
            body.AddAttribute(337, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelItem.TotalText = value));
            body.AddAttribute(338, "ValueExpression", (Expression<Func<string>>)(() => ModelItem.TotalText));
            body.CloseComponent();
            body.CloseElement();
            body.CloseElement();
            body.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Frosted glass modal body: an EditForm on ModelItem whose valid submit runs FrostedGlassSave.
    /// </summary>
    private void BuildFrostedGlassBody(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(344);
        builder.AddAttribute(345, "Model", ModelItem);
        builder.AddAttribute(346, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, FrostedGlassSave));
        builder.AddAttribute(347, "AdditionalAttributes", EditFormAttributes);
        builder.AddAttribute(348, "ChildContent", (RenderFragment<EditContext>)(context => BuildFrostedGlassForm));
        builder.CloseComponent();
    }

    /// <summary>
    /// The footer submit sits outside the body form and names it through FormId.
    /// </summary>
    private void BuildFrostedGlassFooter(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxSubmit>(385);
        builder.AddAttribute(386, "Color", ThemeColor.Primary);
        builder.AddAttribute(387, "Text", (string)Loc.Shared["ButtonAccept_Text"]);
        builder.AddAttribute(388, "FormId", "EnTEtermiKAdINdWInCE");
        builder.CloseComponent();
    }

    /// <summary>
    /// Design modal body: meter price and total price are written straight to ModelItem, and
    /// repricing waits for GlassDesignSave.
    /// </summary>
    private void BuildGlassDesignBody(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(395);
        builder.AddAttribute(396, "Model", ModelItem);
        builder.AddAttribute(397, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, GlassDesignSave));
        builder.AddAttribute(398, "AdditionalAttributes", EditFormAttributes2);
        builder.AddAttribute(399, "ChildContent", (RenderFragment<EditContext>)(context => form =>
        {
            form.OpenComponent<FluentValidationValidator>(400);
            form.AddAttribute(401, "Validator", (IValidator)_validatorGlassDesign);
            form.AddAttribute(402, "DisableAssemblyScanning", true);
            form.CloseComponent();
            form.OpenElement(404, "div");
            form.AddAttribute(405, "class", "row");
            form.OpenElement(406, "div");
            form.AddAttribute(407, "class", "col-12 col-md-6 mb-3");
            form.OpenComponent<HxInputNumber<float?>>(408);
            form.AddAttribute(409, "Label", (string)Loc.Form["Label_MeterPrice"]);
            form.AddAttribute(410, "InputGroupStartText", "$");
            form.AddAttribute(411, "Value", ModelItem.MeterDesignPrice);
            form.AddAttribute(412, "ValueChanged", EventCallback.Factory.Create<float?>(this, value => ModelItem.MeterDesignPrice = value));
            form.AddAttribute(413, "ValueExpression", (Expression<Func<float?>>)(() => ModelItem.MeterDesignPrice));
            form.CloseComponent();
            form.CloseElement();
            form.OpenElement(415, "div");
            form.AddAttribute(416, "class", "col-12 col-md-6 mb-3");
            form.OpenComponent<HxInputNumber<float?>>(417);
            form.AddAttribute(418, "Label", (string)Loc.Form["Label_TotalDesignPrice"]);
            form.AddAttribute(419, "InputGroupStartText", "$");
            form.AddAttribute(420, "Value", ModelItem.TotalDesignPrice);
            form.AddAttribute(421, "ValueChanged", EventCallback.Factory.Create<float?>(this, value => ModelItem.TotalDesignPrice = value));
            form.AddAttribute(422, "ValueExpression", (Expression<Func<float?>>)(() => ModelItem.TotalDesignPrice));
            form.CloseComponent();
            form.CloseElement();
            form.CloseElement();
        }));
        builder.CloseComponent();
    }

    private void BuildGlassDesignFooter(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxSubmit>(424);
        builder.AddAttribute(425, "Text", (string)Loc.Shared["ButtonAccept_Text"]);
        builder.AddAttribute(426, "Color", ThemeColor.Primary);
        builder.AddAttribute(427, "FormId", "YadykUHBvQiKZVxlEEVd");
        builder.CloseComponent();
    }

    /// <summary>
    /// Drilling modal: type and number reprice as they change, through their own handlers.
    /// </summary>
    private void BuildDrillingBody(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(434);
        builder.AddAttribute(435, "Model", ModelItem);
        builder.AddAttribute(436, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, DrillingSave));
        builder.AddAttribute(437, "AdditionalAttributes", EditFormAttributes3);
        builder.AddAttribute(438, "ChildContent", (RenderFragment<EditContext>)(context => form =>
        {
            form.OpenComponent<FluentValidationValidator>(439);
            form.AddAttribute(440, "Validator", (IValidator)_validatorDrilling);
            form.AddAttribute(441, "DisableAssemblyScanning", true);
            form.CloseComponent();
            form.OpenElement(443, "div");
            form.AddAttribute(444, "class", "row");
            form.OpenElement(445, "div");
            form.AddAttribute(446, "class", "col-12 col-md-6 mb-3");
            form.OpenComponent<HxSelect<int?, KeyValuePair<int, string>>>(447);
            form.AddAttribute(448, "AutoSort", false);
            form.AddAttribute(449, "Data", Loc.ToCollection<DrillingType>());
            form.AddAttribute(450, "Label", (string)Loc.Form["Label_DrillingType"]);
            form.AddAttribute(451, "Value", ModelItem.DrillingType);
            form.AddAttribute(452, "ValueExpression", (Expression<Func<int?>>)(() => ModelItem.DrillingType));
            form.AddAttribute(453, "ValueChanged", EventCallback.Factory.Create<int?>(this, OnDrillingTypeChanged));
            form.AddAttribute(454, "ValueSelector", (Func<KeyValuePair<int, string>, int?>)(i => i.Key));
            form.AddAttribute(455, "TextSelector", (Func<KeyValuePair<int, string>, string>)(i => i.Value));
            form.AddAttribute(456, "Nullable", (bool?)true);
            form.AddAttribute(457, "NullText", (string)Loc.Form["Select_NullItem"]);
            form.AddAttribute(458, "NullDataText", (string)Loc.Form["Select_NullData"]);
            form.CloseComponent();
            form.CloseElement();
            form.OpenElement(460, "div");
            form.AddAttribute(461, "class", "col-12 col-md-6 mb-3");
            form.OpenComponent<HxInputNumber<int?>>(462);
            form.AddAttribute(463, "Label", (string)Loc.Form["Label_DrillingNumber"]);
            form.AddAttribute(464, "Value", ModelItem.DrillingNumber);
            form.AddAttribute(465, "ValueExpression", (Expression<Func<int?>>)(() => ModelItem.DrillingNumber));
            form.AddAttribute(466, "ValueChanged", EventCallback.Factory.Create<int?>(this, OnDrillingNumberChanged));
            form.CloseComponent();
            form.CloseElement();
            form.CloseElement();
            form.OpenElement(468, "div");
            form.AddAttribute(469, "class", "row");
            form.OpenElement(470, "div");
            form.AddAttribute(471, "class", "col-12 col-md-6 mb-3");
            form.OpenComponent<HxInputNumber<float?>>(472);
            form.AddAttribute(473, "Label", (string)Loc.Form["Label_DrillingPrice"]);
            // The price box is enabled only for drilling type 2; otherwise its value is shown
            // read-only.
            form.AddAttribute(474, "Enabled", (bool?)(ModelItem.DrillingType == 2));
            form.AddAttribute(475, "InputGroupStartText", "$");
            form.AddAttribute(476, "Value", ModelItem.DrillingPrice);
            form.AddAttribute(477, "ValueChanged", EventCallback.Factory.Create<float?>(this, value => ModelItem.DrillingPrice = value));
            form.AddAttribute(478, "ValueExpression", (Expression<Func<float?>>)(() => ModelItem.DrillingPrice));
            form.CloseComponent();
            form.CloseElement();
            form.CloseElement();
        }));
        builder.CloseComponent();
    }

    private void BuildDrillingFooter(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxSubmit>(480);
        builder.AddAttribute(481, "Text", (string)Loc.Shared["ButtonAccept_Text"]);
        builder.AddAttribute(482, "Color", ThemeColor.Primary);
        builder.AddAttribute(483, "FormId", "OHCLSRqQYZWtQUOQTCPP");
        builder.CloseComponent();
    }

    /// <summary>
    /// Perforation modal: count, price and free-text type are written directly, without repricing
    /// until PerforationSave.
    /// </summary>
    private void BuildPerforationBody(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(490);
        builder.AddAttribute(491, "Model", ModelItem);
        builder.AddAttribute(492, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, PerforationSave));
        builder.AddAttribute(493, "AdditionalAttributes", EditFormAttributes4);
        builder.AddAttribute(494, "ChildContent", (RenderFragment<EditContext>)(context => form =>
        {
            form.OpenComponent<FluentValidationValidator>(495);
            form.AddAttribute(496, "Validator", (IValidator)_validatorPerforation);
            form.AddAttribute(497, "DisableAssemblyScanning", true);
            form.CloseComponent();
            form.OpenElement(499, "div");
            form.AddAttribute(500, "class", "row");
            form.OpenElement(501, "div");
            form.AddAttribute(502, "class", "col-12 col-md-6 mb-3");
            form.OpenComponent<HxInputNumber<int?>>(503);
            form.AddAttribute(504, "Label", (string)Loc.Form["Label_PerforationNumber"]);
            form.AddAttribute(505, "Value", ModelItem.PerforationNumber);
            form.AddAttribute(506, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelItem.PerforationNumber = value));
            form.AddAttribute(507, "ValueExpression", (Expression<Func<int?>>)(() => ModelItem.PerforationNumber));
            form.CloseComponent();
            form.CloseElement();
            form.OpenElement(509, "div");
            form.AddAttribute(510, "class", "col-12 col-md-6 mb-3");
            form.OpenComponent<HxInputNumber<float?>>(511);
            form.AddAttribute(512, "Label", (string)Loc.Form["Label_PerforationPrice"]);
            form.AddAttribute(513, "InputGroupStartText", "$");
            form.AddAttribute(514, "Value", ModelItem.PerforationPrice);
            form.AddAttribute(515, "ValueChanged", EventCallback.Factory.Create<float?>(this, value => ModelItem.PerforationPrice = value));
            form.AddAttribute(516, "ValueExpression", (Expression<Func<float?>>)(() => ModelItem.PerforationPrice));
            form.CloseComponent();
            form.CloseElement();
            form.CloseElement();
            form.OpenElement(518, "div");
            form.AddAttribute(519, "class", "row");
            form.OpenComponent<HxInputTextArea>(520);
            form.AddAttribute(521, "Label", (string)Loc.Form["Label_PerforationType"]);
            form.AddAttribute(522, "Value", ModelItem.PerforationType);
            form.AddAttribute(523, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelItem.PerforationType = value));
            form.AddAttribute(524, "ValueExpression", (Expression<Func<string>>)(() => ModelItem.PerforationType));
            form.CloseComponent();
            form.CloseElement();
        }));
        builder.CloseComponent();
    }

    private void BuildPerforationFooter(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxSubmit>(526);
        builder.AddAttribute(527, "Text", (string)Loc.Shared["ButtonAccept_Text"]);
        builder.AddAttribute(528, "Color", ThemeColor.Primary);
        builder.AddAttribute(529, "FormId", "iLTNsbYtqxBGPduotOfi");
        builder.CloseComponent();
    }

    /// <summary>
    /// Fitting list in minimal mode; picking one calls OnGlassFittingChanged.
    /// </summary>
    private void BuildGlassFittingsBody(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GlassFittings>(536);
        builder.AddAttribute(537, "DisplayMode", ComponentDisplayMode.Minimal);
        builder.AddAttribute(538, "ItemSelected", EventCallback.Factory.Create<GlassFittingView>(this, OnGlassFittingChanged));
        builder.CloseComponent();
    }

    /// <summary>
    /// Quick view of the prepared fitting: key and name read-only, price type and quantity
    /// editable; data annotations validate it, and valid submit runs SaveGlassFitting.
    /// </summary>
    private void BuildGlassFittingQuickViewBody(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(545);
        builder.AddAttribute(546, "Model", _orderGlassFitting);
        builder.AddAttribute(547, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SaveGlassFitting));
        builder.AddAttribute(548, "AdditionalAttributes", EditFormAttributes5);
        builder.AddAttribute(549, "ChildContent", (RenderFragment<EditContext>)(context => form =>
        {
            form.OpenComponent<DataAnnotationsValidator>(550);
            form.CloseComponent();
            form.OpenElement(552, "div");
            form.AddAttribute(553, "class", "row");
            form.OpenElement(554, "div");
            form.AddAttribute(555, "class", "col-4 col-md-4 mb-3");
            form.OpenComponent<HxInputText>(556);
            form.AddAttribute(557, "Label", (string)Loc.Form["Label_Key"]);
            form.AddAttribute(558, "Enabled", (bool?)false);
            form.AddAttribute(559, "Value", _orderGlassFitting.GlassFitting.Key);
            form.AddAttribute(560, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _orderGlassFitting.GlassFitting.Key = value));
            form.AddAttribute(561, "ValueExpression", (Expression<Func<string>>)(() => _orderGlassFitting.GlassFitting.Key));
            form.CloseComponent();
            form.CloseElement();
            form.OpenElement(563, "div");
            form.AddAttribute(564, "class", "col-12 col-md-8");
            form.OpenComponent<HxInputText>(565);
            form.AddAttribute(566, "Label", (string)Loc.Form["Label_Name"]);
            form.AddAttribute(567, "Enabled", (bool?)false);
            form.AddAttribute(568, "Value", _orderGlassFitting.GlassFitting.Name);
            form.AddAttribute(569, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _orderGlassFitting.GlassFitting.Name = value));
            form.AddAttribute(570, "ValueExpression", (Expression<Func<string>>)(() => _orderGlassFitting.GlassFitting.Name));
            form.CloseComponent();
            form.CloseElement();
            form.CloseElement();
            form.OpenElement(572, "div");
            form.AddAttribute(573, "class", "row");
            form.OpenElement(574, "div");
            form.AddAttribute(575, "class", "col-12 col-md-8 mb-3");
            form.OpenComponent<HxSelect<int, KeyValuePair<int, string>>>(576);
            form.AddAttribute(577, "Label", (string)Loc.Form["Label_PriceType"]);
            form.AddAttribute(578, "Data", Loc.ToCollection<GlassFittingPriceType>());
            form.AddAttribute(579, "ValueSelector", (Func<KeyValuePair<int, string>, int>)(i => i.Key));
            form.AddAttribute(580, "TextSelector", (Func<KeyValuePair<int, string>, string>)(i => i.Value));
            form.AddAttribute(581, "Nullable", (bool?)false);
            form.AddAttribute(582, "AutoSort", false);
            form.AddAttribute(583, "Value", _orderGlassFitting.PriceType);
            form.AddAttribute(584, "ValueChanged", EventCallback.Factory.Create<int>(this, value => _orderGlassFitting.PriceType = value));
            form.AddAttribute(585, "ValueExpression", (Expression<Func<int>>)(() => _orderGlassFitting.PriceType));
            form.CloseComponent();
            form.CloseElement();
            form.OpenElement(587, "div");
            form.AddAttribute(588, "class", "col-8 col-md-4 mb-3");
            form.OpenComponent<HxInputNumber<int?>>(589);
            form.AddAttribute(590, "Label", (string)Loc.Form["Label_Quantity"]);
            form.AddAttribute(591, "Value", _orderGlassFitting.Quantity);
            form.AddAttribute(592, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => _orderGlassFitting.Quantity = value));
            form.AddAttribute(593, "ValueExpression", (Expression<Func<int?>>)(() => _orderGlassFitting.Quantity));
            form.CloseComponent();
            form.CloseElement();
            form.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Cancel closes the quick view without adding the fitting; accept submits the form by FormId.
    /// </summary>
    private void BuildGlassFittingQuickViewFooter(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxButton>(595);
        builder.AddAttribute(596, "Color", ThemeColor.Secondary);
        builder.AddAttribute(597, "Text", (string)Loc.Shared["ButtonCancel_Text"]);
        builder.AddAttribute(598, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await _modalGlassFittingQuickView.HideAsync()));
        builder.CloseComponent();
        builder.OpenComponent<HxSubmit>(600);
        builder.AddAttribute(601, "Color", ThemeColor.Primary);
        builder.AddAttribute(602, "Text", (string)Loc.Shared["ButtonAccept_Text"]);
        builder.AddAttribute(603, "FormId", "mDRPHjEhUUcWvozYdSKA");
        builder.CloseComponent();
    }

    /// <summary>
    /// One row of the extras grid: the main button text, the description text, whether the extra is
    /// set and valid, and the callbacks that open its modal and clear it.
    /// </summary>
    private class Model
    {
        public string Text { get; set; } = string.Empty;
        public string ButtonText { get; set; }
        public bool Value { get; set; }
        public EventCallback OnClick { get; set; }
        public EventCallback OnClearClick { get; set; }
    }
}
