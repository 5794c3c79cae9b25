using Data.Models;
using Data.Models.Base;
using Data.Views;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using WebApp.Support.Components;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Components.Sales.Control.Tabs;

public partial class SaleNote : GridComponent<IOrderModel, IOrderModel>
{
    /// <summary>
    ///     The note object.
    /// </summary>
    private Note          _note;
    private HxOffcanvas   _offcanvas;
    private HxModal _modalSystemGenerator;
    private List<OrderMeasure> _measureOrders;
    private           int           _measureOrderIndex;
    private bool        _hasCutToSizeOrders;
    private bool        _hasGlassSheetOrders;
    private bool        _hasMeasureOrders;
    private bool        _printEnabled;
    private bool        _openFromGrid;
    private bool        _isZpl;

    /// <summary>
    ///     The Object data of the glass fitting order creation or quick view
    /// </summary>
    private OrderGlassFitting _orderGlassFitting;

    private OrderGlassSheet _orderGlassSheet;

    //! PARAMETERS  --------------------------------------------------------------------------------------------------//

    /// <summary>
    ///     Note object.
    /// </summary>
    [Parameter]
    [EditorRequired]
    public Note Note { get; set; }

    /// <summary>
    ///     Indicates that tab is changed.
    /// </summary>
    [Parameter]
    public EventCallback<TabType> TabChanged { get; set; }

    /// <summary>
    ///     Indicates that orderModel selected to modify.
    /// </summary>
    [Parameter]
    public EventCallback<IOrderModel> OrderSelected { get; set; }

    /// <summary>
    ///     Indicates that orderModel added to Note.
    /// </summary>
    [Parameter]
    public EventCallback<(IOrderModel, IOrderModel, bool)> OrderAdded { get; set; }

    /// <summary>
    ///     Indicates that orderModel deleted from Note.
    /// </summary>
    [Parameter]
    public EventCallback<IOrderModel> OrderDeleted { get; set; }

    /// <summary>
    ///     Indicates that orderModel restored to Note.
    /// </summary>
    [Parameter]
    public EventCallback<IOrderModel> OrderRestored { get; set; }

    /// <summary>
    ///     Indicates that the note was printed and must be cleaned.
    /// </summary>
    [Parameter]
    public EventCallback NoteCleaned { get; set; }

    /// <summary>
    ///     Indicates that the note was updated.
    /// </summary>
    [Parameter]
    public EventCallback<int> NoteUpdated { get; set; }

    //! LIFECYCLE METHODS --------------------------------------------------------------------------------------------//

    /// <summary>
    ///     This method is called when the component recieves new parameters.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        LoadOrders();
        // Printing is always on in display mode 0. In any other mode it is on only while every row
        // is still Added or Deleted. An empty grid also counts, because All is true on an empty
        // list.
        _printEnabled = (int) Settings.DisplayMode == 0 || _data.All(i => i.ItemStatus.To<ItemStatus>().Equals(ItemStatus.Added) || i.ItemStatus.To<ItemStatus>().Equals(ItemStatus.Deleted));
        Note.HasGlassFittings = _data.Any(i => i.GetType() == typeof(OrderGlassFitting));
        await RefreshGrid();
    }

    //! LOAD DATA METHODS --------------------------------------------------------------------------------------------//

    private void LoadOrders()
    {
        _data.Clear();
        // Once a post succeeds, _note is the server's copy and the rows come from it. Until then
        // they come from the Note parameter. The order is cut-to-size, fitting, sheet, then
        // measure.
        _data.AddRange((_note ?? Note).CutToSizeOrders);
        _data.AddRange((_note ?? Note).GlassFittingOrders);
        _data.AddRange((_note ?? Note).GlassSheetOrders);
        _data.AddRange((_note ?? Note).MeasureOrders);
    }

    //! BUTTTON EVENTS -----------------------------------------------------------------------------------------------//

    /// <summary>
    ///     Clear the note.
    /// </summary>
    private async Task ClearNote()
    {
        // ShouldCall is false while the dialog is open and set back to true afterwards. Each
        // handler that opens a dialog or modal follows the same pattern.
        ShouldCall     = false;
        GridDialogType = GridDialogType.SaleClear;
        DialogResult result = await GridDialog.ShowAsync();
        if (result.Successful)
        {
            // After clearing, the rows are read from the Note parameter until the next post.
            _note = null;
            _data = new List<IOrderModel> { };
            NotificationService.Show(NotificationMessage.DeleteNote, NotificationType.Success);
            await NoteCleaned.InvokeAsync();
        }

        // The dialog type goes back to Unknown whether the dialog was confirmed or not.
        GridDialogType = GridDialogType.Unknown;
        ShouldCall     = true;
    }

    /// <summary>
    ///     Get the date and time of the API server and change the second in 0.
    /// </summary>
    /// <param name="refresh"></param>
    private async Task GetDate(bool refresh = false)
    {
        if ((int) Settings.DisplayMode == 0)
        {
            Note.Date = await DataService.GetDate(refresh);
            // Subtracting the current seconds sets them to zero. For example, 10:42:37 becomes
            // 10:42:00.
            Note.Date = Note.Date?.AddSeconds(-Note.Date.Value.Second);
        }

        // A Normal priority date is derived from the note date, at 5 business days later with the
        // same hour and minute. For example, a note made on Friday 10:42 gets the following Friday
        // at 10:42.
        if ((_note ?? Note).Priority.To<PriorityType>().Equals(PriorityType.Normal))
        {
            Note.PriorityDate = Note.Date?.AddBusinessDays(5);
            Note.PriorityHour = $"{Note.Date:HH}:{Note.Date:mm}";
        }
        else
        {
            // Any other priority keeps the chosen date and rebuilds it with the time from
            // PriorityHour. Missing parts fall back to 1 January 2023 at 00:00.
            int      year     = Note.PriorityDate?.Year ?? 2023;
            int      month    = Note.PriorityDate?.Month ?? 1;
            int      day      = Note.PriorityDate?.Day ?? 1;
            // TimeSpan.Parse throws if PriorityHour is not in a time format such as "HH:mm".
            TimeSpan hourDate = TimeSpan.Parse(Note.PriorityHour ?? "00:00");
            Note.PriorityDate = new DateTime(year: year, month: month, day: day, hour: hourDate.Hours, minute: hourDate.Minutes, second: hourDate.Seconds);
        }
    }

    /// <summary>
    ///     Post the note.
    /// </summary>
    private async Task PostNote()
    {
        if (_data.Count == 0)
        {
            return;
        }

        ShouldCall     = false;
        GridDialogType = (int) Settings.DisplayMode == 0 ? GridDialogType.SaleInput : GridDialogType.SaleUpdate;
        DialogResult result = await GridDialog.ShowAsync();
        if (result.Successful)
        {
            await GetDate(true);

            // Unmodified rows are dropped before saving, so _data holds only changed items from
            // here on. Each Print call below still receives the note object itself.
            _data.RemoveAll(i => !i.Modified());

            // Rows marked Deleted are sent as inactive rather than being removed. Rows that are
            // already inactive are left untouched.
            _data.Where(i => i.ItemStatus.To<ItemStatus>().Equals(ItemStatus.Deleted) && i.IsActive).ToList()
                 .ForEach(i => i.IsActive = false);

            if ((int) Settings.DisplayMode == 0)
            {
                // Status is 0 when the note holds any cut-to-size or measure orders, otherwise 10.
                // Fitting-only and sheet-only notes therefore get 10.
                Note.Status       = ((SaleConcept)(Note.CutToSizeOrders.Count > 0 || Note.MeasureOrders.Count > 0 ? 0 : 10)).ToInt();
                // Any delivery type the user already chose is kept. Only a null becomes 0.
                Note.DeliveryType ??= 0;
                _note             =  await DataService.Post<Note>(Note);

                // A null result means the post failed. In that case nothing is reloaded, printed
                // or cleared, and the note stays as it was.
                if (_note is not null)
                {
                    // This reload runs after _note is set, so it reads the saved note's orders.
                    LoadOrders();

                    //! Note posted.
                    NotificationService.Show(NotificationMessage.AddNote, NotificationType.Success);

                    ShowProgress(ProgressReason.Printing);
                    await PdfService.Print(_note ?? Note, PrintOption.Note);
                    HideProgress();

                    // The order printout comes after the note PDF. In mode 0 it may clear the
                    // note, so it must stay the last step.
                    await PrintOrders();
                }
            }
            else
            {
                // Update mode returns a bool rather than a note. The parent is told the id and
                // does the refresh, and the local _note is not replaced.
                bool success = await DataService.Put<Note>(Note);

                if (success)
                {
                    //! Apply the changes to the parent component
                    await NoteUpdated.InvokeAsync(Note.Id);

                    //! Note updated.
                    NotificationService.Show(NotificationMessage.UpdateNote, NotificationType.Success);
                }
            }
        }

        GridDialogType = GridDialogType.Unknown;
        ShouldCall     = true;
        StateHasChanged();
    }

    //! EVENTS -------------------------------------------------------------------------------------------------------//

    /// <summary>
    ///     Display the note items.
    /// </summary>
    /// <param name="request">The GridDataProviderRequest object.</param>
    /// <returns></returns>
    private async Task<GridDataProviderResult<IOrderModel>> NoteDataProvider(GridDataProviderRequest<IOrderModel> request)
    {
        // Totals are recomputed on every grid fetch, so the totals shown always match the current
        // rows.
        CalculatePrice();
        return await Task.FromResult(request.ApplyTo(_data));
    }

    /// <summary>
    ///     Calculate the price of the note.
    /// </summary>
    private void CalculatePrice()
    {
        Note.Subtotal = 0;
        // In mode 0 every row counts towards the subtotal. In other modes, Deleted rows are left
        // out.
        _data.Where
        (
            i =>
                (int) Settings.DisplayMode == 0 || !i.ItemStatus.To<ItemStatus>().Equals(ItemStatus.Deleted)
        ).ToList().ForEach(i => Note.Subtotal += i.Total);
        // Total is the subtotal plus adjustments plus freight, and the priority payment only when
        // priority is High. Nulls count as 0. For example, 100 + (-10) + 25 + 5 gives 120.
        Note.Total   = Note.Subtotal.GetValueOrDefault() + Note.Adjustments.GetValueOrDefault() + (Note.Priority.To<PriorityType>().Equals(PriorityType.High) ? Note.PriorityPayment.GetValueOrDefault() : 0) +
                       Note.Freight.GetValueOrDefault();
        // Balance is left null when Total or Advance is null.
        Note.Balance = Note.Total - Note.Advance;
    }

    /// <summary>
    ///     Triggers when selected item is changed
    /// </summary>
    private async Task OnSelectedItemChanged(IOrderModel orderModel)
    {
        ModelItem = orderModel;
        if (ModelItem is null)
        {
            return;
        }

        // Group events control
        ShouldCall = false;

        switch (orderModel)
        {
            // Check if the item is an OrderGlassFitting
            case OrderGlassFitting orderGlassFitting:
                // The quick view edits a clone, so cancelling leaves the grid row unchanged. The
                // change only applies when it is saved through OrderAdded.
                _orderGlassFitting = orderGlassFitting.CloneItem();
                // This tells the parent, through OrderAdded, that the item is being replaced
                // rather than added as new.
                _openFromGrid      = true;
                await OpenModal(ModalComponentType.GlassFittingQuickView);
                break;

            // Check if the item is an OrderGlassSheet
            case OrderGlassSheet orderGlassSheet:
                _orderGlassSheet       = orderGlassSheet.CloneItem();
                _openFromGrid          = true;
                // Specs and Dimensions are filled in again on the clone, because the quick view
                // shows these localized texts.
                _orderGlassSheet.Specs = _orderGlassSheet.Selector("Specs", Loc);
                _orderGlassSheet.Dimensions = _orderGlassSheet.Selector("Dimensions", Loc);
                await OpenModal(ModalComponentType.GlassSheetQuickView);
                break;

            // If the item is not either of the two above, perform this action
            default:
                await ModalQuickView.ShowAsync();
                break;
        }

        // Group events control
        ShouldCall = true;
    }

    /// <summary>
    ///     Triggers when item is deleted from the grid rows.
    /// </summary>
    private async Task DeleteItemFromNote(IOrderModel orderModel)
    {
        if (orderModel is null)
        {
            return;
        }

        // Group events control
        ShouldCall = false;

        // Set item selected
        ModelItem = orderModel;

        GridDialogType = GridDialogType.Delete;
        DialogResult alert = await GridDialog.ShowAsync();
        if (alert.Successful)
        {
            await OrderDeleted.InvokeAsync(orderModel);
        }

        GridDialogType = GridDialogType.Unknown;

        ModelItem = null;

        // Group events control
        ShouldCall = true;
    }

    /// <summary>
    ///     Triggers when item is restored to the grid rows.
    /// </summary>
    private async Task RestoreItemToNote(IOrderModel orderModel)
    {
        if (orderModel is null)
        {
            return;
        }

        // Group events control
        ShouldCall = false;

        // Set item selected
        ModelItem = orderModel;

        GridDialogType = GridDialogType.Restore;
        DialogResult alert = await GridDialog.ShowAsync();
        if (alert.Successful)
        {
            await OrderRestored.InvokeAsync(orderModel);
        }

        GridDialogType = GridDialogType.Unknown;

        ModelItem = null;

        // Group events control
        ShouldCall = true;
    }

    /// <summary>
    ///     Triggers when customer is changed
    /// </summary>
    private async Task OnCustomerChanged(CustomerView customer)
    {
        // The picker closes before loading, so the modal does not wait for the fetch.
        await ModalCustomers.HideAsync();

        Note.CustomerId = customer.Id;

        Note.Customer = await DataService.Get<Customer>(customer.Id);

        Note.CustomerName = Note.Selector("Customer.Name", Loc);
    }

    /// <summary>
    ///     Triggers when employee is changed.
    /// </summary>
    private async Task OnEmployeeChanged(EmployeeView employee)
    {
        await ModalEmployees.HideAsync();

        Note.EmployeeId = employee.Id;

        Note.Employee = await DataService.Get<Employee>(employee.Id);

        Note.EmployeeName = Note.Selector("Employee.Name", Loc);

        // The chosen employee is saved to local storage under "note_employee".
        LocalStorage.Set("note_employee", Note.Employee);
    }

    /// <summary>
    ///     Triggers when glass fitting is changed.
    /// </summary>
    private async Task OnGlassFittingChanged(GlassFittingView glassFitting)
    {
        await ModalGlassFittings.HideAsync();

        GlassFitting glassFittingSelected = await DataService.Get<GlassFitting>(glassFitting.Id);

        // A new fitting starts with the price without glass, quantity 1 and Total equal to Price.
        // If the lookup returns null, the prices fall back to 0 and the id to -1.
        _orderGlassFitting = new OrderGlassFitting
        {
            Id         = 0,
            PriceType  = GlassFittingPriceType.PriceWithoutGlass.ToInt(),
            Price      = glassFittingSelected?.PriceWithoutGlass ?? 0,
            Quantity   = 1,
            Total      = glassFittingSelected?.PriceWithoutGlass ?? 0,
            Status     = ProcessOrder.NotApplicable.ToInt(),
            ItemStatus = ItemStatus.Added.ToInt(),
            IsActive   = true,
            NoteId     = 0,
            Guid          = Guid.NewGuid(),
            IsEditable    = true,
            GlassFittingId = glassFittingSelected?.Id ?? -1,
            GlassFitting  = glassFittingSelected
        };

        await OpenModal(ModalComponentType.GlassFittingQuickView);
    }

    /// <summary>
    ///     Triggers when glass sheet is changed.
    /// </summary>
    private async Task OnGlassSheetChanged(GlassSheetView glassSheet)
    {
        await ModalGlassSheets.HideAsync();

        GlassSheet glassSheetSelected = await DataService.Get<GlassSheet>(glassSheet.Id);

        _orderGlassSheet = new OrderGlassSheet
        {
            Id         = 0,
            Price      = glassSheetSelected?.Price ?? 0,
            Quantity   = 1,
            Total      = glassSheetSelected?.Price ?? 0,
            Status     = ProcessOrder.Cut.ToInt(),
            ItemStatus = ItemStatus.Added.ToInt(),
            NoteId     = 0,
            Guid             = Guid.NewGuid(),
            IsEditable       = true,
            IsActive         = true,
            GlassSheetId     = glassSheetSelected?.Id ?? -1,
            GlassSheet = glassSheetSelected,
            Specs = glassSheetSelected.Selector("Specs", Loc),
            Dimensions = glassSheetSelected.Selector("Dimensions", Loc)
        };

        await OpenModal(ModalComponentType.GlassSheetQuickView);
    }


    /// <summary>
    ///     Triggers when priority is changed.
    /// </summary>
    private async Task OnPriorityChanged(int? value)
    {
        Note.Priority = value;

        // Changing priority always resets the extra payment to 0 before the priority date is
        // recomputed.
        Note.PriorityPayment = 0;

        await GetDate(false);
    }

    /// <summary>
    ///     Triggers when adjustments is changed.
    /// </summary>
    private void OnAdjustmentsChanged(float? value)
    {
        Note.Adjustments = value ?? 0;

        CalculatePrice();
    }

    /// <summary>
    ///     Triggers when advanced is changed.
    /// </summary>
    private void OnAdvancedChanged(float? value)
    {
        Note.Advance = value ?? 0;

        CalculatePrice();
    }

    /// <summary>
    ///     Triggers when sale option changed.
    /// </summary>
    private async Task OnSaleOptionChanged(int value)
    {
        switch (value)
        {
            // Cut to size tab
            case 0:
                await TabChanged.InvokeAsync(TabType.CutToSize);
                break;

            // Tempered tab
            case 1:
                await TabChanged.InvokeAsync(TabType.Tempered);
                break;

            // Fitting tab
            case 2:
                await OpenModal(ModalComponentType.GlassFittings);
                break;

            // Glass tab
            case 3:
                await OpenModal(ModalComponentType.GlassSheets);
                break;
            case 4:
                await TabChanged.InvokeAsync(TabType.TemplateWithoutTempered);
                break;
            case 5:
                await TabChanged.InvokeAsync(TabType.LaminateTempered);
                break;
            case 6:
                await TabChanged.InvokeAsync(TabType.DuoventTempered);
                break;

            // Options 0 to 6 are the only ones handled. Any other value throws, and the offcanvas
            // stays open.
            default: throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }

        // The panel is hidden only after the chosen action has finished, including any modal it
        // opens.
        await _offcanvas.HideAsync();
    }

    /// <summary>
    ///     Triggers when save button is clicked.
    /// </summary>
    private async Task SaveGlassFitting()
    {
        if (_orderGlassFitting is null)
        {
            return;
        }

        // If the order is editable
        if (_orderGlassFitting.IsEditable)
        {
            await OrderAdded.InvokeAsync((_orderGlassFitting, ModelItem, _openFromGrid));
        }

        // The flag is reset after every save, so the next selection from the picker is treated as
        // a new item.
        _openFromGrid = false;

        await ModalGlassFittingQuickView.HideAsync();

        await RefreshGrid();
    }

    /// <summary>
    ///     Triggers when save button is clicked.
    /// </summary>
    private async Task SaveGlassSheet()
    {
        if (_orderGlassSheet is null)
        {
            return;
        }

        // Sheets never pass a selected item. The parent gets null together with the grid flag.
        await OrderAdded.InvokeAsync((_orderGlassSheet, null, _openFromGrid));

        _openFromGrid = false;

        await ModalGlassSheetQuickView.HideAsync();

        await RefreshGrid();
    }

    /// <summary>
    /// Open modal extras
    /// </summary>
    private async Task OpenExtrasModal()
    {
        //Get date
        await GetDate();

        await OpenModal(ModalComponentType.Extras);
    }

    /// <summary>
    ///     Triggers when extras save button is clicked.
    /// </summary>
    private async Task SavePriority()
    {
        await ModalExtras.HideAsync();

        await RefreshGrid();
    }

    /// <summary>
    ///     Triggers when print button is clicked.
    /// </summary>
    private async Task PrintPdf()
    {
        // Dialog print options
        DialogResult<PrintOption> result = await PrintDialog.ShowAsync();
        // Help and cancelled dialogs do nothing. An empty note is also skipped, even for a
        // quotation.
        if (result.Successful && result.Value != PrintOption.Help)
        {
            // if is empty the data return
            if (_data.Count == 0)
            {
                return;
            }

            // Switch option
            switch (result.Value)
            {
                // Manage data for Quote and Note print
                case PrintOption.Quotation:
                case PrintOption.Note:
                    ShowProgress(ProgressReason.Printing);
                    await PdfService.Print(_note ?? Note, result.Value);
                    HideProgress();
                    break;
                case PrintOption.Order:
                    await PrintOrders();
                    break;
                case PrintOption.Label:
                    await PrintLabels();
                    break;
            }
        }
    }

    /// <summary>
    /// Trigger the orders print event.
    /// </summary>
    private async Task PrintOrders()
    {
        // Only active rows count here. Inactive rows have been deleted, so they print no order.
        _hasCutToSizeOrders   = _data.Any(i => i.GetType() == typeof(OrderCutToSize) && i.IsActive);
        _hasGlassSheetOrders  = _data.Any(i => i.GetType() == typeof(OrderGlassSheet) && i.IsActive);
        _hasMeasureOrders     = _data.Any(i => i.GetType() == typeof(OrderMeasure) && i.IsActive);

        // Measure orders take priority over the other kinds. They start generating system models
        // one by one from index 0, and the other printouts are not run on this path.
        if (_hasMeasureOrders)
        {
            _measureOrders      = _data.Where(i => i.GetType() == typeof(OrderMeasure)).Cast<OrderMeasure>().ToList();
            _measureOrderIndex  = 0;
            await ListService.GetSystemModels(true);
            await OnPagerChangedAsync();
        }
        else if (_hasGlassSheetOrders || _hasCutToSizeOrders)
        {
            ShowProgress(ProgressReason.Printing);

            await PdfService.Print(_note ?? Note, PrintOption.Order);

            // In mode 0 the note is cleared once its orders are printed. In other modes it is
            // kept, so it can still be edited.
            if ((int)Settings.DisplayMode == 0)
            {
                _note = null;
                _data = new List<IOrderModel> { };
                await NoteCleaned.InvokeAsync();
            }

            HideProgress();
        }
        else if(Settings.DisplayMode == ComponentDisplayMode.Minimal)
        {
            NotificationService.Show(NotificationMessage.Unknown, NotificationType.Danger);
        }
        else
        {
            // A note with no printable orders is cleared straight away. This does not happen in
            // the Minimal display mode.
            _note = null;
            _data = new List<IOrderModel> { };
            await NoteCleaned.InvokeAsync();
        }
    }

    /// <summary>
    ///     Print Labels
    /// </summary>
    private async Task PrintLabels()
    {
        // Labels count every row of each type, whether active or not, unlike the order printout.
        _hasCutToSizeOrders   = _data.Any(i => i.GetType() == typeof(OrderCutToSize));
        _hasGlassSheetOrders  = _data.Any(i => i.GetType() == typeof(OrderGlassSheet));
        _hasMeasureOrders     = _data.Any(i => i.GetType() == typeof(OrderMeasure));

        if (!_hasMeasureOrders && !_hasGlassSheetOrders && !_hasCutToSizeOrders)
        {
            //Notification error "Not orders"
            NotificationService.Show(NotificationMessage.Unknown, NotificationType.Success);
        }
        else
        {
            _measureOrders      = _data.Where(i => i.GetType() == typeof(OrderMeasure)).Cast<OrderMeasure>().ToList();
            // The flag marks the measure-order generation as a label run rather than an order
            // printout. On the direct path below it is reset once printing ends.
            _isZpl              = true;

            if (_hasMeasureOrders)
            {
                //Generate System models
                await ListService.GetSystemModels(true);
                await OnPagerChangedAsync();
            }
            else
            {
                //No system models orders and then source for match
                ShowProgress(ProgressReason.Printing);
                await ZplService.Print(_note ?? Note);
                _isZpl = false;
                HideProgress();
            }
        }
    }
}
