/*
 * Backs a Blazor sale note screen. It keeps a Note and a grid over the parent's list of order
 * items, recomputes subtotal, total and balance, and adds glass sheets or fittings through a
 * quantity modal. Saving posts a new note in sales control mode or puts an existing one otherwise,
 * then prints the note and order PDFs. Printing orders that contain measure orders walks them one
 * at a time through a system generator modal, using _measureOrders and _measureOrderIndex, and
 * prints once the last image arrives. Dialog calls clear ShouldCall while a modal is up and
 * restore it afterwards.
 */
using System.ComponentModel.DataAnnotations;
using Data.Models;
using Data.Models.Base;
using Data.Views;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using WebApp.Models;
using WebApp.Resources.Localization;
using WebApp.Shared.DialogTemplates;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Systems;
using SystemModel = WebApp.Support.Systems.SystemModel;
using SystemComponent = WebApp.Support.Systems.SystemComponent;

namespace WebApp.Support.Components.Base;

/// <summary>
/// Items in Data may be any of four order types, told apart by exact runtime type. Each item's
/// NoteStatus decides which items are saved, totalled or confirmed before deletion.
/// </summary>
public class SaleNoteComponent : GridComponent<IOrderModel, IOrderModel>
{
    protected HxOffcanvas Offcanvas = null!;
    /// <summary>
    /// Starts true; the print paths set it to false before they hide the print options modal
    /// themselves, and OnPrintOptionsClosed logs it.
    /// </summary>
    protected bool ModalPrintOptionsEsc = true;

    /// <summary>
    /// Shared input of the quantity modal; at most one of GlassSheet and GlassFitting is set by the
    /// callers before SaveQuantity runs.
    /// </summary>
    protected readonly SaleNoteModel Model = new();
    /// <summary>
    /// Holds the measure and system model of the measure order at _measureOrderIndex while the
    /// system generator modal is open.
    /// </summary>
    protected readonly SystemModelWrapper Wrapper = new();
    protected Note Note = new();
    
    protected HxModal ModalSpecifications = null!;
    protected HxModal ModalPrintOptions = null!;
    protected HxModal ModalSystemGenerator = null!;
    protected PrintingDialog PrintingDialog = null!;

    /// <summary>
    /// Snapshot of Data's measure orders, taken when order printing starts; _measureOrderIndex
    /// walks it from 0 to Count - 1.
    /// </summary>
    private List<OrderMeasure>? _measureOrders;
    private int _measureOrderIndex;
    private bool _hasCutToSizeOrders;
    private bool _hasMeasureOrders;
    protected bool FinalizeSale;
    /// <summary>
    /// True when the quantity modal was opened from a grid row, so SaveQuantity replaces the
    /// quantity instead of adding to it; SaveQuantity resets it.
    /// </summary>
    private bool _openFromGrid;

    [Parameter] public Note? NoteData { get; set; }

    /// <summary>
    /// Order items shown in the grid; nulls are allowed by the type, and the component replaces the
    /// reference after a successful post.
    /// </summary>
    [Parameter] public List<IOrderModel?>? Data { get; set; }

    [Parameter] public List<IOrderModel?>? DataUnmodified { get; set; }

    [Parameter] public EventCallback<TabType> TabChanged { get; set; }

    [Parameter] public EventCallback<IOrderModel?> OrderSelected { get; set; }

    [Parameter] public EventCallback<IOrderModel?> OrderDeleted { get; set; }

    [Parameter] public EventCallback<IOrderModel?> OrderRestore { get; set; }

    [Parameter] public EventCallback AllDataDeleted { get; set; }

    protected override void OnInitialized()
    {
        // Without NoteData the component edits a new sale note; with it, it shows existing note
        // data, and this value is passed to every service call.
        Component = NoteData == null ? Enums.Component.SaleNote : Enums.Component.SaleNoteData;
    }

    protected override async Task OnInitializedAsync()
    {
        UserRole = (await AuthenticationState).User.GetRole();
        
        // In sales control mode the screen starts from a fresh note with a current date.
        if (IsSalesControl)
            await ClearNote();
    }

    protected override async Task OnParametersSetAsync()
    {
        // The grid is refreshed before NoteData replaces Note, on every parameter set.
        await RefreshGrid();

        if (NoteData != null) Note = NoteData;
    }

    /// <summary>
    /// Resets Note to service defaults while keeping the selected employee, optionally after a
    /// delete confirmation. onParameterChanged suppresses the AllDataDeleted callback so the parent
    /// is not told to drop its items.
    /// </summary>
    protected async Task ClearNote(bool showConfirmation = false, bool onParameterChanged = false)
    {
        if (showConfirmation)
        {
            ShouldCall = false;

            ModalDialogType = ModalDialogType.DeleteSaleNote;

            // On cancel, the dialog type and ShouldCall are restored before returning, so Note
            // stays untouched.
            if (!(await ModalDialog.ShowAsync()).Successful)
            {
                ModalDialogType = ModalDialogType.Unknown;

                ShouldCall = true;
                return;
            }

            ModalDialogType = ModalDialogType.Unknown;

            ShouldCall = true;
        }

        // Employee is captured first because GetDefaults replaces the whole Note.
        var employeeId = Note.EmployeeId;
        var employee = Note.Employee;

        Note = EntityService.GetDefaults<Note>();
        Note.BranchOffice = UtilityService.GetBranchOffice(true).ToInt();
        Note.EmployeeId = employeeId;
        Note.Employee = employee;

        await GetDate();

        if (!onParameterChanged)
            await AllDataDeleted.InvokeAsync();
    }

    /// <summary>
    /// Fills the note dates from the data service, only in sales control mode. Example: a server
    /// time of 10:15:42 becomes 10:15:00, PriorityHour becomes "10:15", and PriorityDate lands five
    /// business days later through AddBusinessDays.
    /// </summary>
    private async Task GetDate()
    {
        if (!IsSalesControl) return;

        Note.Date = await DataService.GetDate(Component);
        Note.Date = Note.Date?.AddSeconds(-Note.Date.Value.Second);
        Note.PriorityDate = Note.Date?.AddBusinessDays(5);
        Note.PriorityHour = $"{Note.Date:HH}:{Note.Date:mm}";
    }

    protected bool HasOutOfStock()
    {
        // IsSalesControl sits inside the lambda, so outside sales control this is always false; an
        // Availability of null does not count as out of stock.
        return Data != null && Data.Any(i => i.Availability() == false && IsSalesControl);
    }

    protected bool HasGlassFittings()
    {
        // Exact type comparison, so subclasses of OrderGlassFitting are not counted.
        return Data != null && Data.Any(i => i.GetType() == typeof(OrderGlassFitting));
    }

    /// <summary>
    /// Saves the note after the sale review dialog is confirmed. It does nothing when Data is null
    /// or empty, and it leaves the note unchanged when the dialog is cancelled.
    /// </summary>
    protected async Task SaveSale()
    {
        if (Data is not { Count: > 0 }) return;

        ShouldCall = false;

        ModalDialogType = ModalDialogType.SaleReview;

        if ((await ModalDialog.ShowAsync()).Successful)
        {
            if (Note.Priority == 1)
            {
                // With priority 1 the date part of PriorityDate is combined with PriorityHour.
                // Example: "14:30" gives hours 14, minutes 30 and seconds 0 on the same day.
                // TimeSpan.Parse throws a FormatException on text it cannot read.
                Note.PriorityDate = new DateTime(Note.PriorityDate?.Year ?? 2023,
                    Note.PriorityDate?.Month ?? 1, Note.PriorityDate?.Day ?? 1,
                    TimeSpan.Parse(Note.PriorityHour ?? "00:00").Hours,
                    TimeSpan.Parse(Note.PriorityHour ?? "00:00").Minutes,
                    TimeSpan.Parse(Note.PriorityHour ?? "00:00").Seconds);
            }
            else if (IsSalesControl)
            {
                await GetDate();
            }

            // Items with NoteStatus 3 are not removed; they stay in Data and, since their status
            // is not 0, are sent with IsActive false.
            foreach (var model in Data.Where(model => model.NoteStatus == 3))
            {
                model.IsActive = false;
            }

            // Each type list is rebuilt from scratch on every save, and items with NoteStatus 0
            // are left out of all four lists.
            Note.CutToSizeOrders = new List<OrderCutToSize>();
            Note.CutToSizeOrders.AddRange(
                Data.Where(i => i.GetType() == typeof(OrderCutToSize)).Cast<OrderCutToSize>()
                    .Where(i => i.NoteStatus != 0));

            Note.GlassFittingOrders = new List<OrderGlassFitting>();
            Note.GlassFittingOrders.AddRange(
                Data.Where(i => i.GetType() == typeof(OrderGlassFitting)).Cast<OrderGlassFitting>()
                    .Where(i => i.NoteStatus != 0));

            Note.GlassSheetOrders = new List<OrderGlassSheet>();
            Note.GlassSheetOrders.AddRange(
                Data.Where(i => i.GetType() == typeof(OrderGlassSheet)).Cast<OrderGlassSheet>()
                    .Where(i => i.NoteStatus != 0));

            Note.MeasureOrders = new List<OrderMeasure>();
            Note.MeasureOrders.AddRange(
                Data.Where(i => i.GetType() == typeof(OrderMeasure)).Cast<OrderMeasure>()
                    .Where(i => i.NoteStatus != 0));

            if (IsSalesControl)
            {
                // Status is 0 when the note holds cut-to-size or measure orders and 10 otherwise.
                Note.Status = Note.CutToSizeOrders?.Count > 0 || Note.MeasureOrders?.Count > 0
                    ? 0
                    : 10;
 
                if (Note.DeliveryType == null) Note.DeliveryType = 0;

                var post = await DataService.Post<Note>(Component, Note);

                // A null post result skips the notification, the Data rebuild and printing; Note
                // keeps the unsaved values.
                if (post != null)
                {
                    // The server's note replaces the local one, so Data is rebuilt from its lists
                    // before both PDFs are printed; order printing may clear the note afterwards.
                    Note = post;
                    Notification.Show(NotificationType.SaleSuccess, Component);

                    OrdersToDataList();

                    await PrintNotePdf(Component);
                    await PrintNotePdf(Enums.Component.SaleNoteOrder);
                }
            }
            else
            {
                Console.WriteLine(@"Updating...");

                if (await DataService.Put(Component, Note))
                    Notification.Show(NotificationType.UpdateSuccess, Component);
            }
        }

        ModalDialogType = ModalDialogType.Unknown;
        ShouldCall = true;

        StateHasChanged();
    }

    /// <summary>
    /// Rebuilds Data from the note's four order lists in a fixed order: cut-to-size, glass
    /// fittings, glass sheets, then measure orders. Assigning a new list means Data no longer
    /// refers to the list the parent passed in.
    /// </summary>
    private void OrdersToDataList()
    {
        if (Note == null!)
            throw new InvalidOperationException();

        Data = new List<IOrderModel>();

        if (Note.CutToSizeOrders is { Count: > 0 }) Data.AddRange(Note.CutToSizeOrders);
        if (Note.GlassFittingOrders is { Count: > 0 }) Data.AddRange(Note.GlassFittingOrders);
        if (Note.GlassSheetOrders is { Count: > 0 }) Data.AddRange(Note.GlassSheetOrders);
        if (Note.MeasureOrders is { Count: > 0 }) Data.AddRange(Note.MeasureOrders);

        StateHasChanged();
    }

    /// <summary>
    /// Grid data callback. On every fetch it updates FinalizeSale and the glass fitting flag,
    /// recalculates the price, then lets the request apply its sorting and paging to Data.
    /// </summary>
    protected async Task<GridDataProviderResult<IOrderModel>> NoteDataProvider(
        GridDataProviderRequest<IOrderModel> request)
    {
        // FinalizeSale is true in sales control mode, or when any item has a NoteStatus other than
        // 0.
        FinalizeSale = IsSalesControl || (Data?.Any(i => i.NoteStatus != 0) ?? false);
        if (Data?.Any(i => i.GetType() == typeof(OrderGlassFitting)) == true)
        {
            // The flag is only ever set to true here, never cleared.
            Note.HasGlassFittings = true;
        }

        CalculatePrice();

        return await Task.FromResult(request.ApplyTo(Data));
    }

    /// <summary>
    /// Subtotal sums the Total of every item, except that outside sales control items with
    /// NoteStatus 3 are skipped. Example: totals 40 and 60 plus a status 3 item of 30 give 100
    /// outside sales control and 130 inside it.
    /// </summary>
    private void CalculatePrice()
    {
        Note.Subtotal = 0;

        foreach (var model in Data?.Where(model => IsSalesControl || !(model.NoteStatus == 3)) ??
                              new List<IOrderModel>())
        {
            Note.Subtotal += model.Total;
        }

        // A null Freight counts as 0, so the rest of the sum still makes up the Total.
        // Priority payment counts only when Priority is 1. Example: subtotal 100, adjustments -10,
        // priority 1 with payment 20, freight 15 gives 125.
        Note.Total = Note.Subtotal + Note.Adjustments
                   + (Note.Priority == 1 ? Note.PriorityPayment ?? 0 : 0) + (Note.Freight ?? 0);

        // Example: a total of 125 with an advance of 50 leaves a balance of 75.
        Note.Balance = Note.Total - Note.Advance;
    }

    /// <summary>
    /// Glass fittings and sheets open the quantity modal, pre-filled with the row's quantity and
    /// marked as opened from the grid. Any other order type is handed to the parent through
    /// OrderSelected.
    /// </summary>
    protected async Task OnSelectedItemChanged(IOrderModel? orderModel)
    {
        ModelItem = orderModel;

        if (ModelItem == null)
            return;

        ShouldCall = false;

        switch (orderModel)
        {
            case OrderGlassFitting model:
                Model.GlassFitting = model.GlassFitting;
                Model.GlassSheet = null;

                Model.Quantity = model.Quantity;

                _openFromGrid = true;

                await OpenModal(ModalComponentType.Quantity);
                break;
            case OrderGlassSheet model2:
                Model.GlassSheet = model2.GlassSheet;
                Model.GlassFitting = null;

                Model.Quantity = model2.Quantity;

                _openFromGrid = true;

                await OpenModal(ModalComponentType.Quantity);
                break;
            default:
                await OrderSelected.InvokeAsync(orderModel);
                break;
        }

        ShouldCall = true;
    }

    /// <summary>
    /// In sales control mode, or for items with NoteStatus 1, the deletion needs confirmation and
    /// shows a success notification. Other items are passed to OrderDeleted at once and silently;
    /// the parent does the removal.
    /// </summary>
    protected async Task DeleteItemFromNote(IOrderModel? orderModel)
    {
        ModelItem = orderModel;
        if (ModelItem == null)
            return;

        if (IsSalesControl || orderModel?.NoteStatus == 1)
        {
            ShouldCall = false;

            ModalDialogType = ModalDialogType.DeleteOrder;

            if ((await ModalDialog.ShowAsync()).Successful)
            {
                await OrderDeleted.InvokeAsync(orderModel);
                Notification.Show(NotificationType.DeleteSuccess, Component);
            }

            ModalDialogType = ModalDialogType.Unknown;
            ShouldCall = true;
        }
        else
        {
            await OrderDeleted.InvokeAsync(orderModel);
        }
    }

    protected async Task RestoreItemToNote(IOrderModel? orderModel)
    {
        await OrderRestore.InvokeAsync(orderModel);
        // ModelItem is cleared only after the parent has handled the restore.
        ModelItem = null;
    }

    /// <summary>
    /// The picker modal is hidden first, then the full customer entity is loaded by the chosen
    /// view's Id.
    /// </summary>
    protected async Task OnCustomerChanged(CustomerView customer)
    {
        await ModalCustomers.HideAsync();

        Note.CustomerId = customer.Id;
        Note.Customer = await DataService.Get<Customer>(Component, customer.Id);
    }

    protected async Task OnEmployeeChanged(EmployeeView employee)
    {
        await ModalEmployees.HideAsync();

        Note.EmployeeId = employee.Id;
        Note.Employee = await DataService.Get<Employee>(Component, employee.Id);
    }

    /// <summary>
    /// The glass fitting is cleared and the quantity starts at 1. Since _openFromGrid stays false,
    /// SaveQuantity adds this quantity to an existing row for the same sheet.
    /// </summary>
    protected async Task OnGlassSheetChanged(GlassSheetView glassSheet)
    {
        await ModalGlassSheets.HideAsync();

        Model.GlassSheet = await DataService.Get<GlassSheet>(Component, glassSheet.Id);
        Model.GlassFitting = null;

        Model.Quantity = 1;

        await OpenModal(ModalComponentType.Quantity);
    }

    protected async Task OnGlassFittingChanged(GlassFittingView glassFitting)
    {
        await ModalGlassFittings.HideAsync();

        Model.GlassFitting = await DataService.Get<GlassFitting>(Component, glassFitting.Id);
        Model.GlassSheet = null;

        Model.Quantity = 1;

        await OpenModal(ModalComponentType.Quantity);
    }

    /// <summary>
    /// Changing priority discards any priority payment and annotations, then refreshes the dates in
    /// sales control mode.
    /// </summary>
    protected async Task OnPriorityChanged(int? value)
    {
        Note.Priority = value;
        Note.PriorityPayment = 0;
        Note.PriorityAnnotations = string.Empty;

        await GetDate();
    }

    protected void OnAdjustmentsChanged(float? value)
    {
        // A cleared field counts as 0, and totals are recomputed at once without a grid refresh.
        Note.Adjustments = value ?? 0;

        CalculatePrice();
    }

    protected void OnAdvancedChanged(float? value)
    {
        Note.Advance = value ?? 0;

        CalculatePrice();
    }

    /// <summary>
    /// Values 0 to 6 map to tabs or picker modals. Any other value throws before the offcanvas is
    /// hidden.
    /// </summary>
    protected async Task OnSaleOptionChanged(int value)
    {
        switch (value)
        {
            case 0:
                await TabChanged.InvokeAsync(TabType.CutToSize);
                break;
            case 1:
                await TabChanged.InvokeAsync(TabType.Tempered);
                break;
            case 2:
                await OpenModal(ModalComponentType.GlassFittings);
                break;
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
            default:
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }

        await Offcanvas.HideAsync();
    }

    protected async Task ShowSpecifications(IOrderModel i)
    {
        // ModelItem is set first so it holds the chosen item when the specifications modal opens.
        ModelItem = i;
        await ModalSpecifications.ShowAsync();
    }

    protected async Task OnPrintOptionsClosed()
    {
        Console.WriteLine($@"Modal closed on escape: {ModalPrintOptionsEsc}");
    }

    /// <summary>
    /// Merges the modal's quantity into Data. Sheets match on sheet Id; fittings match on fitting
    /// Id and PriceType. Example: an existing quantity of 3 and a modal value of 2 gives 5 from the
    /// picker and 2 from the grid.
    /// </summary>
    protected async Task SaveQuantity()
    {
        if (Model.GlassSheet != null)
        {
            var t = Data?.Where(i => i.GetType() == typeof(OrderGlassSheet)).Cast<OrderGlassSheet>()
                .FirstOrDefault(i => i.GlassSheet?.Id == Model.GlassSheet.Id);

            if (t != null)
            {
                t.Quantity = !_openFromGrid ? t.Quantity + (Model.Quantity ?? 0) : (Model.Quantity ?? 0);
                // The sheet total uses the sheet's current price, while the fitting branch below
                // uses the price stored on the row.
                t.Total = (Model.GlassSheet.Price ?? 0) * t.Quantity;
            }
            else
            {
                // New rows get Id 0, NoteId 0, NoteStatus 1 and IsActive true.
                var glassSheet = new OrderGlassSheet
                {
                    Id = 0,
                    Price = Model.GlassSheet.Price ?? 0,
                    Quantity = Model.Quantity ?? 0,
                    Total = ((Model.GlassSheet.Price ?? 0) * (Model.Quantity ?? 0)),
                    Status = 0,
                    GlassSheetId = Model.GlassSheet.Id,
                    GlassSheet = Model.GlassSheet,
                    NoteId = 0,
                    NoteStatus = 1,
                    IsActive = true
                };

                Data?.Add(glassSheet);
            }

            ModelItem = null;
        }

        if (Model.GlassFitting != null)
        {
            var t = Data?.Where(i => i.GetType() == typeof(OrderGlassFitting)).Cast<OrderGlassFitting>()
                .FirstOrDefault(i => i.GlassFitting?.Id == Model.GlassFitting.Id &&
                                     i.PriceType == Model.PriceType);

            if (t != null)
            {
                t.Quantity = !_openFromGrid ? t.Quantity + (Model.Quantity ?? 0) : (Model.Quantity ?? 0);
                t.Total = t.Price * t.Quantity;

                Console.WriteLine($@"Test: {t}");
            }
            else
            {
                // PriceType 0 selects the price with glass; any other value selects the price
                // without glass. A missing price counts as 0.
                var pricePartial = Model.PriceType == 0
                    ? Model.GlassFitting.PriceWithGlass ?? 0
                    : Model.GlassFitting.PriceWithoutGlass ?? 0;
                var glassFitting = new OrderGlassFitting
                {
                    Id = 0,
                    PriceType = Model.PriceType ?? 0,
                    Price = pricePartial,
                    Quantity = Model.Quantity ?? 0,
                    Total = pricePartial * (Model.Quantity ?? 0),
                    Status = 0,
                    GlassFittingId = Model.GlassFitting.Id,
                    GlassFitting = Model.GlassFitting,
                    NoteId = 0,
                    NoteStatus = 1,
                    IsActive = true
                };

                Data?.Add(glassFitting);

                Note.HasGlassFittings = true;
            }

            ModelItem = null;
        }

        // Reset here so the next picker selection adds quantities again.
        _openFromGrid = false;

        await ModalQuantity.HideAsync();
        await RefreshGrid();
    }

    protected async Task OpenPriorityModal()
    {
        // Dates are refreshed only when Priority is exactly 0; a null priority keeps them.
        if (Note.Priority == 0)
        {
            await GetDate();
        }

        await OpenModal(ModalComponentType.Priority);
    }

    protected async Task SavePriority()
    {
        await ModalPriority.HideAsync();
        await RefreshGrid();
    }

    #region Printing

    /// <summary>
    /// Prints the note PDF, or a quotation when isSaleNote is false. With no items it only shows a
    /// warning, tagged as a quotation in sales control mode.
    /// </summary>
    private async Task PrintNote(bool openFromModal, bool isSaleNote = true)
    {
        if (Data is not { Count: > 0 })
        {
            Notification.Show(NotificationType.PrintWarning,
                IsSalesControl ? Enums.Component.SaleNoteQuotation : Enums.Component.SaleNote);
            return;
        }

        if (openFromModal)
        {
            ModalPrintOptionsEsc = false;
            await ModalPrintOptions.HideAsync();
            // Pauses 350 ms after hiding the print options modal before printing.
            await Task.Delay(350);
        }

        await PdfService.PrintNote(Data, Note, isSaleNote);
    }

    /// <summary>
    /// Measure orders take precedence. When any exist, printing waits until every one has passed
    /// through the system generator. Otherwise cut-to-size orders print at once, and in sales
    /// control mode the note is cleared in both of these branches.
    /// </summary>
    private async Task PrintOrders(bool openFromModal)
    {
        if (Data is not { Count: > 0 })
        {
            Notification.Show(NotificationType.PrintWarning,
                IsSalesControl ? Enums.Component.SaleNoteQuotation : Enums.Component.SaleNote);
            return;
        }

        if (openFromModal)
        {
            ModalPrintOptionsEsc = false;
            await ModalPrintOptions.HideAsync();
            await Task.Delay(350);
        }

        _hasCutToSizeOrders = Data.Any(i => i.GetType() == typeof(OrderCutToSize));
        _hasMeasureOrders = Data.Any(i => i.GetType() == typeof(OrderMeasure));

        if (_hasMeasureOrders)
        {
            _measureOrders = Data.Where(i => i.GetType() == typeof(OrderMeasure)).Cast<OrderMeasure>().ToList();
            _measureOrderIndex = 0;

            // System models are loaded before GenerateSystemModel, which looks each measure order
            // up by SystemModelId.
            await ListService.GetSystemModels(true);

            await GenerateSystemModel();
        }
        else if (_hasCutToSizeOrders)
        {
            await PdfService.PrintOrder(Data, Note);

            if (IsSalesControl)
                await ClearNote();
        }
        else if (!IsSalesControl)
        {
            Notification.Show(NotificationType.NothingToPrintWarning, Component, Loc);
        }
        else
        {
            // Sales control mode with neither order type prints nothing and just clears the note.
            await ClearNote();
        }
    }

    /// <summary>
    /// Routes a print request by component; components other than these three throw.
    /// </summary>
    protected async Task PrintNotePdf(Enums.Component component,
        bool openFromModal = false)
    {
        switch (component)
        {
            case Enums.Component.SaleNote:
                await PrintNote(openFromModal);
                break;
            case Enums.Component.SaleNoteQuotation:
                await PrintNote(openFromModal, false);
                break;
            case Enums.Component.SaleNoteOrder:
                await PrintOrders(openFromModal);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(component), component, null);
        }
    }

    /// <summary>
    /// Prepares the measure order at _measureOrderIndex for the system generator modal and opens
    /// it. The chain continues when the modal reports an image through OnSystemModelImageChanged.
    /// </summary>
    private async Task GenerateSystemModel()
    {
        if (_measureOrders != null)
        {
            var measure = _measureOrders[_measureOrderIndex];
            var systemModelTmp =
                ListService.SystemModels?.FirstOrDefault(j => j.Id == measure.SystemModelId);

            // A measure order whose system model is not in the loaded list stops the whole print
            // chain.
            if (systemModelTmp == null)
                throw new InvalidOperationException();

            // Null stored values fall back to -1 before going through the enum conversion
            // extensions.
            var components = systemModelTmp.Components?.Select(j => new SystemComponent
            {
                Type = (j.Type ?? -1).ToSystemComponentType(),
                Base = (j.Base ?? -1).ToSystemComponentBase(),
                Position = (j.Position ?? -1).ToSystemComponentPosition(),
                Percent = (j.Percent ?? -1).ToSystemComponentPositionPercent()
            }).ToList();

            Wrapper.MeasureModel = measure.ToMeasureModel();

            Wrapper.SystemModel = new SystemModel
            {
                Id = systemModelTmp.Id,
                Type = (systemModelTmp.Type ?? -1).ToSystemType(),
                SubType = (systemModelTmp.Subtype ?? -1).ToSystemSubType(),
                Remark = (systemModelTmp.Remark ?? -1).ToSystemRemark(),
                Uid = systemModelTmp.Uid ?? -1,
                Components = components!
            };

            // Keys 0 to 7 tag the measure values in a fixed order: fixed, door, overall and extra
            // width and height.
            Wrapper.LabelSystemsMeasure = new List<KeyValuePair<int, float?>>
            {
                new(0, Wrapper.MeasureModel.FixedWidth),
                new(1, Wrapper.MeasureModel.FixedHeight),
                new(2, Wrapper.MeasureModel.DoorWidth),
                new(3, Wrapper.MeasureModel.DoorHeight),
                new(4, Wrapper.MeasureModel.Width),
                new(5, Wrapper.MeasureModel.Height),
                new(6, Wrapper.MeasureModel.ExtraWidth),
                new(7, Wrapper.MeasureModel.ExtraHeight)
            };

            // Only finished and gap measure concepts are accepted; any other concept throws.
            Wrapper.FinishedMeasure = Wrapper.MeasureModel.SaleConcept switch
            {
                SaleConcept.FinishedMeasure => true,
                SaleConcept.GapMeasure => false,
                _ => throw new InvalidOperationException()
            };

            await ModalSystemGenerator.ShowAsync();
        }
    }

    protected async Task PrintLabel()
    {
        if (Data is null)
            return;

        // Labels print for all of Data; the print options modal is hidden only after printing
        // returns.
        await ZplService.Print(Component, Data);
        await ModalPrintOptions.HideAsync();
    }

    /// <summary>
    /// Stores the generated image on the current measure order and copies Disaggregated back into
    /// Data. It then either moves to the next measure order or prints. Example: with three measure
    /// orders the index goes 0, 1, 2, and the third image triggers PrintOrder.
    /// </summary>
    protected async Task OnSystemModelImageChanged(byte[]? image)
    {
        if (_measureOrders == null || Data == null)
        {
            return;
        }

        _measureOrders[_measureOrderIndex].SystemModelImage = image;

        // Waits 2000 ms before hiding the generator modal, then another 350 ms before continuing.
        await Task.Delay(2000);

        await ModalSystemGenerator.HideAsync();

        await Task.Delay(350);

        // The Data entry is found by exact OrderMeasure type and the Id of the wrapper's measure
        // model; if none is found, this throws.
        var orderMeasure = Data.FirstOrDefault(i =>
            i.GetType() == typeof(OrderMeasure) && i.Id == Wrapper.MeasureModel?.Id);

        if (orderMeasure is null)
        {
            throw new InvalidOperationException();
        }

        ((OrderMeasure)Convert.ChangeType(orderMeasure, typeof(OrderMeasure))).Disaggregated =
            Wrapper.MeasureModel?.Disaggregated;

        if (_measureOrderIndex < _measureOrders.Count - 1)
        {
            _measureOrderIndex++;

            await GenerateSystemModel();
        }
        else
        {
            await PdfService.PrintOrder(Data, Note);

            if (IsSalesControl)
                await ClearNote();
        }
    }

    #endregion

    /// <summary>
    /// Validated input of the quantity modal: Quantity is required and must be at least 1, and
    /// PriceType is required and must not be negative.
    /// </summary>
    protected class SaleNoteModel
    {
        public GlassSheet? GlassSheet { get; set; }
        public GlassFitting? GlassFitting { get; set; }

        [Required(ErrorMessageResourceType = typeof(SharedLocalizer), ErrorMessageResourceName = "Validation_Required")]
        [Range(1, int.MaxValue, ErrorMessageResourceType = typeof(SharedLocalizer), ErrorMessageResourceName = "Validation_Check")]
        public int? Quantity { get; set; }

        [Required(ErrorMessageResourceType = typeof(SharedLocalizer), ErrorMessageResourceName = "Validation_Required")]
        [Range(0, int.MaxValue, ErrorMessageResourceType = typeof(SharedLocalizer), ErrorMessageResourceName = "Validation_Check")]
        public int? PriceType { get; set; }
    }

    /// <summary>
    /// State given to the system generator modal for one measure order. FinishedMeasure is true for
    /// finished measures and false for gap measures.
    /// </summary>
    protected class SystemModelWrapper
    {
        public MeasureModel? MeasureModel { get; set; }
        public SystemModel? SystemModel { get; set; }
        public List<KeyValuePair<int, float?>>? LabelSystemsMeasure { get; set; }
        public bool FinishedMeasure { get; set; }
    }
}
