/*
 * Shows a paged grid of order cards sorted by priority and lets staff open an order's details,
 * file or edit a process error report and, as administrators, set an order's process status by
 * hand. On start it reads the user's role, page size and chosen process stage, then DataProvider
 * fetches the first page; filter, page-size, page and stage changes all call DataProvider again.
 * Barcode scans and card menu actions fill the shared fields _model, _orderProcessView or
 * _processError before opening one of three modals, whose render templates read those fields. Each
 * field must therefore be set before its modal's ShowAsync call.
 */
using System.Linq.Expressions;
using Data;
using Data.Models;
using Data.Utilities;
using Data.Views;
using Data.Views.Base;
using FluentValidation;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using WebApp.Models;
using ProcessOrder = WebApp.Support.Enums.ProcessOrder;
using WebApp.Services;
using WebApp.Shared.Controls;
using WebApp.Shared.GridTemplates;
using WebApp.Shared.ModalTemplates;
using WebApp.Shared.OrderTemplates;
using WebApp.Shared.StatusTemplates;
using WebApp.Support;
using WebApp.Support.Components.Base;
using WebApp.Support.Components.Settings;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using static Havit.Blazor.Components.Web.Bootstrap.BootstrapIcon;
using static WebApp.Support.Enums.BarcodeStatus;
using static WebApp.Support.Enums.Component;
using static WebApp.Support.Enums.ComponentDisplayMode;
using static WebApp.Support.Enums.ModalType;
using static WebApp.Support.Enums.NotificationType;
using static WebApp.Support.Enums.PriorityType;
using static WebApp.Support.Enums.ProcessOrder;
using static WebApp.Support.Enums.UserRole;
using static WebApp.Support.Extensions.Extensions;
using Extensions = WebApp.Support.Extensions.Extensions;

namespace WebApp.Components.Order.Process;

/// <summary>
/// Both type arguments are OrderProcessView; Settings, DisplayMode, ShouldCall, ModalType,
/// ModalCss, Loc and the services used below are not declared in this class and come through
/// BaseComponent.
/// </summary>
public class ProcessOrders : BaseComponent<OrderProcessView, OrderProcessView>
{
// PROPERTIES
    private BarcodeStatus _barcodeStatus = Idle;
    /// <summary>
    /// Detail record shown in the details modal and read by the manual control modal. Its concrete
    /// type (cut-to-size, glass sheet or measure) decides which process list GetProcesses offers.
    /// It is null until the first scan or menu action, and HighPriority then returns false.
    /// </summary>
    private IOrderDetailsView? _model;
    /// <summary>
    /// Copied from each response for the pager; it starts at 1 so the pager has a valid count
    /// before the first fetch.
    /// </summary>
    private int _totalPages = 1;
    /// <summary>
    /// Makes DataProvider build the filter from saved grid filters only on the first fetch;
    /// afterwards _query changes only through OnQueryChanged.
    /// </summary>
    private bool _firstRequest = true;
    /// <summary>
    /// Selected process stage as an int, kept in local storage under "process". It is sent as the
    /// path suffix when details are loaded and copied into new error reports.
    /// </summary>
    private int _process;
    /// <summary>
    /// Order being edited in the manual control modal, or the order found by a category 88 scan.
    /// Closing the manual control modal sets it to null, which empties that modal's body and
    /// footer.
    /// </summary>
    private OrderProcessView? _orderProcessView;
    /// <summary>
    /// Report bound to the error modal's form. _processErrorSource holds a clone taken when an
    /// existing report is loaded, so SaveProcessError can skip the PUT when nothing changed.
    /// </summary>
    private ProcessError? _processError;
    private ProcessError? _processErrorSource;
    /// <summary>
    /// Pair passed to DataService.Get: the first item is the search text, which GridEmpty also
    /// shows, and the second is the filter string.
    /// </summary>
    private (string, string) _query = (string.Empty, string.Empty);
    /// <summary>
    /// First configured page size, used until the stored value is read in OnInitializedAsync.
    /// </summary>
    private int _itemsPerPage = Constants.ItemsPerPage[0];
    
// COMPONENT REFERENCES
    private Havit.Blazor.Components.Web.Bootstrap.HxModal? _modalDetails;
    private Havit.Blazor.Components.Web.Bootstrap.HxModal? _modalManualProcessControl;
    private Havit.Blazor.Components.Web.Bootstrap.HxModal? _modalProcessError;
    
// DATA PROVIDERS
    private PagedResult<OrderProcessView>? _data;
    /// <summary>
    /// Zero-based, as HxPager uses it; DataProvider adds one, so index 2 requests page 3.
    /// </summary>
    private int _currentPageIndex;

// INITIALIZATION
    protected override async Task OnInitializedAsync()
    {
        // Runs before the local storage reads below, because their keys are built from
        // Settings.Component and Settings.UserRole.
        Initialize(Extensions.GetRole((await AuthenticationState).User));

        // Page size is stored per component and role; if nothing is stored, the first configured
        // size is used.
        _itemsPerPage = LocalStorage.Get(Extensions.ItemsPerPage(Settings.Component, Settings.UserRole), Constants.ItemsPerPage[0]);
        // With no stored stage, Cut is selected.
        _process = LocalStorage.Get("process", Extensions.ToInt(ProcessOrder.Cut));

        await DataProvider();
    }

// DATA PROCUREMENT
    private async Task DataProvider()
    {
        // On the first call the search text is empty and the filter string comes from the saved
        // grid filters for this component and role, or from an empty FilterModel when none are
        // saved, formatted for the current DisplayMode.
        if (_firstRequest)
        {
            _firstRequest = false;
            _query = 
            (
                string.Empty, 
                LocalStorage.Get(Extensions.GridFilters(Settings.Component, Settings.UserRole), new FilterModel()).FilterString(Settings.Component, DisplayMode)
            );
        }
        
        // Always sorted by priority descending, with the page index converted to the one-based
        // page number the service expects.
        _data      = await DataService.Get<OrderProcessView>("Priority;DESC", _itemsPerPage, _currentPageIndex + 1, _query);
        // Kept separately so the pager still has a count when _data is replaced.
        _totalPages = _data.TotalPages;
    }
    
// SUPPORT METHODS
    private static string HeaderCss(OrderProcessView value)
    {
        // A Normal order takes its colour name from its process status and a High order from the
        // High priority name, producing a class such as "<name>-process". Any other priority
        // throws ArgumentOutOfRangeException while the cards are being rendered.
        var color = Extensions.To<PriorityType>(value.Priority) switch
        {
            Normal => Extensions.GetName<ProcessOrder>(Extensions.To<ProcessOrder>(value.Status), false, true),
            PriorityType.High => Extensions.GetName<PriorityType>(PriorityType.High, false, true),
            _ => throw new ArgumentOutOfRangeException(nameof(value.Priority), value.Priority, null)
        };
        
        return $"d-flex justify-content-between {color}-process";
    }
    
// EVENT CALLBACKS
    private async Task OnQueryChanged((string, string) value)
    {
        // A new filter can yield fewer pages than the current index, so the grid goes back to the
        // first page before fetching.
        _query            = value;
        _currentPageIndex = 0;
        await DataProvider();
    }
    
    private async Task SaveProcessError()
    {
        // An Id of 0 is treated as a report not yet stored, so it is posted; otherwise it is put
        // only when it differs from the snapshot taken in Report.
        if (_processError!.Id == 0)
        {
            // The success notification appears only when Post returns a non-null result; the modal
            // closes either way.
            if (await DataService.Post(_processError) is not null)
            {
                NotificationService.Show(NotificationMessage.Add, Success, null, Extensions.Preposition(ProcessErrorReport, Loc), Extensions.Singular(ProcessErrorReport, Loc));
            }
        }
        else if (!new ObjectsComparer.Comparer<ProcessError>().Compare(_processError, _processErrorSource))
        {
            if (await DataService.Put(_processError))
            {
                NotificationService.Show(NotificationMessage.Update, Success, null, Extensions.Preposition(ProcessErrorReport, Loc), Extensions.Singular(ProcessErrorReport, Loc));
            }
        }

        // Reached on every path, including a failed save or no change, so the modal always closes
        // after a valid submit.
        await _modalProcessError!.HideAsync();
    }

    private async Task SaveOrderStatus()
    {
        // Put goes to the "/status" route with the edited Status. Only on success does the modal
        // close and the grid reload; on failure the modal stays open.
        if (await DataService.Put(_orderProcessView!, "/status"))
        {
            NotificationService.Show(NotificationMessage.Update, Success, null, Extensions.Preposition(ProcessErrorReport, Loc), Extensions.Singular(ProcessErrorReport, Loc));
            await _modalManualProcessControl!.HideAsync();
            await DataProvider();
        }
    }

    /// <summary>
    /// The new size is saved under the same component and role key read at start, and the grid goes
    /// back to the first page because the old index may no longer exist.
    /// </summary>
    private async Task OnItemsPerPageChanged(int value)
    {
        _itemsPerPage = value;
        LocalStorage.Set(Extensions.ItemsPerPage(Settings.Component, Settings.UserRole), value);
        _currentPageIndex = 0;
        await DataProvider();
    }

    /// <summary>
    /// Raised by HxPager with a zero-based index, which DataProvider converts to a page number.
    /// </summary>
    private async Task OnCurrentPageIndexChanged(int value)
    {
        _currentPageIndex = value;
        await DataProvider();
    }
    
    /// <summary>
    /// Receives (category, prefix, number) from GridHeader. A category of 90 or a number of -1 is
    /// ignored.
    /// </summary>
    private async Task OnOrderScanned((int category, int prefix, int number) value)
    {
        if (value.category == 90 || value.number == -1) return;
        
        // Category 88 does not open the details dialog: it looks the order up by concept prefix and
        // id (one match at most, so on the first page), then opens the error report dialog for it.
        if (value.category == 88)
        {
            var result = await DataService.Get<OrderProcessView>
                ("Priority;DESC", _itemsPerPage, 1, (string.Empty, $"OrderConcept:{value.prefix};Id:{value.number}"));
            // When no order matches, this is null, and Report then opens a blank new report with a
            // null Concept and OrderId.
            _orderProcessView = result.Items?.FirstOrDefault();

            await Report(_orderProcessView);
            return;
        }

        // Category 89 only writes a console message; no modal opens.
        if (value.category == 89)
        {
            Console.WriteLine("Unexpected code!");
            return;
        }

        // Categories 65, 66 and 67 choose the detail type, which is fetched by the scanned number
        // with the current stage as suffix, e.g. "/3" when _process is 3. Any other category
        // throws ArgumentOutOfRangeException.
        _model = value.category switch
        {
            65 => await DataService.Get<OrderCutToSizeDetailsView>(value.number, $"/{_process}"),
            66 => await DataService.Get<OrderGlassSheetDetailsView>(value.number, $"/{_process}"),
            67 => await DataService.Get<OrderMeasureDetailsView>(value.number, $"/{_process}"),
            _ => throw new ArgumentOutOfRangeException("type", value.category, null)
        };

        // A missing order shows a danger notification naming "category-number", e.g. "65-1234",
        // and the details modal stays closed.
        if (_model is null)
        {
            NotificationService.Show(NotificationMessage.ProcessOrder, Danger, null, $"{value.category}-{value.number}");
            return;
        }
        
        await _modalDetails!.ShowAsync();
    }

    /// <summary>
    /// Read three times while the details modal renders; it is false when _model is null.
    /// </summary>
    private bool HighPriority() => _model?.Priority.To<PriorityType>() == PriorityType.High;

    private async Task GetModel(OrderProcessView order, bool asAdmin)
    {
       // Eleven sale concepts load the cut-to-size view, GlassSheet loads the glass sheet view,
       // and the two measure concepts load the measure view; any other concept throws. With
       // asAdmin the suffix is "/-1" instead of the selected stage, e.g. "/-1" rather than "/3".
       _model = Extensions.To<SaleConcept>(order.Concept) switch
        {
            SaleConcept.CutToSize or SaleConcept.FlatEdgeTempered or SaleConcept.SeamedEdgeTempered or 
                SaleConcept.TemplateTempered or SaleConcept.TemplateNotTempered or SaleConcept.LaminateTempered or
                SaleConcept.LaminateNotTempered or SaleConcept.LaminateArmored or SaleConcept.DuoventTempered or
                SaleConcept.DuoventNotTempered or SaleConcept.ProcessTempered
                => await DataService.Get<OrderCutToSizeDetailsView>(order.Id, $"/{(asAdmin ? -1 : _process)}"),
            SaleConcept.GlassSheet 
                => await DataService.Get<OrderGlassSheetDetailsView>(order.Id, $"/{(asAdmin ? -1 : _process)}"),
            SaleConcept.FinishedMeasure or SaleConcept.GapMeasure 
                => await DataService.Get<OrderMeasureDetailsView>(order.Id, $"/{(asAdmin ? -1 : _process)}"),
            _ => throw new ArgumentOutOfRangeException(nameof(order.Concept), order.Concept, null)
        };
    }
    
    /// <summary>
    /// The order is stored first and the model loaded next, because the modal body reads
    /// _orderProcessView and GetProcesses reads _model as soon as it shows.
    /// </summary>
    private async Task ManualProcessControl(OrderProcessView order, bool asAdmin = false)
    {
        _orderProcessView = order;
        await GetModel(order, asAdmin);
        await _modalManualProcessControl!.ShowAsync();
    }
    
    private IEnumerable<KeyValuePair<int, string>> GetProcesses()
    {
        // The cut-to-size and measure lists are built from the loaded item, while the glass sheet
        // list takes no argument. A null or other _model throws, so this must only run after
        // GetModel.
        var processes = _model switch
        {
            OrderCutToSizeDetailsView item => Extensions.GetProcessList(item),
            OrderGlassSheetDetailsView => Extensions.GetProcessList(),
            OrderMeasureDetailsView item => Extensions.GetProcessList(item),
            _ => throw new ArgumentOutOfRangeException(nameof(_model), _model, null)
        };

        // Each stage becomes its int value paired with localized text, matching the int? value
        // bound by the select.
        return processes.Select(i => new KeyValuePair<int, string>(Extensions.ToInt(i), Extensions.ToString(i, Loc)));
    }
    
    /// <summary>
    /// Admin menu calls pass asAdmin true, so details load with "/-1" instead of the selected
    /// stage.
    /// </summary>
    private async Task Details(OrderProcessView order, bool asAdmin = false)
    {
        await GetModel(order, asAdmin);
        await _modalDetails!.ShowAsync();
    }
    
    private async Task Report(OrderProcessView? order)
    {
        // Loads active employees into ListService.Employees, which feeds the employee select in
        // the report form.
        await ListService.GetEmployees(onlyActive: true);
        
        // No order, or an order without a report, gets a new report from the entity defaults,
        // pre-filled with the current stage and the order's concept and id. ModalType Add then
        // drives the modal title.
        if (order?.ReportId is null)
        {
            _processError = await EntityService.GetDefaults<ProcessError>();
            _processError.Process = _process;
            _processError.Concept = order?.Concept;
            _processError.OrderId = order?.Id;
            ModalType = Add;
        }
        else
        {
            // An existing report is loaded by ReportId; a null response throws
            // InvalidOperationException. The clone kept in _processErrorSource is what
            // SaveProcessError compares against.
            _processError = await DataService.Get<ProcessError>(order.ReportId) ?? throw new InvalidOperationException();
            _processErrorSource = _processError.CloneItem();
            ModalType = Update;
        }
        
        await _modalProcessError!.ShowAsync();
    }

// LAYOUT
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals per call site so Blazor's diff can match frames
        // between renders; keep them unique and unchanged when editing this method.
        builder.OpenComponent<GridHeader>(0);
        builder.AddAttribute(1, "Settings", Settings);
        builder.AddAttribute(2, "DisplayMode", DisplayMode);
        builder.AddAttribute(3, "ShouldCall", ShouldCall);
        // Every header callback is created with this component as receiver so the component
        // re-renders after the handler finishes.
        builder.AddAttribute(4, "Query", EventCallback.Factory.Create<(string, string)>(this, OnQueryChanged));
        builder.AddAttribute(5, "ItemsPerPage", _itemsPerPage);
        builder.AddAttribute(6, "ItemsPerPageChanged", EventCallback.Factory.Create<int>(this, OnItemsPerPageChanged));
        builder.AddAttribute(7, "OrderScanned", EventCallback.Factory.Create<(int, int, int)>(this, OnOrderScanned));
        builder.CloseComponent();

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "d-flex justify-content-end");
        builder.OpenComponent<HxSelect<int, KeyValuePair<int, string>>>(11);
        builder.AddAttribute(12, "Label", "Process");
        builder.AddAttribute(13, "Nullable", false);
        builder.AddAttribute(14, "AutoSort", false);
        // The stage choice is saved under "process" and the grid is fetched again; the page index
        // is left unchanged.
        builder.AddAttribute(15, "Data", Extensions.ToCollection<ProcessOrder>(Loc));
        builder.AddAttribute(16, "Value", _process);
        builder.AddAttribute(17, "ValueExpression", (Expression<Func<int>>)(() => _process));
        builder.AddAttribute(18, "ValueChanged", EventCallback.Factory.Create<int>(this, async value =>
        {
            _process = value;
            LocalStorage.Set("process", value);
            await DataProvider();
        }));
        builder.AddAttribute(19, "TextSelector", new Func<KeyValuePair<int, string>, string>(i => i.Value));
        builder.AddAttribute(20, "ValueSelector", new Func<KeyValuePair<int, string>, int>(i => i.Key));
        builder.CloseComponent();
        builder.CloseElement();

        // A missing or empty page shows GridEmpty with the current search text, and the pager is
        // not rendered.
        if (_data?.Items == null || _data.Items.Count == 0)
        {
            builder.OpenComponent<GridEmpty>(21);
            builder.AddAttribute(22, "Settings", Settings);
            builder.AddAttribute(23, "SearchQuery", _query.Item1);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "row row-cols-1 row-cols-lg-2 row-cols-xxl-3 g-3 mt-0");

            // Each card's lambdas capture their own item, because a foreach variable is a new
            // variable on each iteration, so menu actions act on the clicked order.
            foreach (var item in _data.Items)
            {
                builder.OpenElement(26, "div");
                builder.AddAttribute(27, "class", "col d-flex justify-content-center");
                builder.OpenComponent<HxCard>(28);
                builder.AddAttribute(29, "CssClass", "w-100");
                builder.AddAttribute(30, "HeaderCssClass", HeaderCss(item));
                builder.AddAttribute(31, "HeaderTemplate", (RenderFragment)(header =>
                {
                    header.AddContent(32, Extensions.Selector(item, "Id", Loc));

                    // A warning flag appears on cards whose order already has an error report.
                    if (item.ReportId.HasValue)
                    {
                        header.OpenElement(33, "h6");
                        header.AddAttribute(34, "class", "position-absolute top-0 start-0 translate-middle");
                        header.OpenComponent<HxTooltip>(35);
                        header.AddAttribute(36, "Text", Loc.Shared["ButtonProcessError_Tooltip"].Value);
                        header.AddAttribute(37, "ChildContent", (RenderFragment)(tooltip =>
                        {
                            tooltip.OpenElement(38, "span");
                            tooltip.AddAttribute(39, "class", "badge bg-warning text-dark");
                            tooltip.OpenComponent<HxIcon>(40);
                            tooltip.AddAttribute(41, "Icon", Flag);
                            tooltip.CloseComponent();
                            tooltip.CloseElement();
                        }));
                        header.CloseComponent();
                        header.CloseElement();
                    }

                    // Only Administration sees the card menu; its Details and manual control
                    // actions pass asAdmin true, and its report action opens the order's existing
                    // report or a new one.
                    if (Settings.UserRole == Administration)
                    {
                        header.OpenComponent<HxContextMenu>(42);
                        header.AddAttribute(43, "ChildContent", (RenderFragment)(menu =>
                        {
                            menu.OpenComponent<HxContextMenuItem>(44);
                            menu.AddAttribute(45, "Text", Loc.Shared["ButtonDetails_Text"].Value);
                            menu.AddAttribute(46, "Icon", InfoCircle);
                            menu.AddAttribute(47, "OnClick", EventCallback.Factory.Create(this, () => Details(item, asAdmin: true)));
                            menu.CloseComponent();

                            menu.OpenComponent<HxContextMenuItem>(49);
                            menu.AddAttribute(50, "Text", Loc.Shared["ButtonProcessError_Text"].Value);
                            menu.AddAttribute(51, "Icon", Flag);
                            menu.AddAttribute(52, "OnClick", EventCallback.Factory.Create(this, () => Report(item)));
                            menu.CloseComponent();

                            menu.OpenComponent<HxContextMenuItem>(54);
                            menu.AddAttribute(55, "Text", Loc.Shared["ButtonManualProcessControl_Text"].Value);
                            menu.AddAttribute(56, "Icon", UiChecksGrid);
                            menu.AddAttribute(57, "OnClick", EventCallback.Factory.Create(this, () => ManualProcessControl(item, asAdmin: true)));
                            menu.CloseComponent();
                        }));
                        header.CloseComponent();
                    }
                }));
                builder.AddAttribute(58, "BodyTemplate", (RenderFragment)(body =>
                {
                    // The form has no submit handler; it only lays out read-only values formatted
                    // by Selector.
                    body.OpenComponent<EditForm>(59);
                    body.AddAttribute(60, "Model", item);
                    body.AddAttribute(61, "ChildContent", (RenderFragment<EditContext>)(context => form =>
                    {
                        form.OpenElement(62, "div");
                        form.AddAttribute(63, "class", "row");

                        form.OpenElement(64, "div");
                        form.AddAttribute(65, "class", "col-6 mb-3");
                        form.OpenComponent<ComplexInput>(66);
                        form.AddAttribute(67, "Label", Loc.Form["Label_Note"].Value);
                        form.AddAttribute(68, "ContainerCssClass", "w-100");
                        form.AddAttribute(69, "Value", Extensions.Selector(item, "NoteId", Loc));
                        form.CloseComponent();
                        form.CloseElement();

                        form.OpenElement(71, "div");
                        form.AddAttribute(72, "class", "col-6 mb-3");
                        form.OpenComponent<ComplexInput>(73);
                        form.AddAttribute(74, "Label", Loc.Form["Label_Priority"].Value);
                        form.AddAttribute(75, "Value", Extensions.Selector(item, "Priority", Loc));
                        form.CloseComponent();
                        form.CloseElement();

                        form.OpenElement(77, "div");
                        form.AddAttribute(78, "class", "col-12 mb-3");
                        form.OpenComponent<ComplexInput>(79);
                        form.AddAttribute(80, "Label", Loc.Form["Label_Customer"].Value);
                        form.AddAttribute(81, "Value", Extensions.Selector(item, "Customer", Loc));
                        form.CloseComponent();
                        form.CloseElement();

                        form.OpenElement(83, "div");
                        form.AddAttribute(84, "class", "col-12 mb-3");
                        form.OpenComponent<ComplexInput>(85);
                        form.AddAttribute(86, "Label", Loc.Form["Label_PriorityDate"].Value);
                        form.AddAttribute(87, "Value", Extensions.Selector(item, "Date", Loc));
                        form.CloseComponent();
                        form.CloseElement();

                        form.OpenElement(89, "div");
                        form.AddAttribute(90, "class", "col-12");
                        form.OpenComponent<ComplexInput>(91);
                        form.AddAttribute(92, "Label", Loc.Form["Label_Concept"].Value);
                        form.AddAttribute(93, "Value", Extensions.Selector(item, "Concept", Loc));
                        form.CloseComponent();
                        form.CloseElement();

                        form.CloseElement();
                    }));
                    body.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.CloseElement();

            // Receives _totalPages from the last fetch and reports page changes back through
            // OnCurrentPageIndexChanged.
            builder.OpenComponent<HxPager>(94);
            builder.AddAttribute(95, "TotalPages", _totalPages);
            builder.AddAttribute(96, "CssClass", "mt-5");
            builder.AddAttribute(97, "CurrentPageIndex", _currentPageIndex);
            builder.AddAttribute(98, "CurrentPageIndexChanged", EventCallback.Factory.Create<int>(this, OnCurrentPageIndexChanged));
            builder.CloseComponent();
        }

        builder.OpenComponent<HxModal>(99);
        // Details modal; closing it returns the barcode status to Idle.
        builder.AddAttribute(100, "OnClosed", EventCallback.Factory.Create(this, () => _barcodeStatus = Idle));
        builder.AddAttribute(101, "Size", ModalSize.ExtraLarge);
        builder.AddAttribute(102, "HeaderCssClass", "d-flex gap-2");
        // High-priority orders get a red border, a warning badge and a "HIGH" prefix in the title.
        builder.AddAttribute(103, "ContentCssClass", HighPriority() ? "border border-5 border-danger-subtle" : string.Empty);
        builder.AddAttribute(104, "HeaderTemplate", (RenderFragment)(header =>
        {
            if (HighPriority())
            {
                header.OpenComponent<StatusBadge>(105);
                header.AddAttribute(106, "Icon", ((IconBase, IconBase)?)(Dot, ExclamationCircle));
                header.AddAttribute(107, "Value", HighPriority());
                header.AddAttribute(108, "IconColor", ((ThemeColor, ThemeColor)?)(ThemeColor.None, ThemeColor.Danger));
                header.CloseComponent();
            }

            header.OpenElement(109, "h5");
            header.AddAttribute(110, "class", "modal-title d-flex gap-1");

            if (HighPriority())
            {
                header.OpenElement(111, "span");
                header.AddAttribute(112, "class", "text-danger");
                header.AddContent(113, Extensions.ToString(PriorityType.High, Loc).ToUpper());
                header.OpenComponent<HxIcon>(115);
                header.AddAttribute(116, "Icon", ArrowRightShort);
                header.CloseComponent();
                header.CloseElement();
            }

            header.AddContent(117, Loc.Modal["OrderDetails_Title", Extensions.Selector(_model!, "Id", Loc)].Value);
            header.CloseElement();
        }));
        builder.AddAttribute(118, "BodyTemplate", (RenderFragment)(body =>
        {
            body.OpenComponent<OrderDetails>(119);
            body.AddAttribute(120, "Model", _model);
            // The order's status is passed as a stage, or null when no model is loaded.
            body.AddAttribute(121, "Process", _model?.Status.To<ProcessOrder>());
            body.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(122, value => _modalDetails = (HxModal)value);
        builder.CloseComponent();

        builder.OpenComponent<HxModal>(124);
        builder.AddAttribute(125, "Title", Loc.Shared["ButtonManualProcessControl_Text"].Value);
        // Manual control modal; closing it clears _orderProcessView, which makes its body and
        // footer render nothing.
        builder.AddAttribute(126, "OnClosed", EventCallback.Factory.Create(this, () => _orderProcessView = null));
        builder.AddAttribute(127, "BodyCssClass", "d-flex gap-2");
        builder.AddAttribute(128, "Size", ModalSize.Small);
        builder.AddAttribute(129, "BodyTemplate", (RenderFragment)(body =>
        {
            if (_orderProcessView is null) return;

            body.OpenComponent<HxSelect<int?, KeyValuePair<int, string>>>(130);
            body.AddAttribute(131, "Label", Loc.Form["Label_Process"].Value);
            body.AddAttribute(132, "Nullable", false);
            body.AddAttribute(133, "AutoSort", false);
            body.AddAttribute(134, "Data", GetProcesses());
            body.AddAttribute(135, "TextSelector", new Func<KeyValuePair<int, string>, string>(i => i.Value));
            body.AddAttribute(136, "ValueSelector", new Func<KeyValuePair<int, string>, int?>(i => i.Key));
            body.AddAttribute(137, "CssClass", "w-100");
            // The select writes into the order object from the card list, so the new status sits
            // on that object until SaveOrderStatus sends it and the grid reloads.
            body.AddAttribute(138, "Value", _orderProcessView.Status);
            body.AddAttribute(139, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => _orderProcessView!.Status = value));
            body.AddAttribute(140, "ValueExpression", (Expression<Func<int?>>)(() => _orderProcessView!.Status));
            body.CloseComponent();
        }));
        builder.AddAttribute(141, "FooterTemplate", (RenderFragment)(footer =>
        {
            if (_orderProcessView is null) return;

            footer.OpenComponent<HxButton>(142);
            footer.AddAttribute(143, "Settings", Constants.ButtonSettingsMap[WebApp.Support.Enums.ButtonType.Submit]);
            footer.AddAttribute(144, "Text", Loc.Shared["ButtonAccept_Text"].Value);
            // Accept calls SaveOrderStatus, which closes the modal only when the update succeeds.
            footer.AddAttribute(145, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveOrderStatus));
            footer.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(146, value => _modalManualProcessControl = (HxModal)value);
        builder.CloseComponent();

        builder.OpenComponent<HxModal>(148);
        // The title follows the ModalType set in Report, Add or Update.
        builder.AddAttribute(149, "Title", Extensions.ModalTitle(ProcessErrorReport, ModalType, Loc));
        builder.AddAttribute(150, "DialogCssClass", ModalCss);
        builder.AddAttribute(151, "ShowCloseButton", ShouldCall);
        builder.AddAttribute(152, "BodyTemplate", (RenderFragment)(body =>
        {
            body.OpenComponent<EditForm>(153);
            body.AddAttribute(154, "Model", _processError);
            body.AddAttribute(155, "AdditionalAttributes", EditFormAttributes);
            // SaveProcessError runs only after DataAnnotationsValidator passes the model.
            body.AddAttribute(156, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SaveProcessError));
            body.AddAttribute(157, "ChildContent", (RenderFragment<EditContext>)(context => form =>
            {
                // Date and process can be changed only by Administration or Accounting on an
                // active report, while employee and annotations need only an active report.
                var canEditRestricted = (Settings.UserRole == Administration || Settings.UserRole == Accounting) && _processError!.IsActive;

                form.OpenComponent<DataAnnotationsValidator>(158);
                form.CloseComponent();

                form.OpenElement(160, "div");
                form.AddAttribute(161, "class", "row");

                form.OpenElement(162, "div");
                form.AddAttribute(163, "class", "col-12 col-sm-3 mb-3");
                form.OpenComponent<ComplexInput>(164);
                form.AddAttribute(165, "Label", Loc.Form["Label_Id"].Value);
                form.AddAttribute(166, "Value", Extensions.Selector(_processError!, "Id", Loc));
                form.CloseComponent();
                form.CloseElement();

                form.OpenElement(168, "div");
                form.AddAttribute(169, "class", "col-12 col-sm-5 mb-3");
                form.OpenComponent<ComplexInput>(170);
                form.AddAttribute(171, "Label", Loc.Form["Label_Order"].Value);
                form.AddAttribute(172, "Value", Extensions.Selector(_processError!, "OrderId", Loc));
                form.CloseComponent();
                form.CloseElement();

                form.OpenElement(174, "div");
                form.AddAttribute(175, "class", "col-12 col-sm-4 mb-3");
                form.OpenComponent<HxInputDate<DateTime?>>(176);
                form.AddAttribute(177, "Label", Loc.Form["Label_Date"].Value);
                form.AddAttribute(178, "ShowPredefinedDates", false);
                form.AddAttribute(179, "ShowClearButton", false);
                form.AddAttribute(180, "Enabled", canEditRestricted);
                form.AddAttribute(181, "Value", _processError!.Date);
                form.AddAttribute(182, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => _processError!.Date = value));
                form.AddAttribute(183, "ValueExpression", (Expression<Func<DateTime?>>)(() => _processError!.Date));
                form.CloseComponent();
                form.CloseElement();

                form.OpenElement(185, "div");
                form.AddAttribute(186, "class", "col-12 col-sm-8 mb-3");
                form.OpenComponent<HxSelect<int?, Employee>>(187);
                form.AddAttribute(188, "Label", Loc.Form["Label_Employee"].Value);
                form.AddAttribute(189, "Data", ListService.Employees);
                form.AddAttribute(190, "TextSelector", new Func<Employee, string>(i => i.Name));
                form.AddAttribute(191, "ValueSelector", new Func<Employee, int?>(i => i.Id));
                form.AddAttribute(192, "Nullable", true);
                form.AddAttribute(193, "NullText", Loc.Form["Select_NullItem"].Value);
                form.AddAttribute(194, "NullDataText", Loc.Form["Select_NullData"].Value);
                form.AddAttribute(195, "Enabled", _processError!.IsActive);
                form.AddAttribute(196, "Value", _processError!.EmployeeId);
                form.AddAttribute(197, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => _processError!.EmployeeId = value));
                form.AddAttribute(198, "ValueExpression", (Expression<Func<int?>>)(() => _processError!.EmployeeId));
                form.CloseComponent();
                form.CloseElement();

                form.OpenElement(200, "div");
                form.AddAttribute(201, "class", "col-12 col-sm-4 mb-3");
                form.OpenComponent<HxSelect<int?, KeyValuePair<int, string>>>(202);
                form.AddAttribute(203, "Label", Loc.Form["Label_Process"].Value);
                // NotApplicable is left out of the stages a report can name.
                form.AddAttribute(204, "Data", Extensions.ToCollection<ProcessOrder>(Loc).Where(i => i.Key != Extensions.ToInt(ProcessOrder.NotApplicable)));
                form.AddAttribute(205, "TextSelector", new Func<KeyValuePair<int, string>, string>(i => i.Value));
                form.AddAttribute(206, "ValueSelector", new Func<KeyValuePair<int, string>, int?>(i => i.Key));
                form.AddAttribute(207, "Nullable", false);
                form.AddAttribute(208, "AutoSort", false);
                // Repeats the condition held in canEditRestricted.
                form.AddAttribute(209, "Enabled", (Settings.UserRole == Administration || Settings.UserRole == Accounting) && _processError!.IsActive);
                form.AddAttribute(210, "Value", _processError!.Process);
                form.AddAttribute(211, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => _processError!.Process = value));
                form.AddAttribute(212, "ValueExpression", (Expression<Func<int?>>)(() => _processError!.Process));
                form.CloseComponent();
                form.CloseElement();

                form.OpenElement(214, "div");
                form.AddAttribute(215, "class", "col-12");
                form.OpenComponent<HxInputTextArea>(216);
                form.AddAttribute(217, "Label", Loc.Form["Label_Annotations"].Value);
                form.AddAttribute(218, "Enabled", _processError!.IsActive);
                form.AddAttribute(219, "Value", _processError!.Annotations);
                form.AddAttribute(220, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _processError!.Annotations = value));
                form.AddAttribute(221, "ValueExpression", (Expression<Func<string>>)(() => _processError!.Annotations));
                form.CloseComponent();
                form.CloseElement();

                form.CloseElement();
            }));
            body.CloseComponent();
        }));
        builder.AddAttribute(222, "FooterTemplate", (RenderFragment)(footer =>
        {
            footer.OpenComponent<ModalFooter>(223);
            footer.AddAttribute(224, "Settings", Settings);
            // The footer receives ShouldCall only when the report is active, so an inactive report
            // gets false here.
            footer.AddAttribute(225, "ShouldCall", ShouldCall && _processError!.IsActive);
            footer.AddAttribute(226, "HasHelp", true);
            footer.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(227, value => _modalProcessError = (HxModal)value);
        builder.CloseComponent();
    }
}
