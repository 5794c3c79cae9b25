/*
 * Shows a paged list of orders to process, sorted by priority from highest down, and opens a
 * details tab for a chosen order. Initialization and each page change call LoadOrders, which
 * fetches nine rows and fills their display text through the localizer. Picking an order looks it
 * up by id in the first of ten held order lists, shows the tab and switches to the details tab.
 */
using Data.Models;
using Data.Utilities;
using Data.Views;
using Data.Views.Base;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Polly;
using WebApp.Components.Order.Process.Tabs;
using WebApp.Models;
using WebApp.Services.Interfaces;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Components.Order.Process;

public partial class ProcessOrdersOriginal : TabComponent<Note, Note>
{
    [Inject]
    private IJSRuntime JsRuntime { get; set; } = default!;

    private PagedResult<OrderProcessView>? _data;

    private int _totalPages = 1;
    /// <summary>
    /// Zero-based; LoadOrders sends it plus one as the page index, so index 0 requests page 1.
    /// </summary>
    private int _currentPageIndex = 0;

    /// <summary>
    /// Ten lists exist from the start, so indexing such as _orders[0] always finds a list.
    /// </summary>
    private readonly List<List<ProcessOrder>> _orders = new()
        {
            new(),
            new(),
            new(),
            new(),
            new(),
            new(),
            new(),
            new(),
            new(),
            new()
        };

    private List<Note>? _notes;

    private string _codeBar = string.Empty;

    private ProcessOrder? _selectedProcessOrder;

    private HxInputText? _inputTextCodeBar;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
    }

    protected override async Task OnInitializedAsync() =>
        await LoadOrders();

    private async Task LoadOrders()
    {
        _data = await DataService.Get<OrderProcessView>(
            sort        : $"{nameof(OrderProcessView.Priority)};DESC", 
            pageSize    : 9, 
            pageIndex   : _currentPageIndex + 1);
        _totalPages = _data.TotalPages;
        // Items may be null, in which case no text fields are filled.
        _data.Items?.ForEach(i =>
        {
            i.DateText = i.Selector("Date",     Loc);
            i.PriorityText = i.Selector(nameof(i.Priority), Loc);
            i.ConceptText = i.Selector("Concept", Loc);
        });
    }

    private async Task OnCurrentPageIndexChanged(int value)
    {
        _currentPageIndex = value;
        await LoadOrders();
    }
    private void OnSelectedProcessOrderChanged(int id)
    {
        // Yields null when no order in the first list has this id, yet the tab still opens.
        _selectedProcessOrder = _orders[0].ToList().FirstOrDefault(i => i.Id == id);
        TabVisible = true;
        OnTabChanged(TabType.ProcessOrdersDetails);
    }

    private async Task OnCodeBarChanged(string codeBar)
    {
        var delay = Task.Delay(1);
        await delay;
    }

    [JSInvokable]
    public async Task OnDetected(string isbn)
    {
        var delay = Task.Delay(1);
        await delay;
    }

    /// <summary>
    /// Throws both when notes are not loaded and when no note has the id, so callers never receive
    /// null.
    /// </summary>
    private Note? GetNoteById(int noteId) =>
        _notes?.FirstOrDefault(i => i.Id == noteId) ?? throw new InvalidOperationException();

    private string? CustomerNamePropertySelector(Note note) =>
        string.Empty;

    private string? PriorityTyPropertySelector(Note note) =>
        note.Priority.To<PriorityType>().ToString(Loc);

    /// <summary>
    /// A missing date becomes DateTime's default value, formatted as a short date in the current
    /// culture.
    /// </summary>
    private string? DatePropertySelector(Note note) =>
        note.Date.GetValueOrDefault().ToString("d");
}
