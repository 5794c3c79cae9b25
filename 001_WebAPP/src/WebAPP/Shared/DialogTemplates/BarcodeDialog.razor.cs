/*
 * Shows a dialog that waits for barcode scans forwarded from JavaScript and closes with a (char,
 * char, int) result. Capturing starts on initialization. After the first render, a .NET object
 * reference is handed to the script so the script can call BarcodeScanned. The first valid scan
 * stores its type and id and starts a countdown. Scans that arrive during the countdown can change
 * the shared scan status, and that status decides the closing result. DisposeAsync stops capturing
 * and releases the reference.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Text.RegularExpressions;
using WebApp.Localization.Di;
using WebApp.Support.Enums;

namespace WebApp.Shared.DialogTemplates;
public partial class BarcodeDialog : HxDialogBase<(char, char, int)?>, IAsyncDisposable
{
    #region Variables
    private DotNetObjectReference<BarcodeDialog> _dotNetHelper;
    /// <summary>
    /// Type letter and id of the first scan. It is set only while the status is First and cleared
    /// after the dialog closes.
    /// </summary>
    private (char, int)? _current;
    private ScanStatus _scanStatus = ScanStatus.Idle;
    /// <summary>
    /// Countdown that runs from 100 toward 0 and is re-rendered at every step while the first scan
    /// waits for a repeat.
    /// </summary>
    private int _currentTime = 100;
    #endregion

    #region Injections
    [Inject] public ILocalizer Localizer { get; set; }
    [Inject] public IJSRuntime JsRuntime { get; set; }
    #endregion

    #region Regular Expressions
    /// <summary>
    /// Matches a letter from A to D, an apostrophe, digits, the literal Shift and exactly one more
    /// character. For example, B'42Shift followed by one character yields type B and id 42.
    /// </summary>
    [GeneratedRegex(@"^([ABCD])'(\d+)Shift.$")]
    private static partial Regex BarcodeRegEx();
    #endregion

    #region Overrides
    protected async override Task OnInitializedAsync()
    {
        await JsRuntime.InvokeVoidAsync("startCapturing");
    }
    protected async override Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            _dotNetHelper = DotNetObjectReference.Create(this);
            await JsRuntime.InvokeVoidAsync("Helpers.setDotNetHelper", _dotNetHelper);
        }
    }
    #endregion

    #region JS Functions
    [JSInvokable]
    public async Task BarcodeScanned(string value)
    {
        var match = BarcodeRegEx().Match(value);
        if (!match.Success)
        {
            Console.WriteLine("Barcode error!");
            return;
        }
        char type = match.Groups[1].Value[0];
        int id = int.Parse(match.Groups[2].Value);
        if (_scanStatus == ScanStatus.Idle)
        {
            _scanStatus = ScanStatus.First;
            _current = (type, id);
            Console.WriteLine($"First|Deatils -> Type: {type}, Id: {id}");
            _currentTime = 100;
            // The counter drops by 2 every 60 ms, giving 50 steps or about three seconds. Each
            // await yields, so further BarcodeScanned calls can run and change _scanStatus before
            // the loop ends.
            do
            {
                await Task.Delay(60);
                StateHasChanged();
                _currentTime -= 2;
            }
            while (_currentTime > 0);
            _currentTime = 100;
            // A First status closes with (type, type, id). A Second status, reached by scanning
            // the same code again, closes with ('X', type, id).
            await HideAsync((
                _scanStatus switch
                {
                    ScanStatus.First => type,
                    ScanStatus.Second => 'X',
                    ScanStatus.Unexpected => 'Y',
                    _ => ' '
                },
                _scanStatus switch
                {
                    ScanStatus.First => type,
                    ScanStatus.Second => type,
                    ScanStatus.Unexpected => 'Y',
                    _ => ' '
                },
                id));
            _current = null;
            _scanStatus = ScanStatus.Idle;
        }
        else if (_scanStatus == ScanStatus.First)
        {
            if (_current == null) throw new InvalidOperationException();
            // Only an exact repeat of the same type and id moves the status to Second. Any other
            // code is just logged and the status stays First.
            if (_current.Value.Item1 == type && _current.Value.Item2 == id)
            {
                Console.WriteLine($"Second|Process error -> Type: {type}, Id: {id}");
                _scanStatus = ScanStatus.Second;
            }
            else
            {
                Console.WriteLine($"Unexpected -> Type: {type}, Id: {id}");
            }
        }
    }
    public async ValueTask DisposeAsync()
    {
        GC.SuppressFinalize(this);
        // Stops script-side capturing, then releases the reference. The null check covers disposal
        // before the first render ever created it.
        await JsRuntime.InvokeVoidAsync("stopCapturing");
        _dotNetHelper?.Dispose();
    }
    #endregion
}
