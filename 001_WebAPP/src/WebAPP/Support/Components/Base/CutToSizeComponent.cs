/*
 * Base Blazor grid component for editing glass pieces of one sale concept, kept in the shared
 * CutToSizeModels parameter list and filtered by SaleConcept wherever it is read. Edits go through
 * modal dialogs and toggle handlers that change ModelItem or a grid row, then call Calculate,
 * which reprices every piece of the current concept that passes the full validator. Calculate
 * reads price lists from ListService, and CutToSizeDataProvider loads those lists before its own
 * Calculate call. FinalTotal sums the piece totals, adds a laminate sheet charge for laminate
 * concepts and rounds the result up to a multiple of five.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Data.Models;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using WebApp.Models;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Validation;
namespace WebApp.Support.Components.Base;

public abstract class CutToSizeComponent : GridComponent<CutToSizeModel, CutToSizeModel>
{
    #region Props and Fields

    /// <summary>
    /// Modal references start as null! and are used here only through ShowAsync and HideAsync; each
    /// pairs with an Open or On handler and a Save or Closed handler below.
    /// </summary>
    protected HxModal ModalGlassSpecs = null!;
    protected HxModal ModalGlassDimensions = null!;
    protected HxModal ModalBevel = null!;
    protected HxModal ModalLaminate = null!;
    protected HxModal ModalDuovent = null!;
    protected HxModal ModalFrostedGlass = null!;
    protected HxModal ModalExtras = null!;
    protected HxModal ModalSeparation = null!;
    protected HxModal ModalSpecifications = null!;
    /// <summary>
    /// Type code used to match a tempered price row in Calculate: 0 seamed, 1 flat, 2 processed.
    /// </summary>
    private int _selection;

    protected readonly Laminate LaminateModel = new();
    /// <summary>
    /// Holds the option picked in the laminate dialog; LaminateChosenSave maps 0, 1 and 2 to the
    /// tempered, not tempered and armored laminate concepts.
    /// </summary>
    protected class Laminate
    {
        public int Option { get; set; }
    }
    
    protected readonly Duovent DuoventModel = new();
    /// <summary>
    /// Holds the option picked in the duovent dialog; DuoventChosenSave maps 0 to tempered and 1 to
    /// not tempered duovent.
    /// </summary>
    protected class Duovent
    {
        public int Option { get; set; }
    }

    [Parameter] public EventCallback<TabType> TabTypeChanged { get; set; }
    [Parameter] public SaleConcept SaleConcept {get;set;}
    /// <summary>
    /// Shared list holding pieces of all sale concepts; every read in this class filters it to the
    /// current SaleConcept.
    /// </summary>
    [Parameter] public List<CutToSizeModel> CutToSizeModels {get;set;} = null!;
    [Parameter] public EventCallback<List<CutToSizeModel>> CutToSizeModelsChanged { get; set; }
    
    /// <summary>
    /// Current price type for the concept; AddToList and OnPriceTypeChanged write it to PriceType
    /// or PriceTypeNoProcess according to KeepsPriceType.
    /// </summary>
    protected int PriceType;
    
    /// <summary>
    /// Validator checks every rule and gates pricing in Calculate; ValidatorThickness and
    /// ValidatorMeasures decide whether the glass specs and dimensions dialogs keep their values on
    /// close.
    /// </summary>
    protected CutToSizeValidator Validator = null!;
    protected CutToSizeValidator ValidatorThickness = null!;
    protected CutToSizeValidator ValidatorMeasures = null!;
    protected CutToSizeValidator ValidatorBevelEdge = null!;
    protected CutToSizeValidator ValidatorFrostedGlass = null!;
    protected CutToSizeValidator ValidatorExtras = null!;

    protected readonly List<int> Corner = new() { 1, 2, 3, 4 };

    #endregion

    // The concepts that OnPriceTypeChanged writes to PriceType; every other concept keeps the
    // price type in PriceTypeNoProcess.
    private bool KeepsPriceType => SaleConcept is SaleConcept.CutToSize or SaleConcept.TemplateNotTempered
        or SaleConcept.LaminateNotTempered or SaleConcept.LaminateArmored or SaleConcept.DuoventNotTempered;

    #region LifeCycle

    protected override async Task OnInitializedAsync()
    {
        // The validators are built before anything else so they exist before the base
        // initialization and the first render can reach them.
        Validator = new CutToSizeValidator(Loc, CutToSizeValidatorType.All);
        ValidatorThickness = new CutToSizeValidator(Loc, CutToSizeValidatorType.GlassTypeThickness);
        ValidatorMeasures = new CutToSizeValidator(Loc, CutToSizeValidatorType.GlassMeasures);
        ValidatorBevelEdge = new CutToSizeValidator(Loc, CutToSizeValidatorType.BevelEdge);
        ValidatorFrostedGlass = new CutToSizeValidator(Loc, CutToSizeValidatorType.FrostedGlass);
        ValidatorExtras = new CutToSizeValidator(Loc, CutToSizeValidatorType.Extras);

        // InProgress and ShouldCall bracket the setup and are reset only after the price type is
        // read and the list service is set up.
        InProgress = true;
        ShouldCall = false;
        
        // Component is set before base.OnInitializedAsync and is then passed to ListService.Setup,
        // DataService.GetLocalDate and notifications.
        Component = Component.CutToSize;
        await base.OnInitializedAsync();

        // The initial price type is taken from the first existing piece of this sale concept. The
        // concepts that OnPriceTypeChanged writes to PriceType read it first, then
        // PriceTypeNoProcess; every other concept reads PriceTypeNoProcess. With no
        // matching piece, or a null value, it falls back to 0.
        var noCutToSizeModel = CutToSizeModels.FirstOrDefault(i => i.SaleConcept == SaleConcept);
        PriceType = noCutToSizeModel is null
            ? 0
            : ((KeepsPriceType
                ? noCutToSizeModel.PriceType ?? noCutToSizeModel.PriceTypeNoProcess
                : noCutToSizeModel.PriceTypeNoProcess)).GetValueOrDefault();
        
        ListService.Setup(DataService, Component);

        InProgress = false;
        ShouldCall = true;
    }
    
    #endregion

    #region Helpers

    private bool ValidTypeThickness()
    {
        return ModelItem is not null && ValidatorThickness.Validate(ModelItem).IsValid;
    }

    private bool ValidMeasures()
    {
        return ModelItem is not null && ValidatorMeasures.Validate(ModelItem).IsValid;
    }
    
    #endregion

    #region Methods

    protected async Task AddToList()
    {
        // The price type goes to exactly one of the two fields, the same split OnPriceTypeChanged
        // keeps, so a new piece matches the existing ones.
        var newCutToSize = new CutToSizeModel
        {
            Quantity = 1,
            SaleConcept = SaleConcept,
            PriceType = KeepsPriceType ? PriceType : null,
            PriceTypeNoProcess = KeepsPriceType ? null : PriceType,
            Status = (int)Data.Enums.Status.Started,
            Uid = DataService.GetLocalDate(Component),
            NoteStatus = (int)Data.Enums.NoteStatus.Open,
            IsActive = true,
            Laminate = SaleConcept is SaleConcept.LaminateArmored or SaleConcept.LaminateTempered,
            SeamedEdge = SaleConcept is not SaleConcept.FlatEdgeTempered,
            FlatEdge = SaleConcept is SaleConcept.FlatEdgeTempered
        };

        switch (SaleConcept)
        {
            case SaleConcept.LaminateNotTempered or SaleConcept.DuoventNotTempered or SaleConcept.DuoventTempered:
            {
                // The count is taken before the new piece is added, so with an empty list the
                // first two pieces added get the laminate flag, and the duovent flag for duovent
                // concepts; a third piece does not.
                if (CutToSizeModels.Count <= 1)
                {
                    newCutToSize.Laminate = true;
                    newCutToSize.Duovent = SaleConcept is SaleConcept.DuoventTempered or SaleConcept.DuoventNotTempered;
                }

                break;
            }
        }

        CutToSizeModels.Add(newCutToSize);
        // Clearing ModelItem leaves no piece selected after the add; the callback then passes the
        // changed list to the parent before the grid is refreshed.
        ModelItem = null;

        await CutToSizeModelsChanged.InvokeAsync(CutToSizeModels);

        await RefreshGrid();
    }

    protected void OnPriceTypeChanged(int value)
    {
        PriceType = value;

        // Only pieces of the current concept are updated; the switch repeats the concept set of
        // KeepsPriceType.
        foreach (var i in CutToSizeModels.Where(i => i.SaleConcept == SaleConcept))
        {
            switch (SaleConcept)
            {
                case SaleConcept.CutToSize:
                case SaleConcept.TemplateNotTempered:
                case SaleConcept.LaminateNotTempered:
                case SaleConcept.LaminateArmored:
                case SaleConcept.DuoventNotTempered:
                    i.PriceType = PriceType;
                    break;
                default:
                    i.PriceTypeNoProcess = PriceType;
                    break;
            }
        }

        // Prices depend on the price type, so every piece of the concept is repriced at once.
        Calculate();
    }
    
    protected async Task<GridDataProviderResult<CutToSizeModel>> CutToSizeDataProvider(GridDataProviderRequest<CutToSizeModel> request)
    {
        switch (SaleConcept)
        {
            // These concepts are priced without tempered rows, so the tempered price list is
            // loaded only for the default branch, which Calculate's tempered branch reads.
            case SaleConcept.CutToSize or SaleConcept.TemplateNotTempered or SaleConcept.LaminateNotTempered
                or SaleConcept.LaminateArmored or SaleConcept.DuoventNotTempered:
                break;
            default:
                await ListService.GetTemperedPrices(includeLists: true, forcedCall: false);
                break;
        }

        // The lists are loaded with forcedCall false on every grid request; GetGlassTypes is
        // called without that argument.
        await ListService.GetExtraPrices(includeLists: true, forcedCall: false);
        await ListService.GetGlassSpecs(includeLists: true, forcedCall: false);
        await ListService.GetGlassTypes(includeLists: true);
        await ListService.GetMaquilaProcess(includeLists: true, forcedCall: false);
        await ListService.GetFrostedGlasses(includeLists: true, forcedCall: false);

        // The grid sees only pieces of the current concept; Calculate runs before the request's
        // paging and sorting are applied so the shown totals are current.
        var cutToSizeModels = CutToSizeModels.Where(i => i.SaleConcept == SaleConcept).ToList();
        
        Calculate();

        return await Task.FromResult(request.ApplyTo(cutToSizeModels));
    }

    private void Calculate()
    {
        // A piece that fails the full validator is skipped, so it is not repriced until it is
        // complete.
        foreach (var i in CutToSizeModels.Where(i => i.SaleConcept == SaleConcept))
        {
            if (!Validator.Validate(i).IsValid) continue;
            
            switch (SaleConcept)
            {
                case SaleConcept.CutToSize or SaleConcept.TemplateNotTempered or SaleConcept.LaminateNotTempered
                    or SaleConcept.LaminateArmored or SaleConcept.DuoventNotTempered:
                    i.GetPrice(ListService);
                    break;
                default:
                    // The tempered price row is matched by a Type code. For the tempered concepts
                    // it is _selection, taken from the piece's own edge finish (seamed 0, flat 1, processed
                    // 2). Flat edge and seamed edge concepts force their own code.
                    _selection = SaleConcept switch
                    {
                        SaleConcept.FlatEdgeTempered => 1,
                        SaleConcept.SeamedEdgeTempered => 0,
                        _ => i.Processed ? 2 : i.FlatEdge ? 1 : 0
                    };
            
                    // The row must match the piece's glass specs id and a Type code: for the
                    // tempered concepts listed in the condition the code is _selection, and for
                    // any other concept reaching this branch it is the concept's own ToInt value.
                    // The first match, or null, is passed to GetPrice.
                    var temperedPrice = ListService.TemperedPrices.FirstOrDefault(j => j.GlassSpecs?.Id == i.GlassSpecs?.Id
                                                                                       && j.Type == (SaleConcept is SaleConcept.TemplateTempered or SaleConcept.LaminateTempered or SaleConcept.SeamedEdgeTempered or SaleConcept.FlatEdgeTempered or SaleConcept.DuoventTempered ? _selection : SaleConcept.ToInt()));
                    i.GetPrice(ListService, temperedPrice);
                    break;
            }
        }
    }
    
    protected async Task DeleteItem(CutToSizeModel cutToSizeModel)
    {
        // Removal happens only when the confirmation dialog returns Successful; cancelling leaves
        // the list unchanged.
        ModalDialogType = ModalDialogType.Delete;
        
        if ((await ModalDialog.ShowAsync()).Successful)
        {
            CutToSizeModels.Remove(cutToSizeModel);
            
            Notification.Show(NotificationType.DeleteSuccess, Component);

            await RefreshGrid();
        }
    }

    protected void OnQuantityChanged(int? value)
    {
        // Quantity and adjustments apply to the selected piece only, but Calculate reprices every
        // valid piece of the concept.
        if (ModelItem is null) return;
        
        ModelItem.Quantity = value;
        
        Calculate();
    }

    protected void OnChangePriceChanged(float? value)
    {
        if (ModelItem is null) return;
        
        ModelItem.Adjustments = value;
        
        Calculate();
    }

    protected async Task OpenGlassSpecsModal()
    {
        // For the CutToSize component, glass types are reloaded for the current sale concept and
        // glass specs for the selected piece's glass type before the dialog opens.
        if (Component == Component.CutToSize)
        {
            await ListService.GetGlassTypes(true, SaleConcept);
            await ListService.GetGlassSpecs(true, ModelItem.GlassTypeId);
        }

        await ModalGlassSpecs.ShowAsync();
    }
    
    protected async Task OnGlassTypeChanged(int? value)
    {
        if (ModelItem is null) return;
        
        // Specs belong to a glass type, so choosing a type clears both the spec id and the spec
        // object, then reloads the spec list for the new type.
        ModelItem.GlassTypeId = value;
        ModelItem.GlassSpecsId = null;
        ModelItem.GlassType = ListService.GlassTypes.FirstOrDefault(i => i.Id == ModelItem.GlassTypeId);
        ModelItem.GlassSpecs = null;

        await ListService.GetGlassSpecs(true, ModelItem.GlassTypeId);
    }

    protected void OnGlassThicknessChanged(int? value)
    {
        if (ModelItem is null) return;

        ModelItem.GlassSpecsId = value;
        // The spec object is looked up from the loaded list; an id not in the list leaves
        // GlassSpecs null.
        ModelItem.GlassSpecs = ListService.GlassSpecs.FirstOrDefault(i => i.Id == ModelItem.GlassSpecsId);
    }

    protected async Task GlassSpecsSave()
    {
        await ModalGlassSpecs.HideAsync();

        Calculate();
    }

    protected void GlassSpecsClosed(bool forceClear = false)
    {
        // On close the choice is kept when type and thickness validate; with forceClear, or when
        // invalid, both ids and both objects are cleared so no half selection remains.
        if (!forceClear && ValidTypeThickness()) return;
        
        if (ModelItem is null) return;
        
        ModelItem.GlassTypeId = null;
        ModelItem.GlassSpecsId = null;
        ModelItem.GlassType = null;
        ModelItem.GlassSpecs = null;
    }

    protected async Task OpenGlassDimensionsModal()
    {
        await ModalGlassDimensions.ShowAsync();
    }

    protected async Task GlassDimensionsSave()
    {
        if (ModelItem is null) return;

        await ModalGlassDimensions.HideAsync();

        Calculate();
    }

    protected void GlassMeasuresClosed(bool forceClear = false)
    {
        // Same rule as GlassSpecsClosed for the dimensions: valid measures stay unless forceClear,
        // otherwise height and width are both set to null.
        if (!forceClear && ValidMeasures()) return;
        
        if (ModelItem is null) return;
        
        ModelItem.Height = ModelItem.Width = null;
    }

    protected void OnBevelEdgeProcessChanged(int? value)
    {
        if (ModelItem is null) return;
        
        // Clearing the bevel process also clears the bevel type, since a type has no meaning
        // without a process.
        if (value is null) ModelItem.BevelEdgeType = null;

        ModelItem.BevelEdgeProcess = value;
    }

    protected async Task OnBevelEdgeChanged(CutToSizeModel item)
    {
        ModelItem = item;
        
        await ModalBevel.ShowAsync();
    }

    protected async Task GlassBevelSave()
    {
        if (ModelItem is null) return;

        // A bevel needs both process and type; with both it marks the piece as beveled and flat
        // edged and drops the seamed edge, otherwise only the bevel flag is turned off.
        if (ModelItem.BevelEdgeProcess != null && ModelItem.BevelEdgeType != null)
        {
            ModelItem.SeamedEdge = false;
            ModelItem.FlatEdge = ModelItem.BevelEdge = true;
        }
        else
        {
            ModelItem.BevelEdge = false;
        }

        // FlatType is 1 for TemplateNotTempered and 0 for every other concept; OnFlatEdgeChanged
        // uses the same rule.
        ModelItem.FlatType = SaleConcept == SaleConcept.TemplateNotTempered ? 1 : 0;

        // Pricing runs before the dialog closes, and the grid is refreshed afterwards to show the
        // new totals.
        Calculate();
        
        await ModalBevel.HideAsync();

        await RefreshGrid();
    }

    protected void OnFrostedGlassTypeChanged(int? value)
    {
        if (ModelItem is null) return;
        
        // Clearing the frosted glass type also clears its side.
        if (value is null) ModelItem.FrostedGlassSide = null;

        ModelItem.FrostedGlassType = value;
    }
    
    protected async Task OnFrostedGlassChanged(CutToSizeModel item)
    {
        ModelItem = item;
        
        await ListService.GetFrostedGlasses(true);
        
        await ModalFrostedGlass.ShowAsync();
    }

    protected async Task FrostedGlassSave()
    {
        if (ModelItem is null) return;

        await ModalFrostedGlass.HideAsync();

        Calculate();

        await RefreshGrid();
    }

    protected async Task OpenExtraModal(CutToSizeModel value)
    {
        ModelItem = value;
        
        await ListService.GetFrostedGlasses(true);

        await ModalExtras.ShowAsync();
    }

    protected async Task ExtrasSave()
    {
        if (ModelItem is null) return;

        // The perforation type is dropped when neither a perforation number nor a price was
        // entered.
        if (ModelItem.PerforationNumber is null && ModelItem.PerforationPrice is null)
            ModelItem.PerforationType = null;

        Calculate();

        await ModalExtras.HideAsync();

        await RefreshGrid();
    }

    protected async Task ShowSpecifications(CutToSizeModel i)
    {
        ModelItem = i;

        await ModalSpecifications.ShowAsync();
    }

    protected void OnSeamedEdgeChanged(CutToSizeModel item, bool value)
    {
        item.SeamedEdge = value;

        // Seamed, flat, beveled and processed are kept exclusive: turning seamed on clears the
        // other finishes and the bevel fields. Turning it off changes no other flag.
        if (item.SeamedEdge)
        {
            item.FlatEdge = item.BevelEdge = item.Processed = false;
            item.BevelEdgeType = item.BevelEdgeProcess = null;
        }

        _selection = 0;
        
        Calculate();
    }
    
    protected void OnFlatEdgeChanged(CutToSizeModel item, bool value)
    {
        item.FlatEdge = value;

        // Turning flat on drops seamed; turning it off while the piece is beveled is reverted to
        // on, since a bevel implies a flat edge.
        switch (item.FlatEdge)
        {
            case true:
                item.SeamedEdge = false;
                break;
            case false when item.BevelEdge:
                item.FlatEdge = true;
                break;
        }

        if (item.FlatEdge)
            item.SeamedEdge = item.Processed = false;
        
        _selection = 1;

        // This sets the flat type on the toggled piece.
        item.FlatType = SaleConcept == SaleConcept.TemplateNotTempered ? 1 : 0;

        Calculate();
    }
    
    protected void OnProcessChanged(CutToSizeModel item, bool value)
    {
        item.Processed = value;

        // A processed edge excludes seamed, flat and beveled finishes; the bevel type and process
        // fields are left as they are.
        if (item.Processed)
            item.FlatEdge = item.SeamedEdge = item.BevelEdge = false;

        _selection = 2;
        
        Calculate();
    }

    protected async Task OnDuoventButtonClicked()
    {
        // Laminate concepts open the laminate dialog and duovent concepts the duovent dialog;
        // other concepts open none.
        switch (SaleConcept)
        {
            case SaleConcept.LaminateTempered or SaleConcept.LaminateArmored or SaleConcept.LaminateNotTempered:
                await ModalLaminate.ShowAsync();
                break;
        }
        
        switch (SaleConcept)
        {
            case SaleConcept.DuoventTempered or SaleConcept.DuoventNotTempered:
                await ModalDuovent.ShowAsync();
                break;
        }
    }

    protected async Task LaminateChosenSave()
    {
        // Option 0, 1 or 2 switches to tempered, not tempered or armored laminate; any other value
        // keeps the current concept.
        if (LaminateModel.Option == 0)
        {
            SaleConcept = SaleConcept.LaminateTempered;
        }
        CutToSizeModels.Clear();

        if (LaminateModel.Option == 1)
        {
            SaleConcept = SaleConcept.LaminateNotTempered;
        }
        CutToSizeModels.Clear();

        if (LaminateModel.Option == 2)
        {
            SaleConcept = SaleConcept.LaminateArmored;
        }
        CutToSizeModels.Clear();

        await ModalLaminate.HideAsync();

        await RefreshGrid();
    }

    protected MarkupString FinalTotal()
    {
        float total = 0;
        float totalSheetLaminate = 0;
        float width = 0;
        float height = 0;

        foreach (var i in CutToSizeModels.Where(i => i.SaleConcept == SaleConcept))
        {
            // Width and height are divided by 100 and taken from the last piece of the concept in
            // the loop.
            total += i.Total.GetValueOrDefault();

            width = i.Width.GetValueOrDefault() / 100;
            height = i.Height.GetValueOrDefault() / 100;
        }
        
        // The sheet charge multiplies width, height and a rate by the whole list's count: one less
        // for armored, rate 1000 for armored and not tempered, 1300 for tempered. For example
        // width 200 and height 100 with three pieces and LaminateNotTempered give 2 × 1 × 3 × 1000
        // = 6000. Other concepts add 0.
        totalSheetLaminate = SaleConcept switch
        {
            SaleConcept.LaminateArmored => width * height * (CutToSizeModels.Count - 1) * 1000,
            SaleConcept.LaminateNotTempered => width * height * CutToSizeModels.Count * 1000,
            SaleConcept.LaminateTempered => width * height * CutToSizeModels.Count * 1300,
            _ => totalSheetLaminate
        };

        var ceilingTotal = (float)Math.Ceiling(total + totalSheetLaminate);
        var mod = ceilingTotal % 10;
        
        // Rounds up to the next multiple of five: 121 has mod 1 and becomes 121 + 5 − 1 = 125, 126
        // becomes 126 + 10 − 6 = 130, and 120 stays.
        var totalFinal = ceilingTotal + (mod == 0 ? 0 : mod <= 5 ? 5 : 10) - mod;

        return (MarkupString)Loc.Grid["Footer_Total", totalFinal.ToCurrency()].Value;
    }

    protected async Task DuoventChosenSave()
    {
        // Option 0 selects tempered and 1 not tempered duovent; the list is cleared only when one
        // of them matches.
        if (DuoventModel.Option == 0)
        {
            SaleConcept = SaleConcept.DuoventTempered;
            CutToSizeModels.Clear();
        }

        if (DuoventModel.Option == 1)
        {
            SaleConcept = SaleConcept.DuoventNotTempered;
            CutToSizeModels.Clear();
        }

        await ModalDuovent.HideAsync();

        await RefreshGrid();
    }

    protected async Task OnSeparationChanged(CutToSizeModel item, bool value)
    {
        ModelItem = item;

        ModelItem.HasSeparation = value;

        // Unchecking separation drops its value; checking it loads extra prices and opens the
        // dialog after repricing.
        if (!ModelItem.HasSeparation)
            ModelItem.Separation = null;

        Calculate();
        
        if (ModelItem.HasSeparation)
        {
            await ListService.GetExtraPrices(true);
            await ModalSeparation.ShowAsync();
        }
    }

    protected async Task SeparationSave()
    {
        if (ModelItem is null) return;
        
        // Saving without a separation value turns the flag back off, so a piece never keeps
        // HasSeparation without a value.
        if (ModelItem.Separation is null)
            ModelItem.HasSeparation = false;
        
        Calculate();

        await ModalSeparation.HideAsync();

        await RefreshGrid();
    }

    protected void OnGasChanged(CutToSizeModel item, bool value)
    {
        item.Gas = value;
        
        Calculate();
    }

    /// <summary>
    /// Maps a column number to whether that column is shown for the current concept; numbers
    /// outside 0 to 8 give false.
    /// </summary>
    protected bool Columns(int num)
    {
        return num switch
        {
            0 => SaleConcept is SaleConcept.TemplateTempered or SaleConcept.LaminateTempered,
            1 => SaleConcept is SaleConcept.CutToSize or SaleConcept.TemplateTempered or SaleConcept.TemplateNotTempered or SaleConcept.LaminateTempered or SaleConcept.LaminateNotTempered or SaleConcept.LaminateArmored,
            2 => SaleConcept is SaleConcept.CutToSize or SaleConcept.TemplateTempered or SaleConcept.LaminateTempered or SaleConcept.LaminateNotTempered or SaleConcept.LaminateArmored or SaleConcept.TemplateNotTempered,
            3 => SaleConcept is SaleConcept.CutToSize or SaleConcept.LaminateTempered or SaleConcept.TemplateTempered or SaleConcept.FlatEdgeTempered or SaleConcept.LaminateNotTempered or SaleConcept.TemplateNotTempered or SaleConcept.LaminateArmored,
            4 or 5 => SaleConcept is SaleConcept.CutToSize or SaleConcept.LaminateTempered or SaleConcept.TemplateTempered or SaleConcept.FlatEdgeTempered or SaleConcept.LaminateNotTempered or SaleConcept.TemplateNotTempered or SaleConcept.LaminateArmored or SaleConcept.SeamedEdgeTempered,
            6 => SaleConcept == SaleConcept.TemplateTempered,
            7 or 8 => SaleConcept is SaleConcept.DuoventTempered or SaleConcept.DuoventNotTempered,
            _ => false
        };
    }
    
    #endregion
}
