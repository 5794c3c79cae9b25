using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.JSInterop;

namespace WebApp.Services.Theme;

#region IThemeService

/// <summary>
/// IThemeService.
/// </summary>
public interface IThemeService
{
    #region Methods

    /// <summary>
    /// ApplyTheme.
    /// </summary>
    Task ApplyTheme(ColorMode colorMode);
    /// <summary>
    /// CurrentTheme.
    /// </summary>
    public ColorMode CurrentTheme();

    #endregion
}
#endregion
