/*
 * Prints a note's labels. It first awaits the frosted-glass and rounded-corner lists of the list
 * service. It then gathers the note's cut-to-size, glass-sheet and measure orders, in that order,
 * and skips inactive ones. It writes one label per order with note number, customer, concept,
 * specs, dimensions, a barcode and the specification lines. All labels go out together in one POST
 * to print, and the outcome is shown as a notification.
 */
using System.Text;
using Data.Models;
using Data.Models.Base;
using WebApp.Localization.Di;
using WebApp.Services.List;
using WebApp.Services.Notification;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using HttpClient = WebApp.Services.Http.HttpClient;

namespace WebApp.Services.Zpl;

/// <summary>
/// Builds one ZPL label per glass order of a note (the specification lines come from the ZPL
/// builders in Extensions) and sends them to the label service as plain text.
/// </summary>
public class ZplService : IZplService
{
    private readonly HttpClient _httpClient;
    private readonly ILocalizer _localizer;
    private readonly IListService _listService;
    private readonly INotificationService _notificationService;

    public ZplService(HttpClient httpClient, ILocalizer localizer, IListService listService, INotificationService notificationService)
    {
        _httpClient = httpClient;
        _localizer = localizer;
        _listService = listService;
        _notificationService = notificationService;
    }

    public async Task Print(Note note)
    {
        await _listService.GetFrostedGlasses();
        await _listService.GetRoundedCorners();

        // The barcode letter is the one the process-orders scanner reads: A cut to size, B glass
        // sheet, C measure.
        var orders = new List<(char, IOrderModel)>();
        // A null order list counts as empty.
        orders.AddRange((note.CutToSizeOrders ?? []).Select(i => ('A', (IOrderModel)i)));
        orders.AddRange((note.GlassSheetOrders ?? []).Select(i => ('B', (IOrderModel)i)));
        orders.AddRange((note.MeasureOrders ?? []).Select(i => ('C', (IOrderModel)i)));

        var labels = new StringBuilder();
        foreach (var (letter, order) in orders.Where(i => i.Item2.IsActive))
        {
            // ^CI28 switches the label to UTF-8 so accented text prints, and ^A0N,30,30 sets the
            // font. The text fields then sit 50 dots apart, from 30 down to 230.
            labels.Append("^XA^CI28^A0N,30,30")
                .Append($"^FO30,30^FD{_localizer.Form["Label_Note"]}: {note.NoteNumber}^FS")
                .Append($"^FO30,80^FD{note.Customer?.Name}^FS")
                .Append($"^FO30,130^FD{order.Concept(_localizer)}^FS")
                .Append($"^FO30,180^FD{order.Selector("Specs", _localizer)}^FS")
                .Append($"^FO30,230^FD{order.Selector("Dimensions", _localizer)}^FS")
                .Append($"^FO30,280^BCN,80,Y,N,N^FD{letter}'{order.Id()}^FS")
                .Append(order.SpecificationsList(_localizer, _listService, false, LineBreak.Zpl).Select(i => i.Value).Aggregate(string.Empty, string.Concat))
                .Append($"^PQ{Math.Max(1, order.Quantity ?? 1)}^XZ\n");
        }

        // A note with no active orders sends nothing and shows no notification.
        if (labels.Length == 0) return;

        try
        {
            // A reply with a failure status shows the unknown message. Only an
            // HttpRequestException, such as a failed connection, reaches the catch.
            var response = await _httpClient.ZplClient.PostAsync("print", new StringContent(labels.ToString(), Encoding.UTF8, "text/plain"));
            _notificationService.Show(response.IsSuccessStatusCode ? NotificationMessage.Add : NotificationMessage.Unknown,
                response.IsSuccessStatusCode ? NotificationType.Success : NotificationType.Danger);
        }
        catch (HttpRequestException)
        {
            _notificationService.Show(NotificationMessage.Connection, NotificationType.Danger);
        }
    }
}
