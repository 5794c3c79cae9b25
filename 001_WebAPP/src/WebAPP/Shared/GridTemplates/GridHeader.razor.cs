/*
 * Header bar for a Blazor grid that turns user input into callbacks for its parent. Search and
 * filter text go out together as one query pair, and a barcode scan goes out as a numeric triple.
 * The price-type and subtype option lists are built from the localizer, based on SaleConcept and
 * Settings.Component. The search and filter terms are kept in fields, so a change to either one
 * sends both. The referenced panel, accordion item and dialog only exist once the component has
 * rendered.
 */
using Data.Support.Enums;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;
using WebApp.Localization.Di;
using WebApp.Shared.DialogTemplates;
using WebApp.Support.Components.Settings;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Shared.GridTemplates;

public partial class GridHeader : ComponentBase
{
    #region Parameters

    [Inject] public ILocalizer Localizer { get; set; } = default!;

    [Parameter, EditorRequired] public ComponentSettings Settings { get; set; } = default!;

    [Parameter] public ComponentDisplayMode DisplayMode { get; set; } = ComponentDisplayMode.List;

    [Parameter, EditorRequired] public bool ShouldCall { get; set; }

    [Parameter] public SaleConcept SaleConcept { get; set; }

    [Parameter] public int PriceType { get; set; }

    [Parameter] public int ItemsPerPage { get; set; } = Support.Constants.ItemsPerPage[0];

    [Parameter] public int? SystemSubType { get; set; }

    [Parameter] public EventCallback<(string, string)> Query { get; set; }

    [Parameter] public EventCallback<int> ItemsPerPageChanged { get; set; }

    [Parameter] public EventCallback AddClicked { get; set; }

    [Parameter] public EventCallback PrintClicked { get; set; }

    [Parameter] public EventCallback<int> PriceTypeChanged { get; set; }

    [Parameter] public EventCallback DuoventButtonClicked { get; set; }

    [Parameter] public EventCallback<int> SystemSubTypeChanged { get; set; }

    [Parameter] public EventCallback<(int, int, int)> OrderScanned { get; set; }

    #endregion

    private HxOffcanvas _optionsPanel = default!;

    private HxAccordionItem _accordionItem = default!;

    private BarcodeDialog _barcodeDialog = default!;

    #region Components Binding

    private string _searchTerm = string.Empty;

    private string _filterTerm = string.Empty;

    private GridFilters _gridFilters = default!;

    private ChipItem[] _chips = default!;

    private bool _duovent = false;

    #endregion

    /// <summary>
    /// Component references are assigned during rendering, so the accordion can only be expanded
    /// after the first render, and this expands it just once.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            await _accordionItem.ExpandAsync();
        }
    }

    /// <summary>
    /// This runs on every parameter update, so the flag follows SaleConcept. It is true for the
    /// five laminate and duovent concepts listed.
    /// </summary>
    protected override void OnParametersSet()
        => _duovent = SaleConcept is
               SaleConcept.LaminateTempered or
               SaleConcept.LaminateNotTempered or
               SaleConcept.LaminateArmored or
               SaleConcept.DuoventNotTempered or
               SaleConcept.DuoventTempered;

    #region Headers Actions

    /// <summary>
    /// Only the listed concepts get the full PriceType list. Every other concept, including
    /// LaminateTempered, gets PriceTypeNoProcess.
    /// </summary>
    private IEnumerable<KeyValuePair<int, string>> Data => SaleConcept switch
    {
        SaleConcept.CutToSize or
        SaleConcept.TemplateNotTempered or
        SaleConcept.LaminateNotTempered or
        SaleConcept.LaminateArmored or
        SaleConcept.DuoventNotTempered => Localizer.ToCollection<Support.Enums.PriceType>(),
        _ => Localizer.ToCollection<Support.Enums.PriceTypeNoProcess>()
    };

    /// <summary>
    /// For DisaggregatedMeasureValues, subtype keys 7 and 15 through 19 are removed from the
    /// options. Every other component gets the full list.
    /// </summary>
    private IEnumerable<KeyValuePair<int, string>> Data1 =>
        Settings.Component == Component.DisaggregatedMeasureValues ?
            Localizer.ToCollection<SystemSubType>().Where(i => i.Key is not (7 or 15 or 16 or 17 or 18 or 19)).ToList() :
            Localizer.ToCollection<SystemSubType>();

    /// <summary>
    /// For CutToSize the key is "ButtonAddGlass_Text", otherwise "ButtonAdd_Text". Either one is
    /// formatted with the component's singular name.
    /// </summary>
    private string ButtonAddText => (string)Localizer.Shared[
        $"ButtonAdd{(Settings.Component == Component.CutToSize ? "Glass" : string.Empty)}_Text",
        Settings.Component.Singular(Localizer)]!;

    /// <summary>
    /// The CutToSize tooltip names the lower-cased sale concept. Other components get an article, a
    /// gendered "New" word and the singular name.
    /// </summary>
    private string ButtonAddTooltip => Settings.Component == Component.CutToSize ?
        (string)Localizer.Shared["ButtonAddGlass_Tooltip", SaleConcept.ToString(Localizer).ToLower()]! :
        (string)Localizer.Shared["ButtonAdd_Tooltip",
            Settings.Component.DefiniteArticle(Localizer),
            Localizer.Shared[$"New{(Settings.Component.IsFeminine() ? "-Fem" : string.Empty)}"].Value.ToLower(),
            Settings.Component.Singular(Localizer)]!;

    private async Task OpenBarcodeDialog()
    {
        DialogResult<(char prefix, char sufix, int)?> r = await _barcodeDialog.ShowAsync();

        if (r.Successful)
        {
            // A successful result with no value becomes ('Z', 'Z', -1), so the parent receives
            // (90, 90, -1) after the chars are cast to their character codes.
            var (prefix, suffix, number) = r.Value ?? ('Z', 'Z', -1);

            await OrderScanned.InvokeAsync(((int)prefix, (int)suffix, number));
        }
    }

    private async Task OnSearchQueryChanged(string value)
    {
        _searchTerm = value;

        // The stored filter term is sent along, so the parent always gets the current search and
        // filter pair.
        await Query.InvokeAsync((_searchTerm, _filterTerm));
    }

    private async Task OnFilterStringChanged((string value, bool hide) value)
    {
        // A repeated value sends nothing. A new value is stored, but a query is sent only when
        // hide is true. The panel is closed in every case.
        if (_filterTerm != value.value)
        {
            _filterTerm = value.value;

            if (value.hide)
            {
                await Query.InvokeAsync((_searchTerm, _filterTerm));
            }
        }

        await _optionsPanel.HideAsync();
    }

    #endregion
}
