/*
 * Base for tabbed pages. It picks the opening tab from the page's component setting, tracks the
 * active tab by name, and keeps the selection state that tab switches carry: sale concept,
 * measure, system model and type. Every tab change ends in the single-argument OnTabChanged, which
 * records the previous tab and triggers a re-render. Selecting a glass fitting order loads its
 * Note into ModelItem and opens the details tab, and GoBack reverses this on the glass fitting
 * orders page.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Data.Models;
using Data.Support.Enums;
using Data.Support.Systems;
using Data.Views;
using Microsoft.AspNetCore.Components;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Support.Components.Base;

public abstract class TabComponent<TView, TModel> : BaseComponent<TView, TModel>
{
    protected const TabPanelVariant Variant = TabPanelVariant.Card;
    protected const TabPanelRenderMode RenderMode = TabPanelRenderMode.AllTabs;

    protected readonly CardSettings CardSettings = new() { BodyCssClass = "my-2" };
    /// <summary>
    /// Holds the tab's name rather than the enum, because Visibility compares against GetName().
    /// </summary>
    protected string ActiveTab = string.Empty;
    /// <summary>
    /// Holds the previously active tab; OnTabChanged reads it before overwriting it.
    /// </summary>
    protected TabType LastTab = TabType.Note;
    protected bool TabVisible;
    protected bool TabEnabled = true;

    protected SaleConcept SaleConcept;
    protected OrderMeasure? OrderMeasure;
    protected SystemModelC SystemModel = null!;
    protected SystemType? SystemType;

    protected override async Task OnInitializedAsync()
    {
        this.Initialize((await AuthenticationState!).User.GetRole());

        // Each listed component opens on its own first tab, and any other component throws, so a
        // new page needs an entry here.
        var tabType = Settings.Component switch
        {
            Component.GlassFittingOrders => TabType.GlassFittingOrdersAll,
            Component.ProcessOrders => TabType.ProcessOrdersAll,
            Component.Payrolls => TabType.PayrollAll,
            Component.SalesControl => TabType.Note,
            Component.Statement => TabType.StatementSummary,
            Component.IncomeStatement => TabType.IncomeStatementDate,
            Component.DisaggregatedMeasureValues => TabType.DisaggregatedChange,
            Component.CutToSizePrices => TabType.CutToSizeChange,
            Component.FrostedGlassPrices => TabType.FrostedGlassChange,
            Component.FinishesPrices => TabType.FinishesChange,
            Component.MaquilaPrices => TabType.Maquila,
            Component.ExtraPrices => TabType.Extras,
            Component.GlassFittingPrices => TabType.GlassFittingPrice,
            _ => throw new ArgumentOutOfRangeException(nameof(Settings.Component), Settings.Component, null)
        };

        ActiveTab = tabType.GetName();
    }

    protected void OnTabChanged(TabType tabType)
    {
        if (tabType == TabType.Systems) ShouldCall = false;
        if (tabType == TabType.LaminateTempered) SaleConcept = SaleConcept.LaminateTempered;
        // LastTab still holds the previous tab at this point, so the measure is cleared when the
        // user leaves Systems, not when entering it.
        if (LastTab == TabType.Systems) OrderMeasure = null;

        ActiveTab = tabType.GetName();
        LastTab = tabType;
        StateHasChanged();
    }

    protected void OnTabChanged((TabType tabType, SystemType systemType) tuple)
    {
        switch (tuple.tabType)
        {
            // Every system-specific tab collapses into the Systems tab, and SystemType keeps which
            // system was chosen.
            case TabType.Folding:
            case TabType.Bacalar:
            case TabType.Cozumel:
            case TabType.Oaxaca:
            case TabType.RioBravo:
            case TabType.Huatulco:
            case TabType.Chetumal:
            case TabType.Libra:
            case TabType.Acuario:
                SystemType = tuple.systemType;
                OnTabChanged(TabType.Systems);
                break;
            default:
                OnTabChanged(tuple.tabType);
                break;
        }
    }

    protected void OnTabChanged((TabType tabType, SaleConcept saleConcept, SystemModelC model) tuple)
    {
        // The concept and model are set before switching; for example, with tabType
        // LaminateTempered the concept is then overwritten by SaleConcept.LaminateTempered.
        SaleConcept = tuple.saleConcept;
        SystemModel = tuple.model;
        OnTabChanged(tuple.tabType);
    }

    protected async Task OnSelectedItemChanged(TView value)
    {
        ShowProgress(ProgressReason.Transition);

        if (value is OrderGlassFittingView orderGlassFitting)
        {
            // A missing note throws InvalidOperationException, and TModel must accept a Note
            // through Convert.ChangeType.
            var note = await DataService.Get<Note>(orderGlassFitting.Id) ?? throw new InvalidOperationException();
            
            ModelItem = (TModel) Convert.ChangeType(note, typeof(TModel));
            TabVisible = true;
            OnTabChanged(TabType.GlassFittingOrdersDetails);
        }
        
        HideProgress();
    }

    protected void GoBack()
    {
        if (Settings.Component != Component.GlassFittingOrders) return;
        
        ModelItem = default;
        TabVisible = false;
        OnTabChanged(TabType.GlassFittingOrdersAll);
    }

    protected bool Visibility(TabType tabType) => ActiveTab == tabType.GetName();
}
