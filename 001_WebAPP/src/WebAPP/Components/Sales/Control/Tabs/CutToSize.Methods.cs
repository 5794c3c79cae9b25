/*
 * Runs one sale concept's tab of cut-to-size glass items. A grid shows the items of SaleConcept
 * taken from the shared CutToSizeModels list, and the dialog handlers act on the selected
 * ModelItem. Each edit adjusts related flags and then calls Calculate, which sends every
 * non-deleted item of the concept that passes the full validator to PriceService.GetPrice.
 * FinalTotal sums those items for the grid footer. Adding, deleting and restoring items are
 * reported to the parent through the event callbacks, and _priceType holds the price type shared
 * by the concept's items.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Data.Models;
using Data.Models.Base;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using WebApp.Shared;
using WebApp.Shared.DialogTemplates;
using WebApp.Shared.GridTemplates;
using WebApp.Support.Validation;
using WebApp.Support;
using System;

namespace WebApp.Components.Sales.Control.Tabs;

public partial class CutToSize
{
    /// <summary>
    /// Concept whose items this tab shows. LaminateChosenSave and DuoventChosenSave reassign it
    /// from inside the component.
    /// </summary>
    [Parameter]
    public SaleConcept SaleConcept { get; set; }
    
    /// <summary>
    /// List shared with the parent that holds items of every concept. It is changed in place, and
    /// most methods filter it by Concept before working on items.
    /// </summary>
    [Parameter]
    public List<OrderCutToSize> CutToSizeModels { get; set; }

    [Parameter]
    public EventCallback<TabType> TabTypeChanged { get; set; }
    
    [Parameter]
    public EventCallback<List<OrderCutToSize>> CutToSizeModelsChanged { get; set; }
    
    [Parameter]
    public EventCallback<IOrderModel> OrderDeleted { get; set; }
        
    [Parameter]
    public EventCallback<IOrderModel> OrderRestored { get; set; }

    #region Validator
    
    /// <summary>
    /// Full validator. Calculate prices only the items it accepts. Each field below checks the
    /// single section named by its CutToSizeValidatorType.
    /// </summary>
    private CutToSizeValidator _validator;
    private CutToSizeValidator _validatorThickness;
    private CutToSizeValidator _validatorMeasures;
    private CutToSizeValidator _validatorBevelEdge;
    private CutToSizeValidator _validatorFrostedGlass;
    private CutToSizeValidator _validatorExtras;
    private CutToSizeValidator _validatorQuantity;
    private CutToSizeValidator _validatorAdjustments;

    #endregion

    // CutToSize and the concepts listed in OnPriceTypeChanged keep the tab's shared price type in
    // PriceType; every other concept keeps it in PriceTypeNoProcess.
    private bool KeepsPriceType => SaleConcept is SaleConcept.CutToSize or SaleConcept.TemplateNotTempered
        or SaleConcept.LaminateNotTempered or SaleConcept.LaminateArmored or SaleConcept.DuoventNotTempered;
    
    #region Main methods
    
    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        // ShouldCall stays false while the validators and the price type are set up, and is set
        // back to true once they are ready.
        ShouldCall = false;
        
        _validator = new CutToSizeValidator(Loc, CutToSizeValidatorType.All);
        _validatorThickness = new CutToSizeValidator(Loc, CutToSizeValidatorType.GlassTypeThickness);
        _validatorMeasures = new CutToSizeValidator(Loc, CutToSizeValidatorType.GlassMeasures);
        _validatorBevelEdge = new CutToSizeValidator(Loc, CutToSizeValidatorType.BevelEdge);
        _validatorFrostedGlass = new CutToSizeValidator(Loc, CutToSizeValidatorType.FrostedGlass);
        _validatorExtras = new CutToSizeValidator(Loc, CutToSizeValidatorType.Extras);
        _validatorQuantity = new CutToSizeValidator(Loc, CutToSizeValidatorType.Quantity);
        _validatorAdjustments = new CutToSizeValidator(Loc, CutToSizeValidatorType.Adjustments);
        
        // Only the first item of the concept is read, because OnPriceTypeChanged writes the same
        // price type to all of them.
        var order = CutToSizeModels.FirstOrDefault(i => i.Concept == SaleConcept.ToInt());
        // The tab shares one price type across its items, read from the field that KeepsPriceType
        // picks. With no item for this concept it starts at 0.
        _priceType = order is null ? 0 : (KeepsPriceType ? order.PriceType : order.PriceTypeNoProcess) ?? 0;
        
        ShouldCall = true;
        
        HideProgress();
    }
    
    #endregion
    
    #region Custom methods
    
    private bool ValidTypeThickness()
    {
        // With no selected item the check fails instead of validating null.
        return ModelItem is not null && _validatorThickness.Validate(ModelItem).IsValid;
    }
    
    private bool ValidMeasures()
    {
        return ModelItem is not null && _validatorMeasures.Validate(ModelItem).IsValid;
    }
    
    private async Task AddToList()
    {
        // New rows start at quantity 1 with zero amounts. The edge flags are preset from the
        // concept, so a TemplateTempered row starts seamed and a FlatEdgeTempered row starts flat.
        OrderCutToSize orderCutToSize = new()
        {
            Quantity = 1,
            Subtotal = 0,
            Adjustments = 0,
            Total = 0,
            Concept = SaleConcept.ToInt(),
            PriceType = KeepsPriceType ? _priceType : default(int?),
            PriceTypeNoProcess = KeepsPriceType ? default(int?) : _priceType,
            Status = ProcessOrder.Cut.ToInt(),
            SeamedEdge = SaleConcept is SaleConcept.SeamedEdgeTempered or SaleConcept.TemplateTempered,
            FlatEdge = SaleConcept == SaleConcept.FlatEdgeTempered,
            Processed = SaleConcept == SaleConcept.ProcessTempered,
            Laminate = SaleConcept is SaleConcept.LaminateArmored or SaleConcept.LaminateTempered,
            IsActive = true,
            Guid = Guid.NewGuid(),
            ItemStatus = ItemStatus.Added.ToInt(),
            IsEditable = true,
            Visibility = (false, true, true),
            LinearMeasure = LinearMeasure.CM.ToInt(),
        };
        
        CutToSizeModels.Add(orderCutToSize);
        // The selection is cleared before the parent is notified and the grid reloads.
        ModelItem = null;
        
        await CutToSizeModelsChanged.InvokeAsync(CutToSizeModels);
        await RefreshGrid();
    }
    
    private async Task CloneItemInList(OrderCutToSize? order)
    {
        if (order is null)
            return;
        
        // IndexOf matches by reference, so the copy is inserted right after its source. If the
        // source is not found, the index is -1 and the copy goes to position 0.
        var index = CutToSizeModels.IndexOf(order);
        var orderToInsert = order.CloneItem();
        // The copy gets its own Guid so it can be told apart from the source.
        orderToInsert.Guid = Guid.NewGuid();
        CutToSizeModels.Insert(index + 1, orderToInsert);
        
        await RefreshGrid();
    }
    
    private async Task DeleteItemFromNote(OrderCutToSize? order)
    {
        if (order is null)
            return;
        
        ShouldCall = false;
        
        // The dialog reads ModelItem and GridDialogType to know which row to confirm and how. Both
        // are reset afterwards whatever the answer, and OrderDeleted is raised only on a
        // successful result.
        ModelItem = order;
        GridDialogType = GridDialogType.Delete;
        
        var success = await GridDialog.ShowAsync();
        if (success.Successful)
        {
            await OrderDeleted.InvokeAsync(order);
            await RefreshGrid();
        }
        
        GridDialogType = GridDialogType.Unknown;
        ModelItem = null;
        
        ShouldCall = true;
    }
    
    private async Task RestoreItemToNote(OrderCutToSize? order)
    {
        if (order is null)
            return;
        
        ShouldCall = false;
        
        // Mirrors DeleteItemFromNote, using the Restore dialog type and OrderRestored.
        ModelItem = order;
        GridDialogType = GridDialogType.Restore;
        
        var success = await GridDialog.ShowAsync();
        if (success.Successful)
        {
            await OrderRestored.InvokeAsync(order);
            await RefreshGrid();
        }
        
        GridDialogType = GridDialogType.Unknown;
        ModelItem = null;
        
        ShouldCall = true;
    }
    
    #endregion
    
    #region Grid
    
    private async Task OnPriceTypeChanged(int value)
    {
        _priceType = value;
        
        // The switch picks the same field as KeepsPriceType, so every item of the concept gets the
        // new value. Calculate then reprices them.
        foreach (var item in CutToSizeModels.Where(i => i.Concept == SaleConcept.ToInt()))
        {
            switch (SaleConcept)
            {
                case SaleConcept.CutToSize:
                case SaleConcept.TemplateNotTempered:
                case SaleConcept.LaminateNotTempered:
                case SaleConcept.LaminateArmored:
                case SaleConcept.DuoventNotTempered:
                    item.PriceType = _priceType;
                    break;
            
                default:
                    item.PriceTypeNoProcess = _priceType;
                    break;
            }
        }
        
        await Calculate();
    }
    
    private async Task OnQuantityChanged(int? value)
    {
        if (ModelItem is null)
            return;
        
        // A null or lower value becomes 1. For example, 0 or -3 gives a quantity of 1.
        ModelItem.Quantity = value ?? 1;
        ModelItem.Quantity = ModelItem.Quantity < 1 ? 1 : ModelItem.Quantity;
        
        await Calculate();
    }
    
    private async Task OnAdjustmentsChanged(float? value)
    {
        if (ModelItem is null)
            return;
        
        ModelItem.Adjustments = value ?? 0;
        // A negative adjustment may not exceed the subtotal. With Subtotal 200, a value of -250
        // becomes -200, while -50 stays as it is.
        if (ModelItem.Adjustments < 0)
            ModelItem.Adjustments = ModelItem.Adjustments < -ModelItem.Subtotal ? -ModelItem.Subtotal : ModelItem.Adjustments;
        
        await Calculate();
    }
    
    private async Task<GridDataProviderResult<OrderCutToSize>> CutToSizeDataProvider(GridDataProviderRequest<OrderCutToSize> request)
    {
        // Tempered prices are loaded before pricing, and only for concepts that
        // RequireTemperedPrices.
        if (SaleConcept.RequiresTemperedPrices())
        {
            await ListService.GetTemperedPrices();
        }
        
        var result = CutToSizeModels.Where(i => i.Concept.To<SaleConcept>() == SaleConcept).ToList();
        // Every load of the grid reprices the concept's items before request.ApplyTo pages and
        // sorts the filtered list.
        await Calculate();
        
        return await Task.FromResult(request.ApplyTo(result));
    }
    
    private void OnSelectedDataItemChanged(OrderCutToSize? order)
    {
        if (order is null)
        {
            ModelItem = null;
            return;
        }
        // Rows that are not editable are ignored, so the previous selection stays as it was.
        if (order.IsEditable)
        {
            ModelItem = order;
        }
    }
    
    #endregion
    
    #region Tooltip total
    
    private async Task Calculate()
    {
        // Deleted items and items that fail the full validator are not priced.
        foreach (var order in CutToSizeModels.Where(i => i.Concept == SaleConcept.ToInt() && i.ItemStatus.To<ItemStatus>() != ItemStatus.Deleted))
        {
            if (_validator.Validate(order).IsValid)
                await PriceService.GetPrice(order);
        }
    }
    
    private MarkupString FinalTotal()
    {
        var amount = 0f;
        var duovent = 0f;
        var width = 0f;
        var height = 0f;
        
        // Sums the totals of the concept's non-deleted items. Width and height are divided by 100
        // and overwritten on each pass, so the values of the last item counted are the ones kept.
        CutToSizeModels.Where(i => i.Concept.To<SaleConcept>() == SaleConcept && i.ItemStatus.To<ItemStatus>() != ItemStatus.Deleted).ToList().ForEach(i =>
        {
            amount += i.Total;
            width = i.Width.GetValueOrDefault() / 100f;
            height = i.Height.GetValueOrDefault() / 100f;
        });
        
        // The laminate concepts add an extra amount from that width and height, the list count and
        // a per-concept factor. Other concepts add nothing.
        duovent = SaleConcept switch
        {
            SaleConcept.LaminateTempered => (width * height) * CutToSizeModels.Count * 1300,
            SaleConcept.LaminateNotTempered => (width * height) * CutToSizeModels.Count * 1000,
            SaleConcept.LaminateArmored => (width * height) * (CutToSizeModels.Count - 1) * 1000,
            _ => duovent
        };

        // The sum is rounded up to a whole number and then up to the next multiple of 5. For
        // example, 123 has mod 3 and becomes 125, 127 has mod 7 and becomes 130, and 120 stays
        // 120.
        var numb = (float)Math.Ceiling(amount + duovent);
        var mod = numb % 10f;
        var val = numb + ((mod == 0) ? 0 : ((mod <= 5) ? 5 : 10)) - mod;
        
        return (MarkupString)Loc.Grid["Footer_Total", val.ToCurrency()].Value;
    }
    
    #endregion
    
    #region Specs
    
    private async Task OpenGlassSpecsModal()
    {
        // When the component is CutToSize, the active glass types for the concept and the specs
        // for the item's current type are reloaded before the dialog opens.
        if (Settings.Component == Component.CutToSize)
        {
            await ListService.GetGlassTypes(onlyActive: true, SaleConcept);
            await ListService.GetGlassSpecs(onlyActive: true, ModelItem.GlassTypeId);
        }

        await _modalGlassSpecs!.ShowAsync();
    }
    
    private async Task OnGlassTypeChanged(int? value)
    {
        if (ModelItem is null)
            return;
        
        ModelItem.GlassTypeId = value;
        // Specs are loaded per glass type, so a new type drops the chosen spec and reloads the
        // list of specs for that type.
        ModelItem.GlassSpecsId = null;
        
        ModelItem.GlassType = ListService.GlassTypes.FirstOrDefault(i => i.Id == ModelItem.GlassTypeId);
        ModelItem.GlassSpecs = null;
        
        await ListService.GetGlassSpecs(onlyActive: true, ModelItem.GlassTypeId);
    }
    
    private void OnGlassThicknessChanged(int? value)
    {
        if (ModelItem is null)
            return;
        
        ModelItem.GlassSpecsId = value;
        // The spec object is looked up in the specs list that was loaded for the current type.
        ModelItem.GlassSpecs = ListService.GlassSpecs.FirstOrDefault(i => i.Id == ModelItem.GlassSpecsId);
    }
    
    private async Task GlassSpecsSave()
    {
        await _modalGlassSpecs!.HideAsync();
        await Calculate();
    }
    
    private void GlassSpecsClosed(bool forceClear = false)
    {
        // A valid type and thickness are kept unless forceClear is set. Otherwise all four fields
        // are cleared, so a partial choice never remains.
        if (!forceClear && ValidTypeThickness())
            return;
        
        if (ModelItem is null)
            return;
        
        ModelItem.GlassTypeId = null;
        ModelItem.GlassSpecsId = null;
        ModelItem.GlassType = null;
        ModelItem.GlassSpecs = null;
    }
    
    #endregion
    
    #region Dimensions
    
    private async Task OpenGlassDimensionsModal()
    {
        await _modalGlassDimensions!.ShowAsync();
    }
    
    private async Task GlassDimensionsSave()
    {
        if (ModelItem is null)
            return;
        
        await _modalGlassDimensions!.HideAsync();
        await Calculate();
    }
    
    private void GlassMeasuresClosed(bool forceClear = false)
    {
        // Same rule as GlassSpecsClosed, applied to width and height.
        if (!forceClear && ValidMeasures())
            return;
        
        if (ModelItem is null)
            return;
        
        ModelItem.Width = ModelItem.Height = null;
    }
    
    #endregion
    
    #region Bevel
    
    private void OnBevelEdgeProcessChanged(int? value)
    {
        if (ModelItem is null)
            return;
        
        // Removing the bevel process also removes its type.
        if (value is null)
            ModelItem.BevelEdgeType = null;
        
        ModelItem.BevelEdgeProcess = value;
    }
    
    private async Task OnBevelEdgeChanged(OrderCutToSize item)
    {
        ModelItem = item;
        await _modalBevel!.ShowAsync();
    }
    
    private async Task GlassBevelSave()
    {
        if (ModelItem is null)
            return;
        
        // A bevel needs both process and type. A complete bevel implies a flat edge and turns off
        // processed and seamed, and FlatType follows the rule used in OnFlatEdgeChanged. An
        // incomplete bevel turns off only BevelEdge and FlatType, and leaves FlatEdge as it is.
        if (ModelItem.BevelEdgeProcess is not null && ModelItem.BevelEdgeType is not null)
        {
            ModelItem.Processed = ModelItem.SeamedEdge = false;
            ModelItem.FlatEdge = ModelItem.BevelEdge = true;
            ModelItem.FlatType = SaleConcept == SaleConcept.TemplateNotTempered ? 1 : 0;
        }
        else
        {
            ModelItem.BevelEdge = false;
            ModelItem.FlatType = null;
        }
        
        await Calculate();
        
        await _modalBevel.HideAsync();
        await RefreshGrid();
    }
    #endregion
    
    #region Frosted glass
    
    private void OnFrostedGlassTypeChanged(int? value)
    {
        if (ModelItem is null)
            return;
        
        // Removing the frosted type also removes its side.
        if (value is null)
            ModelItem.FrostedGlassSide = null;
        
        ModelItem.FrostedGlassType = value;
    }
    
    private async Task OnFrostedGlassChanged(OrderCutToSize item)
    {
        ModelItem = item;
        
        // The frosted glass list is loaded before the dialog needs it.
        await ListService.GetFrostedGlasses();
        await _modalFrostedGlass!.ShowAsync();
    }

    /// <summary>
    /// A frosted glass needs both its type and its side; otherwise the option is cleared, as the
    /// bevel is without its type.
    /// </summary>
    private async Task FrostedGlassSave()
    {
        if (ModelItem is null)
            return;

        ModelItem.FrostedGlass = ModelItem.FrostedGlassType is not null && ModelItem.FrostedGlassSide is not null;
        if (!ModelItem.FrostedGlass)
            ModelItem.FrostedGlassType = ModelItem.FrostedGlassSide = null;

        await Calculate();

        await _modalFrostedGlass.HideAsync();
        await RefreshGrid();
    }

    /// <summary>
    /// Key-value pairs for the FrostedGlassSide enum, built by Loc.
    /// </summary>
    private IEnumerable<KeyValuePair<int, string>> GetFrostedGlassSide() => Loc.ToCollection<FrostedGlassSide>();
    
    #endregion
    
    #region Extras
        
    private async Task OpenExtraModal(OrderCutToSize? value)
    {
        ModelItem = value;
        
        // The lists the extras dialog uses are loaded before it opens.
        await ListService.GetFrostedGlasses();
        await ListService.GetRoundedCorners();
        await _modalExtras!.ShowAsync();
    }
    
    private async Task ExtrasSave()
    {
        if (ModelItem is null)
            return;
        
        // A perforation type is dropped when neither a perforation number nor a perforation price
        // was given.
        if (ModelItem.PerforationNumber is null && ModelItem.PerforationPrice is null)
            ModelItem.PerforationType = null;
        
        await Calculate();
        
        await _modalExtras.HideAsync();
        await RefreshGrid();
    }
    
    #endregion
    
    #region Finishing
    
    private async Task OnSeamedEdgeChanged(OrderCutToSize item, bool value)
    {
        item.SeamedEdge = value;

        // Seamed edge excludes bevel, flat and processed, and clears their details. In
        // TemplateTempered it cannot be switched off.
        if (item.SeamedEdge)
        {
            item.BevelEdge = item.Processed = item.FlatEdge = false;
            item.BevelEdgeProcess = item.BevelEdgeType = item.FlatType = null;
        }
        else if (SaleConcept == SaleConcept.TemplateTempered)
        {
            item.SeamedEdge = true;
        }
        
        await Calculate();
    }
    
    private async Task OnFlatEdgeChanged(OrderCutToSize item, bool value)
    {
        // The flat edge stays on while a bevel is set. FlatType is 1 for TemplateNotTempered and 0
        // otherwise, and it is null when the edge is off.
        item.FlatEdge = value || (item is not null && item.BevelEdge);
        item.FlatType = item.FlatEdge ? SaleConcept == SaleConcept.TemplateNotTempered ? 1 : 0 : null;
        
        // A flat edge excludes seamed and processed. In TemplateTempered it cannot be switched
        // off.
        if (item.FlatEdge)
        {
            item.SeamedEdge = item.Processed = false;
        }
        else if (SaleConcept == SaleConcept.TemplateTempered)
        {
            item.FlatEdge = true;
        }
        
        await Calculate();
    }
    
    private async Task OnProcessChanged(OrderCutToSize item, bool value)
    {
        item.Processed = value;

        // Processed excludes flat, bevel and seamed, but leaves their detail fields as they are.
        // In TemplateTempered it cannot be switched off.
        if (item.Processed)
        {
            item.FlatEdge = item.BevelEdge = item.SeamedEdge = false;
        }
        else if (SaleConcept == SaleConcept.TemplateTempered)
        {
            item.Processed = true;
        }
        
        await Calculate();
    }

    #endregion
    
    #region Options
    
    private async Task OnDuoventButtonClicked()
    {
        // Laminate concepts open the laminate choice and duovent concepts open the duovent choice.
        // Any other concept opens nothing.
        if (SaleConcept is SaleConcept.LaminateTempered or SaleConcept.LaminateArmored or SaleConcept.LaminateNotTempered)
        {
            await _modalLaminate.ShowAsync();
        }

        if (SaleConcept is SaleConcept.DuoventTempered or SaleConcept.DuoventNotTempered)
        {
            await _modalDuovent.ShowAsync();
        }
    }
    
    private async Task LaminateChosenSave()
    {
        // Options 0, 1 and 2 select the tempered, not tempered and armored laminate concepts.
        if (_laminateModel.Option == 0)
        {
            SaleConcept = SaleConcept.LaminateTempered;
        }
        CutToSizeModels.Clear();
        
        if (_laminateModel.Option == 1)
        {
            SaleConcept = SaleConcept.LaminateNotTempered;
        }
        CutToSizeModels.Clear();
        
        if (_laminateModel.Option == 2)
        {
            SaleConcept = SaleConcept.LaminateArmored;
        }
        CutToSizeModels.Clear();
        
        await _modalLaminate.HideAsync();
        await RefreshGrid();
    }

    private async Task DuoventChosenSave()
    {
        // Options 0 and 1 select the tempered and not tempered duovent concepts. The list is
        // cleared only when one of them matches.
        if (_duoventModel.Option == 0)
        {
            SaleConcept = SaleConcept.DuoventTempered;
            CutToSizeModels.Clear();
        }
        
        if (_duoventModel.Option == 1)
        {
            SaleConcept = SaleConcept.DuoventNotTempered;
            CutToSizeModels.Clear();
        }
        
        await _modalDuovent.HideAsync();
        await RefreshGrid();
    }

    #endregion
    
    #region Separation

    private async Task OnSeparationChanged(OrderCutToSize item, bool value)
    {
        ModelItem = item;
        ModelItem.HasSeparation = value;

        // Turning separation off also drops its value.
        if (!ModelItem.HasSeparation)
        {
            ModelItem.Separation = null;
        }
        
        await Calculate();
        
        // Turning separation on loads the extra prices before the separation dialog opens.
        if (ModelItem.HasSeparation)
        {
            await ListService.GetExtraPrices();
            await _modalSeparation!.ShowAsync();
        }
    }

    private async Task SeparationSave()
    {
        if (ModelItem is null)
            return;
        
        // Saving without a separation value turns the option back off.
        if (ModelItem.Separation is null)
            ModelItem.HasSeparation = false;
        
        await Calculate();
        
        await _modalSeparation.HideAsync();
        await RefreshGrid();
    }
    
    #endregion
    
    #region Other

    private async Task OnGasChanged(OrderCutToSize item, bool value)
    {
        // Gas changes the price, so the item is recalculated.
        item.Gas = value;
        await Calculate();
    }
    
    #endregion
}
