using Havit.Blazor.Components.Web.Bootstrap;
using WebApp.Support.Interfaces;

namespace WebApp.Services.Theme;

/// <summary>
/// Theme service.
/// </summary>
public interface IThemeService : IFullScopedService
{
    /// <summary>
    /// Applies the theme.
    /// </summary>
    /// <param name="colorMode">Color mode.</param>
    Task ApplyTheme(ColorMode colorMode);

    /// <summary>
    /// Current theme.
    /// </summary>
    ColorMode CurrentTheme();
}
