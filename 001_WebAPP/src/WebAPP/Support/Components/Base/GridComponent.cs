/*
 * Backs grid pages that work with a view type and a model type. A server-paged grid of views gets
 * its rows from ViewDataProvider. A client-side grid of models gets the full list from
 * ModelDataProvider and pages it in memory. Row actions load a model by the view's Id(), keep a
 * clone as a snapshot, and send a Put only when ObjectsComparer finds the edited model differs
 * from it. Page size, column state and saved filters live in local storage under keys built from
 * the component and the user's role. The last request and results are kept so PrintPdf can print
 * either the shown page or every filtered row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BlazorDownloadFile;
using Havit.Blazor.Components.Web.Bootstrap;
using ObjectsComparer;
using Data.Models;
using Data.Models.Base;
using Data.Utilities;
using Data.Views.Base;
using Data.Views;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using WebApp.Services.Pdf;
using WebApp.Shared.GridTemplates;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using Convert = System.Convert;

namespace WebApp.Support.Components.Base;

/// <summary>
/// TView is the row type of the server-paged grid, and TModel is the type that edits, deletes and
/// the client-side grid work on. A view row is mapped to its model through its Id().
/// </summary>
public abstract class GridComponent<TView, TModel> : BaseComponent<TView, TModel>
{
    protected GridHeader GridHeader = null!;
    /// <summary>
    /// Clone of ModelItem, taken when an item is loaded for editing or restoring. Save and
    /// RestoreItem compare against it to decide whether a Put is needed.
    /// </summary>
    private TModel _sourceItem = default!;

    [Parameter]
    public EventCallback<TView> ItemSelected { get; set; }

    /// <summary>
    /// Value handed in by the parent. Its expected type depends on the component: a PayrollPeriod
    /// for payrolls, a Note for glass fitting order details, or a boxed int that picks the filter
    /// in ModelDataProvider.
    /// </summary>
    [Parameter]
    public object? ExternalItemSelected { get; set; }

    protected HxGrid<TView>? Grid = null!;
    protected HxGrid<TModel>? GridModel = null!;
    protected HxModal Modal = null!;
    protected HxModal ModalPreview = null!;
    protected HxModal ModalGlassFittings = null!;
    protected HxModal ModalCustomers = null!;
    protected HxModal ModalEmployees = null!;
    protected HxModal ModalGlassSheets = null!;
    protected HxModal ModalExtras = null!;
    protected HxModal ModalQuickView = null!;
    protected HxModal ModalGlassFittingQuickView = null!;
    protected HxModal ModalGlassSheetQuickView = null!;
    protected GridUserState GridState { get; private set; } = new();
    /// <summary>
    /// Only the first ViewDataProvider call seeds Query from the stored filters; later calls keep
    /// whatever OnQueryChanged set.
    /// </summary>
    private bool _firstRequest = true;
    /// <summary>
    /// Last page returned by the server, used for TotalCount and by PrintPdf's page option.
    /// </summary>
    private PagedResult<TView>? _pagedResult;
    /// <summary>
    /// Last request from the view grid; PrintPdf reruns it with the total count as page size.
    /// </summary>
    private GridDataProviderRequest<TView> _gridDataProviderRequest = null!;
    // A client-side grid's rows and its shown page, for PrintPdf.
    private List<TModel>? _modelItems;
    private List<TModel>? _modelPage;
    /// <summary>
    /// Starts at the first allowed page size and is replaced in OnInitializedAsync by the stored
    /// value.
    /// </summary>
    protected int ItemsPerPage = Constants.ItemsPerPage[0];
    /// <summary>
    /// Prefix and field filters sent with every server request; both stay empty until the first
    /// request or a query change.
    /// </summary>
    protected (string Prefix, string Fields) Query = (string.Empty, string.Empty);

    protected InputFileChangeEventArgs FileChangeEventArgs = null!;
    /// <summary>
    /// True only while a glass fitting picture is being uploaded in Save.
    /// </summary>
    protected bool UploadingFile = false;

    /// <summary>
    /// Employees offered when a payroll is added, filled by GetPayrollEmployees.
    /// </summary>
    protected IEnumerable<Employee>? PayrollEmployees;
    /// <summary>
    /// Grand total for the customer and glass fitting report components, read from the "/total"
    /// endpoint each time their grid loads.
    /// </summary>
    protected float TotalReport = 0;

    protected override async Task OnInitializedAsync()
    {
        // The role is read from the signed-in user and passed to Initialize before any storage key
        // is built, since both keys below combine Settings.Component with Settings.UserRole.
        var authenticationState = await AuthenticationState;
        var user = authenticationState.User;
        var role = user.GetRole();

        Initialize(role);

        if (Settings.Component == Component.Users)
            EditFormAttributes.Add("autocomplete", "off");

        // Missing entries fall back to the first page size and a fresh GridUserState, so a first
        // visit starts from defaults.
        ItemsPerPage = LocalStorage.Get(Settings.Component.ItemsPerPage(Settings.UserRole), Constants.ItemsPerPage[0]);
        GridState = LocalStorage.Get(Settings.Component.GridState(Settings.UserRole), new GridUserState());
    }

    /// <summary>
    /// Builds the list of employees that have no payroll yet in the period passed as
    /// ExternalItemSelected. For example, with employees A and B and a payroll for A in that
    /// period, only B remains. The result is a deferred LINQ query over the lists read here and is
    /// evaluated when the modal enumerates it.
    /// </summary>
    private async Task GetPayrollEmployees()
    {
        await ListService.GetEmployees(true, false);

        if (ExternalItemSelected == null)
            PayrollEmployees = ListService.Employees;

        var period = (PayrollPeriod)Convert.ChangeType(ExternalItemSelected, typeof(PayrollPeriod))!;

        await ListService.GetPayrolls(true, false);
        // Only payrolls of the selected period count.
        var payrolls = ListService.Payrolls.Where(i => i.PayrollPeriodId == period.Id);

        // Each employee is paired with its first payroll in the period and kept only when none was
        // found.
        PayrollEmployees = ListService.Employees
            .Select(employee => new
            {
                employee,
                found = payrolls.FirstOrDefault(i => i.EmployeeId == employee.Id)
            })
            .Where(b => b.found is null)
            .Select(b => b.employee);
    }

    protected async Task RefreshGrid()
    {
        // Does nothing before the grid reference is set; otherwise HxGrid calls its data provider
        // again, which reruns ViewDataProvider with the current Query.
        if (Grid is null) return;
        await Grid!.RefreshDataAsync();
    }

    /// <summary>
    /// Data provider for the server-paged grid. It stores the request and the page it receives so
    /// PrintPdf can reuse them. For the two report components it also refreshes TotalReport.
    /// </summary>
    protected async Task<GridDataProviderResult<TView>> ViewDataProvider(GridDataProviderRequest<TView> request)
    {
        if(_firstRequest)
        {
            _firstRequest = false;
            // The stored filter model is turned into the field string for this component and
            // display mode; the prefix starts empty.
            var filters = LocalStorage.Get(Settings.Component.GridFilters(Settings.UserRole), new WebApp.Models.FilterModel());
            Query = (string.Empty, filters.FilterString(Settings.Component, DisplayMode));
        }

        // In the minimal (picker) mode for employees, the role filter is appended to the current
        // fields for this request. With Unknown or Operation, the fields are sent as they are.
        var requestQuery = Query;
        if (Settings.Component == Component.Employees && Settings.DisplayMode == ComponentDisplayMode.Minimal)
        {
            var query = Query.Fields;

            switch (Settings.UserRole)
            {
                case UserRole.Administration:
                    query = Query.Fields + "Role:0_1_2_3_4";
                    break;
                case UserRole.Sales:
                    query = Query.Fields + "Role:1";
                    break;
                case UserRole.Accounting:
                    query = Query.Fields + "Role:1_2";
                    break;
                case UserRole.Warehouse:
                    query = Query.Fields + "Role:3";
                    break;
                case UserRole.Unknown:
                case UserRole.Operation:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(Settings.UserRole), Settings.UserRole, null);
            }

            // Query itself is kept, so every request appends the role filter once. For example,
            // Sales gives "Role:1" on each call.
            requestQuery = (Query.Prefix, query);
        }

        // Kept before the call so PrintPdf can repeat the same sort and paging request.
        _gridDataProviderRequest = request;
        _pagedResult = await DataService.Get<TView>(request, ItemsPerPage, requestQuery);

        switch (Settings.Component)
        {
            case Component.CustomerReport:
                // The total is requested with a fixed sort "Id;DESC", page size 10 and page 1,
                // using Query without any employee role filter. The first row's Total is taken,
                // and no row or a null list gives 0.
                var customerReportResult = await DataService.Get<TotalView, CustomerReportView>("Id;DESC", 10, 1, Query, "/total");
                TotalReport = customerReportResult.Items?.FirstOrDefault()?.Total ?? 0;
                // StateHasChanged re-renders the component so the new TotalReport appears; the
                // grid's own rows come from the returned result.
                StateHasChanged();
                break;
            case Component.GlassFittingReport:
                var glassFittingReportResult = await DataService.Get<TotalView, GlassFittingReportView>("Id;DESC", 10, 1, Query, "/total");
                TotalReport = glassFittingReportResult.Items?.FirstOrDefault()?.Total ?? 0;
                StateHasChanged();
                break;
            default:
                break;
        }

        return new GridDataProviderResult<TView>
        {
            Data = _pagedResult!.Items!,
            TotalCount = _pagedResult!.TotalItems
        };
    }

    /// <summary>
    /// Data provider for the client-side grid. It loads the whole list for TModel, narrows it for a
    /// few components, then lets the request apply sorting and paging in memory.
    /// </summary>
    protected async Task<GridDataProviderResult<TModel>> ModelDataProvider(GridDataProviderRequest<TModel> request)
    {
        List<TModel> items;

        if (Settings.Component == Component.GlassFittingOrdersDetails && typeof(TView) == typeof(Note))
        {
            // Glass fitting order details come from the selected Note rather than the server. With
            // no Note or no order list, this throws InvalidOperationException.
            var fittings = ((Note?)ExternalItemSelected)?.GlassFittingOrders ?? throw new InvalidOperationException();
            // RemoveAll works on the Note's own list, so inactive orders are also dropped from the
            // object the parent passed in.
            fittings.RemoveAll(i => !i.IsActive);
            items = fittings.Cast<TModel>().ToList();
        }
        else if (Settings.Component == Component.MaquilaPrices && typeof(TModel) == typeof(MaquilaProcess))
        {
            items = await DataService.Get<List<TModel>>() ?? new List<TModel>();
            // The filter applies only when ExternalItemSelected is a boxed int. Null, any other
            // type, or an int without a case keeps the full list.
            switch (ExternalItemSelected)
            {
                case int:
                    switch ((int)ExternalItemSelected)
                    {
                        case 0:
                            // Value 0 keeps processes with neither PriceTwo nor PriceThree set.
                            items = items.Cast<MaquilaProcess>()
                                .Where(i => i.PriceTwo == null && i.PriceThree == null).Cast<TModel>().ToList();
                            break;
                        case 1:
                            // Values 1 and 2 both keep processes with Thickness 0, while value 3
                            // keeps Thickness 1.
                            items = items.Cast<MaquilaProcess>()
                                .Where(i => i.Thickness == 0).Cast<TModel>().ToList();
                            break;
                        case 2:
                            items = items.Cast<MaquilaProcess>()
                                .Where(i => i.Thickness == 0).Cast<TModel>().ToList();
                            break;
                        case 3:
                            items = items.Cast<MaquilaProcess>()
                                .Where(i => i.Thickness == 1).Cast<TModel>().ToList();
                            break;
                    }

                    break;
            }
        }
        else if (Settings.Component == Component.ExtraPrices && typeof(TModel) == typeof(ExtraPrice))
        {
            items = await DataService.Get<List<TModel>>() ?? new List<TModel>();
            // Only the extra prices with Id 1 or 2 are shown.
            items = items.Cast<ExtraPrice>().Where(i => i.Id is 1 or 2).Cast<TModel>().ToList();
        }
        else if (Settings.Component == Component.DisaggregatedMeasureValues && typeof(TModel) == typeof(Disaggregated))
        {
            items = await DataService.Get<List<TModel>>() ?? new List<TModel>();
            // Each int value picks one Disaggregated flag, or the IG system type for 14. Values
            // without a case keep every row.
            switch (ExternalItemSelected)
            {
                case int:
                    switch ((int)ExternalItemSelected)
                    {
                        case 0:
                            items = items.Cast<Disaggregated>()
                                .Where(i => i.IsCutToSize).Cast<TModel>().ToList();
                            break;
                        case 1:
                            items = items.Cast<Disaggregated>()
                                .Where(i => i.IsTempered).Cast<TModel>().ToList();
                            break;
                        case 2:
                            items = items.Cast<Disaggregated>()
                                .Where(i => i.IsLaminated).Cast<TModel>().ToList();
                            break;
                        case 3:
                            items = items.Cast<Disaggregated>()
                                .Where(i => i.IsTemperedLaminated).Cast<TModel>().ToList();
                            break;
                        case 4:
                            items = items.Cast<Disaggregated>()
                                .Where(i => i.IsLowE).Cast<TModel>().ToList();
                            break;
                        case 5:
                            items = items.Cast<Disaggregated>()
                                .Where(i => i.IsWithPattern).Cast<TModel>().ToList();
                            break;
                        case 6:
                            items = items.Cast<Disaggregated>()
                                .Where(i => i.IsReflective).Cast<TModel>().ToList();
                            break;
                        case 8:
                            items = items.Cast<Disaggregated>()
                                .Where(i => i.IsFireResistant).Cast<TModel>().ToList();
                            break;
                        case 9:
                            items = items.Cast<Disaggregated>()
                                .Where(i => i.IsMosquitoNet).Cast<TModel>().ToList();
                            break;
                        case 10:
                            items = items.Cast<Disaggregated>()
                                .Where(i => i.IsFritted).Cast<TModel>().ToList();
                            break;
                        case 11:
                            items = items.Cast<Disaggregated>()
                                .Where(i => i.IsFroted).Cast<TModel>().ToList();
                            break;
                        case 12:
                            items = items.Cast<Disaggregated>()
                                .Where(i => i.IsInsulating).Cast<TModel>().ToList();
                            break;
                        case 13:
                            items = items.Cast<Disaggregated>()
                                .Where(i => i.IsIsoLamination).Cast<TModel>().ToList();
                            break;
                        case 14:
                            items = items.Cast<Disaggregated>()
                                .Where(i => i.SystemType == Data.Support.Enums.SystemType.IG).Cast<TModel>().ToList();
                            break;
                    }

                    break;
            }
        }
        else
            items = await DataService.Get<List<TModel>>() ?? new List<TModel>();

        // The unpaged, filtered list is kept for the print-all option, and the page below for the
        // print-page option.
        _modelItems = items;
        // ApplyTo sorts and pages the list according to the request, so TotalCount reflects the
        // filtered list rather than the shown page.
        var result = request.ApplyTo(items);
        _modelPage = result.Data.ToList();
        // The work is already done; Task.FromResult only wraps the result for the async signature.
        return await Task.FromResult(result);
    }

    protected void OnItemsPerPageChanged(int value)
    {
        ItemsPerPage = value;
        // Saved under the same component-and-role key that OnInitializedAsync reads, so the choice
        // survives a reload.
        LocalStorage.Set(Settings.Component.ItemsPerPage(Settings.UserRole), value);
    }

    protected void OnGridStateChanged(GridUserState value)
    {
        GridState = value;
        // Stored under the component-and-role key read back in OnInitializedAsync.
        LocalStorage.Set(Settings.Component.GridState(Settings.UserRole), value);
    }

    protected async Task PrintItem(TView item)
    {
        await Task.Delay(1);
    }

    /// <summary>
    /// Asks for confirmation, reloads the model, sets IsActive and puts it. An item that is already
    /// active gives no difference from the snapshot, so nothing is sent and no notice shows.
    /// </summary>
    protected async Task RestoreItem(TView item)
    {
        // ShouldCall stays false for the whole operation and is set back, with a re-render, at the
        // end.
        ShouldCall = false;

        // The dialog type is set before ShowAsync so the shared dialog knows the action, and it is
        // reset to Unknown afterwards.
        GridDialogType = GridDialogType.Restore;

        var success = false;
        ViewItem = item;
        var result = await GridDialog.ShowAsync();
        if (result.Successful)
        {
            ModelItem = await DataService.Get<TModel>(item!.Id());
            _sourceItem = ModelItem!.CloneItem();

            if (ModelItem is null) return;

            switch (ModelItem)
            {
                // A model matching IDatabaseModel is handled by this case only, even if it also
                // implements IOrderModel.
                case IDatabaseModel model:
                    model.IsActive = true;
                    break;
                case IOrderModel orderModel:
                    orderModel.IsActive = true;
                    break;
            }

            if (HasChanges(_sourceItem, ModelItem))
                success = await DataService.Put(ModelItem);

            if (success)
            {
                NotificationService.Show(NotificationMessage.Restore, NotificationType.Success,
                    null, Settings.Component.Preposition(Loc), Settings.Component.Singular(Loc));
                await RefreshGrid();
            }
        }

        GridDialogType = GridDialogType.Unknown;
        ShouldCall = true;
        StateHasChanged();
    }

    /// <summary>
    /// Loads the model behind the view row, keeps a snapshot for Save and opens the edit modal in
    /// update mode.
    /// </summary>
    protected async Task UpdateItem(TView item)
    {
        ShouldCall = false;

        ModelItem = await DataService.Get<TModel>(item!.Id());
        if (ModelItem is null) return;
        // InactiveForeignKey runs before the clone, so the snapshot and the edited copy start from
        // the same state and Save sees only the user's changes.
        ModelItem = ModelItem.InactiveForeignKey();
        _sourceItem = ModelItem.CloneItem();

        await OpenModal(ModalType.Update);

        ShouldCall = true;
        StateHasChanged();
    }

    /// <summary>
    /// Puts the current ModelItem at once, without a dialog, and refreshes the grid on success.
    /// </summary>
    protected async Task SavePriceItem(TView item)
    {
        ShouldCall = false;

        if (ModelItem is null) return;
        ModelItem = ModelItem.InactiveForeignKey();
        _sourceItem = ModelItem.CloneItem();

        var success = await DataService.Put(ModelItem);

        if (success)
        {
            NotificationService.Show(NotificationMessage.Restore, NotificationType.Success,
                null, Settings.Component.Preposition(Loc), Settings.Component.Singular(Loc));
            await RefreshGrid();
        }

        ShouldCall = true;
        StateHasChanged();
    }

    /// <summary>
    /// Deletes the row by its view id after confirmation. On success, ModelItem is cleared and the
    /// grid reloads.
    /// </summary>
    protected async Task DeleteItem(TView item)
    {
        ShouldCall = false;

        GridDialogType = GridDialogType.Delete;

        ViewItem = item;
        var result = await GridDialog.ShowAsync();
        if (result.Successful)
        {
            if (await DataService.Delete<TModel>(item!.Id()))
            {
                NotificationService.Show(NotificationMessage.Delete, NotificationType.Success,
                    null, Settings.Component.Preposition(Loc), Settings.Component.Singular(Loc));
                ModelItem = default(TModel);
                await RefreshGrid();
            }
        }

        GridDialogType = GridDialogType.Unknown;
        ShouldCall = true;
        StateHasChanged();
    }

    /// <summary>
    /// In the model grid, only OrderGlassFitting rows react to a click: they open the preview with
    /// that row as ModelItem. Other types are ignored.
    /// </summary>
    protected async Task SelectedDataItemChanged(TModel item)
    {
        if (item is null)
            return;

        switch (item)
        {
            case OrderGlassFitting:
                ModelItem = item;
                await ModalPreview.ShowAsync();
                break;
        }
    }

    /// <summary>
    /// Routes a clicked view row by its runtime type; types not listed do nothing.
    /// </summary>
    protected async Task SelectedDataItemChanged(TView item)
    {
        if (item is null)
            return;

        switch (item)
        {
            case GlassFittingView:
                // In the minimal picker mode, the row is handed to the parent instead of opening
                // the preview.
                if (Settings.DisplayMode == ComponentDisplayMode.Minimal)
                {
                    await ItemSelected.InvokeAsync(item);
                    return;
                }

                ViewItem = item;
                await ModalPreview.ShowAsync();
                break;
            case PayrollPeriod payrollPeriod:
                // Only active payroll periods are passed on.
                if (payrollPeriod.IsActive) 
                    await ItemSelected.InvokeAsync(item);
                break;
            case NoteView noteView:
                // A sale opens in the sale viewer page with the note id in the query string.
                NavigationManager.NavigateTo($"{NavigationPath.SaleViewer.ToUrl()}?id={noteView.Id}");
                break;
            case OrderGlassFittingView:
                await ItemSelected.InvokeAsync(item);
                break;
            case OrderGlassFitting:
                ViewItem = item;
                await ModalPreview.ShowAsync();
                break;
            case StatementDateView:
                ViewItem = item;
                await ItemSelected.InvokeAsync(item);
                break;
            case StatementView:
                ViewItem = item;
                await ItemSelected.InvokeAsync(item);
                break;
        }
    }

    protected async Task OnQueryChanged((string, string) value)
    {
        // Replaces the whole query tuple and reloads, which reruns ViewDataProvider with it.
        Query = value;
        await RefreshGrid();
    }

    /// <summary>
    /// Prepares ModelItem and the lookup lists the form needs, then shows the edit modal.
    /// Layout.InProgress stays true while the lists load.
    /// </summary>
    protected async Task OpenModal(ModalType modalType)
    {
        Layout.InProgress = true;

        ModalType = modalType;

        if (modalType == ModalType.Add)
        {
            // Add starts from the defaults supplied by EntityService.
            ModelItem = await EntityService.GetDefaults(default(TModel));
            if (typeof(TModel) == typeof(Payroll))
            {
                // A new payroll belongs to the period given by the parent, and the employee list
                // is narrowed to those still without a payroll in it.
                var payroll = (Payroll)Convert.ChangeType(ModelItem, typeof(Payroll))!;
                var period = (PayrollPeriod)Convert.ChangeType(ExternalItemSelected, typeof(PayrollPeriod))!;

                payroll.PayrollPeriodId = period.Id;
                await GetPayrollEmployees();
            }

            if (typeof(TModel) == typeof(ProcessError))
            {
                var processError = (ProcessError)Convert.ChangeType(ModelItem, typeof(ProcessError))!;
                // A new process error takes its date from DataService.GetDate.
                processError.Date = await DataService.GetDate();
                ModelItem = (TModel)Convert.ChangeType(processError, typeof(TModel));
            }

            if (typeof(TModel) == typeof(Statement))
            {
                var statement = (Statement)Convert.ChangeType(ModelItem, typeof(Statement))!;
                ModelItem = (TModel)Convert.ChangeType(statement, typeof(TModel));
            }

            if (typeof(TModel) == typeof(GlassSpecs))
            {
                var glassSpecs = (GlassSpecs)Convert.ChangeType(ModelItem, typeof(GlassSpecs))!;
                ModelItem = (TModel)Convert.ChangeType(glassSpecs, typeof(TModel));
            }
        }

        // Loads the lookup lists each component's form uses before the form is shown.
        switch (Settings.Component)
        {
            case Component.Discounts:
                await ListService.GetGlassTypes(true, null, false);
                await ListService.GetThicknesses(true, null, false, null);
                await ListService.GetPriceWithKit(true, false);
                await ListService.GetGlassFittingColor(true, false);
                break;
            case Component.GlassFittings:
                await ListService.GetGlassFittingBrands(true, false);
                await ListService.GetGlassFittingColor(true, false);
                break;
            case Component.GlassFittingPrices:
            case Component.MissingGlassFittings:
                await ListService.GetGlassFittings(true, false);
                await ListService.GetSuppliers(true, false);
                break;
            case Component.GlassSheets:
                await ListService.GetGlassTypes(true, null, false);
                await ListService.GetThicknesses(true, null, false, null);
                break;
            case Component.TemperedPrices:
                await ListService.GetGlassTypes(true, null, false);
                var temperedPrice = (TemperedPrice)Convert.ChangeType(ModelItem, typeof(TemperedPrice))!;
                // Tempered prices load only the thicknesses of the model's current glass type;
                // OnGlassTypeChanged reloads them when the type changes.
                await ListService.GetThicknesses(true, temperedPrice.GlassSpecs.GlassTypeId, false, null);
                break;
            case Component.ProcessErrorReport:
                await ListService.GetEmployees(true, false);
                break;
            case Component.IncomeStatementDate:
                await ListService.GetStatements(true, false);
                break;
            case Component.CutToSizePrices:
                await ListService.GetGlassSpecs(true, null, false, null);
                break;
        }

        Layout.InProgress = false;
        // The modal is shown only after every list has loaded.
        await Modal.ShowAsync();
    }

    protected async Task OpenModal(ModalComponentType modalComponentType)
    {
        // Opens the picker or quick-view modal for the given kind; any value without a case throws
        // ArgumentOutOfRangeException.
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
            case ModalComponentType.Extras:
                await ModalExtras.ShowAsync();
                break;
            case ModalComponentType.Statements:
                await ModalExtras.ShowAsync();
                break;
            case ModalComponentType.GlassFittingQuickView:
                await ModalGlassFittingQuickView.ShowAsync();
                break;
            case ModalComponentType.GlassSheetQuickView:
                await ModalGlassSheetQuickView.ShowAsync();
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(modalComponentType), modalComponentType, null);
        }
    }
    
    /// <summary>
    /// The modal is hidden first, so the form is closed while the save runs. Insert posts the item;
    /// a TemperedPrice that repeats the glass specs and type of a stored one is not posted and gets
    /// the warning notice. Update puts the item only if it differs from the snapshot.
    /// </summary>
    protected async Task Save()
    {
        await Modal.HideAsync();

        ShouldCall = false;

        var success = false;
        var warning = false;

        if (ModalType == ModalType.Add)
        {
            if (typeof(TModel) != typeof(TemperedPrice))
            {
                var model = await DataService.Post(ModelItem);
                // A null result from Post counts as failure.
                success = model is not null;

                // The picture needs the Id the server assigned, so it is uploaded after the Post.
                // The item is then put a second time with its Picture, and that Put decides
                // success.
                if (typeof(TModel) == typeof(GlassFitting) && model is not null && FileChangeEventArgs is not null)
                {
                    UploadingFile = true;

                    var item = (GlassFitting)Convert.ChangeType(model, typeof(GlassFitting))!;
                    item.Picture = await FirebaseService.UploadPicture(FileChangeEventArgs, item.Id);

                    UploadingFile = false;

                    success = await DataService.Put(item);
                }
            }
            else
            {
                var tempered = (TemperedPrice)Convert.ChangeType(ModelItem, typeof(TemperedPrice))!;
                var prices = await DataService.Get<List<TemperedPrice>>() ?? new List<TemperedPrice>();
                // A stored price with the same glass type, thickness and Type marks this one as a
                // duplicate.
                warning = prices.Any(i => i.GlassSpecs?.GlassTypeId == tempered.GlassSpecs.GlassTypeId
                                          && i.GlassSpecs?.ThicknessId == tempered.GlassSpecs.ThicknessId
                                          && i.Type == tempered.Type);

                if (!warning)
                {
                    await ListService.GetGlassSpecs(true);
                    // -1 is stored when no glass specs match the glass type and thickness.
                    tempered.GlassSpecsId = ListService.GlassSpecs.FirstOrDefault(i => i.GlassTypeId == tempered.GlassSpecs.GlassTypeId
                                                                                     && i.ThicknessId == tempered.GlassSpecs.ThicknessId)?.Id ?? -1;
                    success = await DataService.Post(tempered) is not null;
                }
            }
        }
        else
        {
            // The new picture is set on ModelItem before the comparison, so a changed picture
            // alone makes HasChanges true.
            if (typeof(TModel) == typeof(GlassFitting) && FileChangeEventArgs is not null)
            {
                UploadingFile = true;

                var item = (GlassFitting)Convert.ChangeType(ModelItem, typeof(GlassFitting))!;
                item.Picture = await FirebaseService.UploadPicture(FileChangeEventArgs, item.Id);
                ModelItem = (TModel)Convert.ChangeType(item, typeof(TModel));

                UploadingFile = false;
            }

            // With no difference from the snapshot, no Put is sent, success stays false and no
            // notice is shown.
            if (HasChanges(_sourceItem, ModelItem))
                success = await DataService.Put(ModelItem);
        }

        // warning is set only for a refused duplicate tempered price, which gets the warning notice.
        if (success || warning)
        {
            NotificationService.Show(ModalType == ModalType.Add ? NotificationMessage.Add : NotificationMessage.Update, 
                warning ? NotificationType.Warning : NotificationType.Success, null, Settings.Component.Preposition(Loc),
                Settings.Component.Singular(Loc));

            await RefreshGrid();
        }

        ShouldCall = true;
        StateHasChanged();
    }

    /// <summary>
    /// Returns false when either side is null, so the callers send nothing. ObjectsComparer's
    /// Compare returns true for equal objects, hence the negation.
    /// </summary>
    private static bool HasChanges(TModel source, TModel dest)
    {
        if (source is null || dest is null) return false;

        var comparer = new ObjectsComparer.Comparer<TModel>();
        return !comparer.Compare(source, dest);
    }

    /// <summary>
    /// Changing the glass type clears the thickness, because the thickness list is reloaded for the
    /// new type and the old choice may not be in it.
    /// </summary>
    protected async Task OnGlassTypeChanged(int? value)
    {
        switch (ModelItem)
        {
            case TemperedPrice temperedPrice:
                temperedPrice.GlassSpecs.GlassTypeId = value;
                temperedPrice.GlassSpecs.ThicknessId = null;

                await ListService.GetThicknesses(true, value, false, null);

                ModelItem = (TModel)Convert.ChangeType(temperedPrice, typeof(TModel));
                break;
        }
    }
    /// <summary>
    /// Sets one payroll field by name and then calls Calculate on the payroll. The key is the
    /// property type's name with its first seven characters removed, the length of "Payroll". For
    /// example, a name "PayrollBonus" writes the key "Bonus". A null value is stored as 0d.
    /// </summary>
    protected void OnPropertyValueChanged(PropertyType propertyType, object? value)
    {
        switch (ModelItem)
        {
            case Payroll item:
                var model = item;
                model[propertyType.GetName()[("Payroll").Length..]] = value ?? 0d;
                model.Calculate();
                ModelItem = (TModel)Convert.ChangeType(model, typeof(TModel));
                break;
        }
    }

    protected async Task PrintPdf()
    {
        // Asks which rows to print; a cancelled dialog or the Help option prints nothing.
        var result = await PrintDialog.ShowAsync();
        if (result is { Successful: true, Value: not PrintOption.Help })
        {
            // The printing progress indicator stays up until PdfService.Print returns.
            ShowProgress(ProgressReason.Printing);

            List<TView> items;
            switch (result.Value)
            {
                case PrintOption.Grid:
                    // A client-side grid prints every row it holds. Otherwise Grid reruns the last
                    // request with a page size equal to the total count, so every filtered row is
                    // fetched. It throws if the grid has never requested data.
                    items = _modelItems?.Cast<TView>().ToList()
                            ?? (await DataService.Get(_gridDataProviderRequest ?? throw new InvalidOperationException(), _pagedResult?.TotalItems ?? ItemsPerPage, Query)).Items!;
                    break;
                case PrintOption.Page:
                    // Page prints the server page when there is one, otherwise the client-side
                    // grid's shown page.
                    items = _pagedResult?.Items ?? _modelPage?.Cast<TView>().ToList()!;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(result.Value), result.Value, null);
            }

            // A null list prints as empty, and the rows are passed to PdfService as plain objects.
            await PdfService.Print((items ?? new List<TView>()).Cast<object>());
            HideProgress();
        }
    }
}
