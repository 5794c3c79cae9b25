/*
 * Generic Blazor grid base that loads a component's records through DataService, shapes them per
 * item type, caches them in _data and serves HxGrid pages from that cache. DataProvider reloads
 * only while _refreshData is true; Save and DeleteItem set it after a successful API call and then
 * call RefreshGrid, so the grid asks again and gets fresh data. UpdateItem, AddToList and brand
 * selection keep a snapshot in _sourceItem, which Save, Compare and Restore check Item against to
 * skip unchanged saves or undo unsaved edits. Page size and grid state are kept in local storage
 * under keys built from Component and the user's role.
 */
using System.Collections;
using Data.Models;
using Data.Models.Base;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using ObjectsComparer;
using WebApp.Models;
using WebApp.Shared.GridTemplates;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Functions;
using WebApp.Support.Functions.Functions;
using Employee = Data.Models.Employee;

namespace WebApp.Support.Components.Base;

public abstract class GridComponent<TItem> : BaseComponent<TItem>
{
    #region Variables

    /// <summary>
    /// Starts true so the first DataProvider call loads from the API; while false, requests are
    /// served from _data.
    /// </summary>
    private bool _refreshData = true;
    /// <summary>
    /// Cached, already shaped rows. It stays null until the first load finishes, and requests that
    /// arrive during that load wait on it.
    /// </summary>
    private List<TItem>? _data;
    /// <summary>
    /// Snapshot of the item under edit, taken when it is opened. Save passes it to HasChanges and
    /// Compare checks against it for brands, so it must be set before Item is edited.
    /// </summary>
    private TItem? _sourceItem;

    /// <summary>
    /// Employees offered when adding a payroll: those without a payroll in the selected period.
    /// </summary>
    protected IEnumerable<Employee>? PayrollEmployees;
    protected HxGrid<TItem>? Grid;
    protected HxModal Modal = null!;
    protected HxModal ModalPreview = null!;
    protected HxModal ModalGlassFittingBrands = null!;
    protected HxModal ModalGlassFittings = null!;
    protected HxModal ModalCustomers = null!;
    protected HxModal ModalEmployees = null!;
    protected HxModal ModalGlassSheets = null!;
    protected HxModal ModalPriority = null!;
    protected HxModal ModalQuantity = null!;
    /// <summary>
    /// File picked for a GlassFitting picture; Save uploads it only when this is set.
    /// </summary>
    protected InputFileChangeEventArgs? FileChangeEventArgs;
    protected GridUserState GridState { get; private set; } = new();
    protected int ItemsPerPage = Functions.Functions.Grid.DefaultItemsPerPage();
    protected UserRole UserRole = UserRole.Unknown;
    protected bool UploadingFile;
    protected string SearchQuery = string.Empty;
    protected GridHeader? GridHeader;

    #endregion Variables

    #region Parameters

    [Parameter] public EventCallback<TItem> ItemSelected { get; set; }
    [Parameter] public EventCallback GlassFittingBrandsChanged { get; set; }
    /// <summary>
    /// Context item passed in by the parent. Depending on the component it is cast to PayrollPeriod
    /// (payroll screens) or Note (order details).
    /// </summary>
    [Parameter] public object? ExternalItemSelected { get; set; }

    #endregion Parameters

    #region Events

    protected override async Task OnInitializedAsync()
    {
        // The role is read first because both local storage keys below are built from it.
        UserRole = (await AuthenticationState).User.GetRole();

        if (Component == Component.Users)
            EditFormAttributes.Add("autocomplete", "off");

        Initialize(UserRole);
        // Restores values saved by OnItemsPerPageChanged and OnGridStateChanged, with defaults
        // when nothing is stored.
        ItemsPerPage = LocalStorage.Get(Component.ItemsPerPage(UserRole), Functions.Functions.Grid.DefaultItemsPerPage());
        GridState = LocalStorage.Get(Component.GridState(UserRole), new GridUserState());
    }

    #endregion Events
    #region Methods

    /// <summary>
    /// Loads employees and, for the selected period, removes those who already have a payroll whose
    /// PayrollPeriodId matches it. Example: employees 1, 2 and 3 with payrolls in the period for 1
    /// and 3 leave only employee 2. Both lists are reloaded from the service on each call.
    /// </summary>
    private async Task GetPayrollEmployees()
    {
        await ListService.GetEmployees(true);

        if (ExternalItemSelected is null)
            PayrollEmployees = ListService.Employees;

        var period = (PayrollPeriod)Convert.ChangeType(ExternalItemSelected, typeof(PayrollPeriod))!;
        await ListService.GetPayrolls(true);
        var payrolls = ListService.Payrolls.Where(i => i.PayrollPeriodId == period.Id);
        // The anonymous pairing keeps each employee with its first matching payroll; only
        // employees with no match survive.
        PayrollEmployees = ListService.Employees.Select(employee =>
            new { employee, found = payrolls.FirstOrDefault(i => i.EmployeeId == employee.Id) }).Where(b => b.found is null).Select(b => b.employee);
    }

    protected async Task RefreshGrid()
    {
        if (Grid is null) return;

        // Makes HxGrid call DataProvider again; the result depends on whether _refreshData was set
        // before this call.
        await Grid.RefreshDataAsync();
    }

    /// <summary>
    /// Grid data callback. On a reload it fetches and shapes data by item type, then either returns
    /// a page at once or stores _data and refreshes the grid. Later calls skip the fetch and only
    /// filter and page the cache.
    /// </summary>
    protected async Task<GridDataProviderResult<TItem>> DataProvider(GridDataProviderRequest<TItem> request)
    {
        if (_refreshData)
        {
            // Cleared before any await, so a request arriving during the load takes the waiting
            // branch instead of starting a second fetch.
            _refreshData = false;

            if (typeof(TItem) == typeof(StatementAmount))
            {
                var notes = await DataService.Get<List<Note>>(Component) ?? new List<Note>();
                var statements = await DataService.Get<List<Statement>>(Component) ?? new List<Statement>();
                var result = new List<StatementAmount>();

                foreach (var note in notes)
                {
                    // Only the column matching the note's payment type gets its amount. When a day
                    // is first seen, the other columns start at -1, and a later note for that day
                    // counts from 0 in place of the -1. Example: a cash note of 100 followed by a
                    // card note of 50 on the same day gives Cash 100, Card 50, Total 150.
                    var orderType = note.PaymentType.ToPaymentType();
                    var found = result.FirstOrDefault(i =>
                        i.Date?.ToShortDateString() == note.Date?.ToShortDateString());

                    if (found is null)
                    {
                        result.Add(new StatementAmount
                        {
                            Date = note.Date,
                            Cash = orderType == PaymentType.Cash ? ValidatedPaymentType(note) : -1,
                            Card = orderType == PaymentType.Card ? ValidatedPaymentType(note) : -1,
                            Platform = orderType == PaymentType.Platform ? ValidatedPaymentType(note) : -1,
                            WireTransfer = orderType == PaymentType.WireTransfer ? ValidatedPaymentType(note) : -1,
                            BankCheck = orderType == PaymentType.BankCheck ? ValidatedPaymentType(note) : -1,
                            Oxxo = orderType == PaymentType.Oxxo ? ValidatedPaymentType(note) : -1,
                            Total = ValidatedPaymentType(note)
                        });
                    }
                    else
                    {
                        var index = result.FindIndex(i => i.Date == found.Date);
                        result[index].Cash += orderType == PaymentType.Cash ? ValidatedPaymentType(note) + (result[index].Cash == -1 ? 1 : 0) : 0;
                        result[index].Card += orderType == PaymentType.Card ? ValidatedPaymentType(note) + (result[index].Card == -1 ? 1 : 0) : 0;
                        result[index].Platform += orderType == PaymentType.Platform ? ValidatedPaymentType(note) + (result[index].Platform == -1 ? 1 : 0) : 0;
                        result[index].WireTransfer += orderType == PaymentType.WireTransfer ? ValidatedPaymentType(note) + (result[index].WireTransfer == -1 ? 1 : 0) : 0;
                        result[index].BankCheck += orderType == PaymentType.BankCheck ? ValidatedPaymentType(note) + (result[index].BankCheck == -1 ? 1 : 0) : 0;
                        result[index].Oxxo += orderType == PaymentType.Oxxo ? ValidatedPaymentType(note) + (result[index].Oxxo == -1 ? 1 : 0) : 0;
                        result[index].Total += ValidatedPaymentType(note);
                    }
                }

                // Statements add to the day's Total only, signed by ValidatedPaymentType. A day
                // with statements but no notes keeps every payment column at -1.
                foreach (var statement in statements)
                {
                    var found = result.FirstOrDefault(i =>
                        i.Date?.ToShortDateString() == statement.Date?.ToShortDateString());

                    if (found is null)
                    {
                        result.Add(new StatementAmount
                        {
                            Date = statement.Date,
                            Cash = -1,
                            Card = -1,
                            Platform = -1,
                            WireTransfer = -1,
                            BankCheck = -1,
                            Oxxo = -1,
                            Total = ValidatedPaymentType(statement)
                        });
                    }
                    else
                    {
                        var index = result.FindIndex(i => i.Date?.ToShortDateString() == found.Date?.ToShortDateString());
                        result[index].Total += ValidatedPaymentType(statement);
                    }
                }

                _data = result.Cast<TItem>().OnlyActive(true).ToList();
                return await Task.FromResult(request.ApplyTo(GridHeader.GetFilteredList(_data?.Cast<StatementAmount>())?.Cast<TItem>()));
            }

            // Notes and statements are merged into one list of pairs; each pair holds a note or a
            // statement, with the other side null.
            if (typeof(TItem) == typeof(ValueTuple<Note, Statement>))
            {
                var notes = await DataService.Get<List<Note>>(Component) ?? new List<Note>();
                var statements = await DataService.Get<List<Statement>>(Component) ?? new List<Statement>();
                var result = notes.Select(i => ValueTuple.Create<Note, Statement>(i, null!)).ToList();
                result.AddRange(statements.Select(i => ValueTuple.Create<Note, Statement>(null!, i)));

                _data = result.Cast<TItem>().OnlyActive(true).ToList();
                return await Task.FromResult(request.ApplyTo(_data));
            }

            // StatementDetails rows are never fetched here; the grid always gets an empty list.
            if (typeof(TItem) == typeof(StatementDetails))
            {
                _data = new List<TItem>();
                return await Task.FromResult(request.ApplyTo(_data));
            }

            // Generic path: one typed list for Component. A null result means the request failed.
            _data = await DataService.Get<List<TItem>>(Component);

            if (_data is null)
            {
                Notification.Show(NotificationType.GetError, Component);
                _data = new List<TItem>();
            }
            else
            {
                // Payrolls are narrowed to the period the parent selected.
                if (typeof(TItem) == typeof(Data.Models.Payroll) && ExternalItemSelected is not null)
                {
                    var period = (PayrollPeriod)Convert.ChangeType(ExternalItemSelected, typeof(PayrollPeriod))!;
                    var result = _data?.Cast<Data.Models.Payroll>().Where(i => i.PayrollPeriodId == period.Id)
                        ?? new List<Data.Models.Payroll>();

                    _data = result.Cast<TItem>().ToList();
                }

                if (typeof(TItem) == typeof(PayrollPeriod))
                {
                    var payrolls = (_data ?? new List<TItem>()).Cast<PayrollPeriod>().ToList();

                    // Each period is stamped with the server date, fetched once per period.
                    foreach (var period in payrolls)
                        period.CurrentDateTime = await DataService.GetDate(Component);

                    _data = payrolls.Cast<TItem>().ToList();
                }

                // Customer report collapses notes to one row per customer: the first note of each
                // CustomerId gets the sum of that customer's totals, with null totals counted as
                // 0. Example: notes for customer 7 with totals 100 and 50 give one row with Total
                // 150.
                if (Component is Component.CustomerReport && _data is not null && _data.Count > 0)
                {
                    var customers = _data.Cast<Note>().DistinctBy(i => i.CustomerId).ToList();

                    foreach (var note in customers)
                        note.Total = _data.Cast<Note>().Where(i => i.CustomerId == note.CustomerId).Sum(i => i.Total ?? 0);

                    _data = customers.Cast<TItem>().ToList();
                }

                if (typeof(TItem) == typeof(OrderGlassFitting) && _data is not null && _data.Count > 0)
                {
                    var result = _data.Cast<OrderGlassFitting>().ToList();
                    // Each order is given its Note from a separate note fetch, matched on NoteId;
                    // orders without a match keep a null Note.
                    var notes = await DataService.Get<List<Note>>(Component) ?? new List<Note>();

                    foreach (var order in result)
                        order.Note = notes.FirstOrDefault(i => i.Id == order.NoteId);

                    _data = result.Cast<TItem>().ToList();
                }

                if (typeof(TItem) == typeof(StatementDetails))
                {
                    _data = new List<TItem>();
                    return await Task.FromResult(request.ApplyTo(_data));
                }

                // The user named "administrator" is never listed.
                if (typeof(TItem) == typeof(User))
                    _data = _data?.Cast<User>().Where(i => i.Username != "administrator").Cast<TItem>().ToList();

                if (typeof(TItem) == typeof(OrderGlassFitting))
                {
                    // In the order details view only orders of the parent's Note are kept, and
                    // only when ExternalItemSelected is exactly a Note.
                    if (Component is Component.GlassFittingOrdersDetails && ExternalItemSelected is not null && ExternalItemSelected.GetType() == typeof(Note) && _data is not null)
                    {
                        var note = (Note)Convert.ChangeType(ExternalItemSelected, typeof(Note))!;
                        _data = ((_data.Cast<OrderGlassFitting>().Where(i => i.NoteId == note.Id)).Cast<TItem>()).ToList();
                    }

                    _data = (_data?.Cast<TItem>() ?? Array.Empty<TItem>()).OnlyActive(true).ToList();
                    return await Task.FromResult(request.ApplyTo(GridHeader.GetFilteredList(_data?.Cast<IOrderModel>())?.Cast<TItem>()));
                }
            }

            _data = (_data?.Cast<TItem>() ?? Array.Empty<TItem>()).OnlyActive(true).ToList();
            _data = _data.OnlyActive(IsSalesControl).ToList();
            // The grid request this triggers finds _refreshData false and is answered from _data
            // by the filtering code below.
            await RefreshGrid();
        }
        else
        {
            // Polls every millisecond until the loading call has stored _data.
            while (_data is null)
                await Task.Delay(1);
        }

        // Each row type is filtered through its own interface: StatementAmount directly, orders as
        // IOrderModel, note and statement pairs not at all, and every other TItem must be castable
        // to IDatabaseModel.
        if (typeof(TItem) == typeof(StatementAmount)) return await Task.FromResult(request.ApplyTo(GridHeader.GetFilteredList(_data?.Cast<StatementAmount>())?.Cast<TItem>()));
        if (typeof(TItem) == typeof(ValueTuple<Note, Statement>)) return await Task.FromResult(request.ApplyTo(_data));

        if (typeof(TItem) == typeof(OrderGlassFitting))
        {
            // Same parent-note filter as on load, reapplied to the cache on each request.
            if (Component is Component.GlassFittingOrdersDetails && ExternalItemSelected is not null && ExternalItemSelected.GetType() == typeof(Note) && _data is not null)
            {
                var note = (Note)Convert.ChangeType(ExternalItemSelected, typeof(Note))!;
                _data = ((_data.Cast<OrderGlassFitting>().Where(i => i.NoteId == note.Id)).Cast<TItem>()).ToList();
            }

            return await Task.FromResult(request.ApplyTo(GridHeader.GetFilteredList(_data?.Cast<IOrderModel>())?.Cast<TItem>()));
        }

        return await Task.FromResult(request.ApplyTo(GridHeader.GetFilteredList(_data?.Cast<IDatabaseModel>())?.Cast<TItem>()));
    }

    protected void OnItemsPerPageChanged(int value)
    {
        ItemsPerPage = value;
        // Stored under a key per component and role, which OnInitializedAsync reads back.
        LocalStorage.Set(Component.ItemsPerPage(UserRole), value);
    }

    protected void OnGridStateChanged(GridUserState value)
    {
        GridState = value;
        LocalStorage.Set(Component.GridState(UserRole), value);
    }

    /// <summary>
    /// Only writes the item to the console after a 1 ms delay.
    /// </summary>
    protected async Task PrintItem(TItem item)
    {
        await Task.Delay(1);
        Console.WriteLine($"Printing... {item}");
    }

    protected async Task UpdateItem(TItem item)
    {
        // ShouldCall is false while the item loads and the modal opens, and set back to true
        // before the rerender.
        ShouldCall = false;
        // The record is fetched again by id, so the form edits the server copy and not the grid
        // row.
        Item = await DataService.Get<TItem>(Component, item.GetId());

        if (Item is null)
        {
            Notification.Show(NotificationType.GetError, Component);
            return;
        }

        Item = Item.InactiveForeignKey();
        // The snapshot is taken after InactiveForeignKey, so Save's HasChanges compares against
        // the adjusted item.
        _sourceItem = Item.DeepCopy();
        await OpenModal(ModalType.Update);
        ShouldCall = true;
        StateHasChanged();
    }

    /// <summary>
    /// Calls API and deletes item by its id
    /// </summary>
    protected async Task DeleteItem(TItem item)
    {
        ShouldCall = false;
        ModalDialogType = ModalDialogType.Delete;
        Item = item;

        // A brand with Id 0 is the unsaved row added by AddToList; it is dropped from the cache
        // without confirmation or an API call.
        if (typeof(TItem) == typeof(GlassFittingBrand) && ((GlassFittingBrand)Convert.ChangeType(item, typeof(GlassFittingBrand))).Id == 0)
        {
            _data?.Remove(Item);
            await RefreshGrid();
            return;
        }

        // The edit modal is made transparent while the confirmation dialog is open and restored
        // afterwards, whatever the outcome.
        ModalCss = "opacity-0";
        var result = await ModalDialog.ShowAsync();

        if (result.Successful)
        {
            var id = item.GetId();
            var deleted = await DataService.Delete<TItem>(Component, id);

            if (deleted)
            {
                Notification.Show(NotificationType.DeleteSuccess, Component);
                // The reload flag is set before RefreshGrid so the grid fetches the list without
                // the deleted item.
                _refreshData = true;
                Item = default;
                await RefreshGrid();

                // The parent is told that the brand list changed so it can reload its copy.
                if (typeof(TItem) == typeof(GlassFittingBrand))
                    await GlassFittingBrandsChanged.InvokeAsync();
            }
        }

        ModalCss = "opacity-100";
        ModalDialogType = Enums.ModalDialogType.Unknown;
        ShouldCall = true;
        StateHasChanged();
    }

    /// <summary>
    /// Handles the selected grid item according to its type
    /// </summary>
    protected async Task SelectedDataItemChanged(TItem item)
    {
        if (item is null)
            return;

        // The type is kept for the Convert.ChangeType call that builds the brand snapshot.
        var type = typeof(TItem);

        switch (item)
        {
            // In sales control a fitting is handed to the parent; otherwise it opens in the
            // preview modal.
            case GlassFitting:
            {
                if (IsSalesControl)
                {
                    await ItemSelected.InvokeAsync(item);
                    break;
                }

                Item = item;
                await ModalPreview.ShowAsync();
                break;
            }

            case GlassFittingBrand glassFittingBrand:
            {
                // Before switching rows, unsaved edits to the previous brand are undone so they
                // don't stay in the grid.
                if (!Compare())
                    Restore();

                Item = item;
                // The snapshot is a new object with Id, Name and IsActive copied, so later edits
                // to Item don't change it.
                GlassFittingBrand brand = new()
                {
                    Id = glassFittingBrand.Id,
                    Name = glassFittingBrand.Name,
                    IsActive = glassFittingBrand.IsActive
                };

                _sourceItem = (TItem)Convert.ChangeType(brand, type);
                break;
            }

            case PayrollPeriod period:
            {
                // Inactive periods can't be selected.
                if (!period.IsActive)
                    break;

                await ItemSelected.InvokeAsync(item);
                break;
            }

            case Note note:
            {
                // Notes are handled only in the all-orders view (passed to the parent) and the
                // sales list (navigates to the edit page with the note id in the query); any other
                // component throws.
                switch (Component)
                {
                    case Component.GlassFittingOrdersAll:
                    {
                        await ItemSelected.InvokeAsync(item);
                        break;
                    }

                    case Component.SaleAll:
                    {
                        var uri = $"{NavigationPath.SaleEdit.ToUrl()}?id={note.Id}";
                        NavigationManager.NavigateTo(uri);
                        break;
                    }

                    default:
                        throw new ArgumentOutOfRangeException();
                }

                break;
            }

            case OrderGlassFitting order:
            {
                Item = item;
                await ModalPreview.ShowAsync();
                break;
            }

            case StatementAmount:
            {
                Item = item;
                await ItemSelected.InvokeAsync(item);
                break;
            }
        }
    }

    /// <summary>
    /// Signed amount a note or statement adds to a statement row. For a note: Total when Balance
    /// equals Total, otherwise Balance when it isn't 0, otherwise Advance. Examples: Total 500,
    /// Balance 500 gives 500; Balance 200 gives 200; Balance 0 with Advance 300 gives 300. A
    /// statement gives its Total, negated when its concept is a cost, so a cost of 80 gives -80.
    /// Any other type throws.
    /// </summary>
    private static float ValidatedPaymentType(object value)
    {
        return value switch
        {
            Note order => order.Balance != order.Total ? order.Balance != 0 ? order.Balance ?? 0 : order.Advance ?? 0 : order.Total ?? 0,
            Statement statement => (statement.Total ?? 0) * (statement.Concept.ToProfitConceptType() == ProfitConceptType.Cost ? -1 : 1),
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }

    protected async Task OnListChanged(string value)
    {
        // Refreshing without setting _refreshData re-runs DataProvider on the cached rows.
        SearchQuery = value;
        await RefreshGrid();
    }

    /// <summary>
    /// Shows modal with respective ModalType Add or Update, and if it is payroll initialize period id property
    /// </summary>
    protected async Task OpenModal(ModalType modalType)
    {
        ModalType = modalType;

        // New items start from EntityDefaults stamped with the server date.
        if (modalType is ModalType.Add)
        {
            var dateTime = await DataService.GetDate(Component);
            Item = Functions.Functions.DatabaseModel.EntityDefaults<TItem>(dateTime, default);

            if (typeof(TItem) == typeof(Data.Models.Payroll))
            {
                // New payrolls belong to the period the parent selected, and the employee list
                // drops those already paid in it.
                var payroll = (Data.Models.Payroll)Convert.ChangeType(Item, typeof(Data.Models.Payroll))!;
                var period = (PayrollPeriod)Convert.ChangeType(ExternalItemSelected, typeof(PayrollPeriod))!;
                payroll.PayrollPeriodId = period.Id;
                await GetPayrollEmployees();
            }

            if (typeof(TItem) == typeof(ProcessError))
            {
                var processError = (ProcessError)Convert.ChangeType(Item, typeof(ProcessError))!;
                // Process errors get the server date, fetched again here.
                processError.Date = await DataService.GetDate(Component);
                Item = (TItem)Convert.ChangeType(processError, typeof(TItem));
            }
        }

        // Users run through EntityDefaults both when added and when updated, using the current
        // Item.
        if (typeof(TItem) == typeof(User))
        {
            var dateTime = await DataService.GetDate(Component);
            Item = Functions.Functions.DatabaseModel.EntityDefaults(dateTime, Item);
        }

        // Lookup lists the form needs are reloaded before the modal opens, so its selects are
        // filled when shown.
        switch (Component)
        {
            case Component.GlassFittings:
            {
                await ListService.GetGlassFittingBrands(true);
                await ListService.GetGlassFittingColor(true);
                break;
            }

            case Component.GlassFittingPrices:
            case Component.MissingGlassFittings:
            {
                await ListService.GetGlassFittings(true);
                await ListService.GetSuppliers(true);
                break;
            }

            case Component.GlassSheets:
            {
                await ListService.GetGlassTypes(true);
                await ListService.GetThicknesses(true);
                break;
            }

            case Component.TemperedPrices:
            {
                // Thicknesses are limited to the item's current glass type.
                var price = (TemperedPrice)Convert.ChangeType(Item, typeof(TemperedPrice));
                await ListService.GetThicknesses(true, price!.GlassSpecs.GlassTypeId);
                break;
            }

            case Component.ProcessErrorReport:
            {
                await ListService.GetEmployees(true);
                break;
            }
        }

        await Modal.ShowAsync();
    }

    /// <summary>
    /// Shows modal component with respective ModalComponentType
    /// </summary>
    protected async Task OpenModal(ModalComponentType modalComponentType)
    {
        switch (modalComponentType)
        {
            case ModalComponentType.Customers:
                await ModalCustomers.ShowAsync();
                break;

            case ModalComponentType.Employees:
                await ModalEmployees.ShowAsync();
                break;

            case ModalComponentType.GlassFittings:
                await ModalGlassFittings.ShowAsync();
                break;

            case ModalComponentType.GlassSheets:
                await ModalGlassSheets.ShowAsync();
                break;

            case ModalComponentType.Priority:
                await ModalPriority.ShowAsync();
                break;

            case ModalComponentType.Quantity:
                await ModalQuantity.ShowAsync();
                break;

            // Modal types without a case here throw.
            default:
                throw new ArgumentOutOfRangeException(nameof(modalComponentType), modalComponentType, null);
        }
    }

    /// <summary>
    /// Calls POST or PUT api from API and save item, then hides modal component
    /// </summary>
    protected async Task Save()
    {
        // ShouldCall is false during the save and set back at the end, on every path.
        ShouldCall = false;
        bool showAlert = false, showError = false, warning = false;

        // Brands are edited inline in the grid: a save happens only when Compare finds a change,
        // Id 0 means POST and any other id means PUT, and the modal is not hidden.
        if (typeof(TItem) == typeof(GlassFittingBrand))
        {
            if (!Compare())
            {
                if (Item.GetId() == 0)
                {
                    ModalType = ModalType.Add;
                    showAlert = await DataService.Post(Component, Item) is not null;
                    showError = !showAlert;
                }
                else
                {
                    ModalType = ModalType.Update;
                    showAlert = await DataService.Put(Component, Item);
                    showError = !showAlert;
                }

                // The parent is notified after any attempted brand save, even a failed one.
                await GlassFittingBrandsChanged.InvokeAsync();
            }
        }
        else
        {
            if (ModalType is ModalType.Add)
            {
                if (typeof(TItem) == typeof(ValueTuple<Note, Statement>))
                {
                    // For a note and statement pair only the statement part is posted.
                    var payment = (ValueTuple<Note, Statement>)Convert.ChangeType(Item, typeof(ValueTuple<Note, Statement>))!;
                    showAlert = await DataService.Post(Component, payment.Item2) is not null;
                    showError = !showAlert;
                }
                else if (typeof(TItem) == typeof(TemperedPrice))
                {
                    var tempered = (TemperedPrice)Convert.ChangeType(Item, typeof(TemperedPrice))!;
                    // An existing price with the same glass type, thickness and Type blocks the
                    // add and shows a warning instead.
                    warning = _data?.Cast<TemperedPrice>().FirstOrDefault(s => s.GlassSpecs.GlassTypeId == tempered.GlassSpecs.GlassTypeId
                                                                                     && s.GlassSpecs.ThicknessId == tempered.GlassSpecs.ThicknessId
                                                                                     && s.Type == tempered.Type) is not null;

                    if (!warning)
                    {
                        await ListService.GetGlassSpecs(true);

                        var specs = ListService.GlassSpecs.FirstOrDefault(id
                            => id.GlassTypeId == tempered.GlassSpecs.GlassTypeId
                               && id.ThicknessId == tempered.GlassSpecs.ThicknessId);

                        // Glass specs are looked up by glass type and thickness; -1 is sent when
                        // no spec matches.
                        tempered.GlassSpecsId = specs?.Id ?? -1;
                        var result = await DataService.Post(Component, tempered);
                        showAlert = result is not null;
                        showError = !showAlert;
                    }
                    else
                        Notification.Show(NotificationType.AddWarning, Component);
                }
                else
                {
                    var post = await DataService.Post(Component, Item);
                    showAlert = post is not null;
                    showError = !showAlert;

                    // A new fitting's picture is uploaded after the POST because the upload needs
                    // the id the server returned, and a PUT then stores the picture.
                    if (typeof(TItem) == typeof(GlassFitting) && post is not null && FileChangeEventArgs is not null)
                    {
                        UploadingFile = true;
                        var glassFitting = (GlassFitting)Convert.ChangeType(post, typeof(GlassFitting))!;
                        glassFitting.Picture = await FirebaseService.UploadPicture(FileChangeEventArgs, glassFitting.Id);
                        UploadingFile = false;
                        showAlert = await DataService.Put(Component, glassFitting);
                        showError = !showAlert;
                    }
                }
            }
            else
            {
                // When updating, the picture is uploaded first, so the PUT below carries it.
                if (typeof(TItem) == typeof(GlassFitting) && FileChangeEventArgs is not null)
                {
                    UploadingFile = true;
                    var getFitting = (GlassFitting)Convert.ChangeType(Item, typeof(GlassFitting))!;
                    getFitting.Picture = await FirebaseService.UploadPicture(FileChangeEventArgs, getFitting.Id);
                    Item = (TItem)Convert.ChangeType(getFitting, typeof(TItem));
                    UploadingFile = false;
                }

                if (typeof(TItem) == typeof(TemperedPrice))
                {
                    var tempered = (TemperedPrice)Convert.ChangeType(Item, typeof(TemperedPrice))!;
                    // Same duplicate check as on add, except the price itself is ignored.
                    warning = _data?.Cast<TemperedPrice>().FirstOrDefault(
                        s => s.GlassSpecs.GlassTypeId == tempered.GlassSpecs.GlassTypeId
                             && s.GlassSpecs.ThicknessId == tempered.GlassSpecs.ThicknessId
                             && s.Type == tempered.Type
                             && s.Id != tempered.Id) is not null;

                    // On a clash the Type reverts to the cached value (-1 when not cached) and the
                    // save goes ahead, so the message becomes EditWarning.
                    if (warning)
                        tempered.Type = _data?.Cast<TemperedPrice>().FirstOrDefault(ctx => ctx.Id == tempered.Id)?.Type ?? -1;
                    else
                    {
                        await ListService.GetGlassSpecs(true);
                        var specs = ListService.GlassSpecs.FirstOrDefault(cxt => cxt.GlassTypeId == tempered.GlassSpecs.GlassTypeId
                            && cxt.ThicknessId == tempered.GlassSpecs.ThicknessId);
                        tempered.GlassSpecsId = specs?.Id ?? -1;
                    }

                    Item = (TItem)Convert.ChangeType(tempered, typeof(TItem));
                }

                // PUT runs only when Item differs from the snapshot from UpdateItem; an unchanged
                // item shows neither success nor error.
                if (_sourceItem.HasChanges(Item))
                {
                    showAlert = await DataService.Put(Component, Item);
                    showError = !showAlert;
                }
            }

            // The modal closes whether or not the save succeeded.
            await Modal.HideAsync();
        }

        if (showAlert)
        {
            // Add with success gives AddSuccess, since an add with a warning never posts. Update
            // with success gives EditWarning when the Type was reverted, otherwise EditSuccess.
            var type = ModalType is ModalType.Add ? warning ? NotificationType.AddWarning : NotificationType.AddSuccess : warning ? NotificationType.EditWarning : NotificationType.EditSuccess;
            Notification.Show(type, Component);
            // Setting the reload flag before RefreshGrid makes the grid fetch the saved data.
            _refreshData = true;
            await RefreshGrid();
        }

        if (showError)
        {
            var type = ModalType is ModalType.Add ? NotificationType.AddError : NotificationType.EditError;
            Notification.Show(type, Component);
        }

        ShouldCall = true;
        StateHasChanged();
    }

    /// <summary>
    /// Calls API and calls EntityDefaults to leave item clear
    /// </summary>
    protected async Task Clear()
    {
        ModalDialogType = ModalDialogType.Clear;
        ModalCss = "opacity-0";
        var result = await ModalDialog.ShowAsync();

        if (result.Successful)
        {
            var dateTime = await DataService.GetDate(Component);
            // On confirmation the form's item is reset from EntityDefaults with the server date;
            // nothing is sent until Save.
            Item = Functions.Functions.DatabaseModel.EntityDefaults(dateTime, Item);
        }

        ModalDialogType = Enums.ModalDialogType.Unknown;
        ModalCss = "opacity-100";
    }

    protected async Task OnGlassTypeChanged(int? value)
    {
        if (typeof(TItem) == typeof(TemperedPrice))
        {
            var tempered = (TemperedPrice)Convert.ChangeType(Item, typeof(TemperedPrice))!;
            tempered.GlassSpecs.GlassTypeId = value;
            // Thickness is cleared because the old one may not belong to the new glass type, and
            // the list is reloaded for that type.
            tempered.GlassSpecs.ThicknessId = default;
            await ListService.GetThicknesses(true, value);
            Item = (TItem)Convert.ChangeType(tempered, typeof(TItem));
        }
    }

    protected void OnPropertyValueChanged(PropertyType propertyType, object? value)
    {
        if (typeof(TItem) == typeof(Data.Models.Payroll))
        {
            var getPayroll = (Data.Models.Payroll)Convert.ChangeType(Item, typeof(Data.Models.Payroll))!;
            var propertyName = propertyType.Name();
            // The key is the property name without its first seven characters, the length of
            // "Payroll". Example: a name "PayrollAb" gives key "Ab". Names shorter than seven
            // characters make Substring throw.
            var abbreviation = propertyName.Substring("Payroll".Length, propertyName.Length - "Payroll".Length);
            // A null value is stored as 0, and Calculate then updates the derived amounts.
            getPayroll[abbreviation] = value ?? 0d;

            getPayroll.Calculate();
            Item = (TItem)Convert.ChangeType(getPayroll, typeof(TItem));
        }
    }

    /// <summary>
    /// Calls print api from API and prints grid data
    /// </summary>
    protected async Task PrintPdf()
    {
        // Starts from the whole cache; some components narrow it to one date below.
        var items = _data;
        var args = new List<object?>();

        switch (Component)
        {
            case Component.PayrollDetails:

                // The header is the period's date range, or the localized "Complete" text without
                // a period.
                if (ExternalItemSelected is not null)
                {
                    var period = (PayrollPeriod)Convert.ChangeType(ExternalItemSelected, typeof(PayrollPeriod))!;
                    args.Add($"{period.StartDate:d} - {period.EndDate:d}");
                }
                else
                    args.Add(Loc.Shared["Complete"]);

                break;

            case Component.MissingGlassFittings:
            {
                // Cancelling the date dialog stops printing without a message.
                var result = await DateDialog.ShowAsync();

                if (!result.Successful)
                    return;

                // Dates are compared as short date strings, so the time of day is ignored.
                items = _data?.Cast<MissingGlassFitting>().Where(i => $"{i.Date:d}" == $"{result.Value:d}").Cast<TItem>().ToList();

                if (items?.Count == 0)
                {
                    Notification.Show(NotificationType.PrintWarning, Component);
                    return;
                }

                break;
            }

            case Component.GlassFittingReport:
            {
                var result = await DateDialog.ShowAsync();

                if (!result.Successful)
                    return;

                // The note date decides the day, and the chosen date goes to the PDF as an
                // argument.
                items = _data?.Cast<OrderGlassFitting>().Where(i => $"{i.Note!.Date:d}" == $"{result.Value:d}").Cast<TItem>().ToList();
                args.Add($"{result.Value:d}");

                if (items?.Count == 0)
                {
                    Notification.Show(NotificationType.PrintWarning, Component);
                    return;
                }

                break;
            }
        }

        // Other components and an unloaded cache end here, with the same warning when there is
        // nothing to print.
        if (items is null || items.Count == 0)
        {
            Notification.Show(NotificationType.PrintWarning, Component);
            return;
        }

        await PdfService.Print(Component, items, null, args.ToArray());
    }

    /// <summary>
    /// Adds one blank brand row with Id 0 for inline entry, or reuses the one already there, so
    /// there is at most one unsaved row. It is selected with a snapshot copied from its fields, so
    /// Save and Compare treat it like any edited brand.
    /// </summary>
    protected async Task AddToList()
    {
        var list = _data?.Cast<GlassFittingBrand>().ToList() ?? new List<GlassFittingBrand>();
        var item = list.FirstOrDefault(i => i.Id == 0);

        if (item is null)
        {
            list.Add(Functions.Functions.DatabaseModel.EntityDefaults<GlassFittingBrand>(await DataService.GetDate(Component), null));
            _data = list.Cast<TItem>().ToList();
            // The grid is refreshed without _refreshData, so it shows the cache with the new row.
            await RefreshGrid();
        }

        var getBrand = list.FirstOrDefault(i => i.Id == 0);
        Item = (TItem)Convert.ChangeType(getBrand, typeof(TItem))!;
        _sourceItem = getBrand is not null ? (TItem)Convert.ChangeType(new GlassFittingBrand
        {
            Id = getBrand.Id,
            Name = getBrand.Name,
            IsActive = getBrand.IsActive
        }, typeof(TItem)) : default;
    }

    /// <summary>
    /// True when the brand matches its snapshot. Both null count as unchanged and one null as
    /// changed. An empty name counts as unchanged only for a new brand with Id 0, so an untouched
    /// blank row is never posted. Otherwise ObjectsComparer compares the two objects' values.
    /// </summary>
    private bool Compare()
    {
        if (Item is null || _sourceItem is null)
            return Item is null && _sourceItem is null;

        var getItem = (GlassFittingBrand)Convert.ChangeType(Item, typeof(GlassFittingBrand))!;

        if (string.IsNullOrEmpty(getItem.Name))
            return getItem.Id == 0;

        return new Comparer<GlassFittingBrand>().Compare(getItem, (GlassFittingBrand)Convert.ChangeType(_sourceItem, typeof(GlassFittingBrand))!);
    }

    /// <summary>
    /// Copies Name and IsActive from the snapshot back into the edited brand. It does nothing
    /// without both objects.
    /// </summary>
    private void Restore()
    {
        if (Item is null || _sourceItem is null)
            return;

        var getItem = (GlassFittingBrand)Convert.ChangeType(Item, typeof(GlassFittingBrand))!;
        var sourceItem = (GlassFittingBrand)Convert.ChangeType(_sourceItem, typeof(GlassFittingBrand))!;
        getItem.Name = sourceItem.Name;
        getItem.IsActive = sourceItem.IsActive;
        Item = (TItem)Convert.ChangeType(getItem, typeof(TItem));
    }

    #endregion Methods
}
