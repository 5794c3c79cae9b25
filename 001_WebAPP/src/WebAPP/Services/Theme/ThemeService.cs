using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.JSInterop;
using WebApp.Support.Storage;

namespace WebApp.Services.Theme;

/// <summary>
/// Theme service.
/// </summary>
public class ThemeService : IThemeService
{
    private const ColorMode DefaultTheme = ColorMode.Light;

    private readonly ILocalStorage _localStorage;
    private readonly IJSRuntime _jsRuntime;

    /// <summary>
    /// Initializes a new instance of the <see cref="ThemeService"/> class.
    /// </summary>
    /// <param name="localStorage">Local storage.</param>
    /// <param name="jsRuntime">JS runtime.</param>
    public ThemeService(
        ILocalStorage localStorage,
        IJSRuntime jsRuntime)
    {
        _localStorage = localStorage;
        _jsRuntime = jsRuntime;
    }

    /// <summary>
    /// Applies the theme.
    /// </summary>
    /// <param name="colorMode">Color mode.</param>
    public async Task ApplyTheme(ColorMode colorMode)
    {
        // Saves before the browser call, so the choice is still stored if the script call throws.
        _localStorage.Set("theme", colorMode);
        // The script receives the lower-case enum name, for example "dark" for ColorMode.Dark.
        await _jsRuntime.InvokeVoidAsync("setColorMode", colorMode.ToString("g").ToLowerInvariant());
    }

    /// <summary>
    /// Current theme.
    /// </summary>
    public ColorMode CurrentTheme()
    {
        // Falls back to Light when no theme has been saved yet.
        return _localStorage.Get("theme", DefaultTheme);
    }
}
