using Havit.Blazor.Components.Web.Bootstrap;
using WebApp.Support.Enums;
using WebApp.Support.Interfaces;

namespace WebApp.Services.Utility;

/// <summary>
/// Utility service.
/// </summary>

public interface IUtilityService : IFullScopedService
{
    /// <summary>
    /// Gets branch office.
    /// </summary>
    /// <param name="cached">cached boolean.</param>
    BranchOffice GetBranchOffice(bool cached = false);

    /// <summary>
    /// Gets branch office.
    /// </summary>
    /// <param name="id">id.</param>
    string? GetBranchOffice(int id);

    /// <summary>
    /// Gets date months.
    /// </summary>
    /// <returns>List.</returns>
    IEnumerable<KeyValuePair<int, string>> GetDateMonths();

    /// <summary>
    /// Gets date years.
    /// </summary>
    /// <returns>List.</returns>
    IEnumerable<int> GetDateYears();

    /// <summary>
    /// Gets the selectable themes.
    /// </summary>
    /// <returns>List.</returns>
    IEnumerable<ColorMode> GetThemes();
}
