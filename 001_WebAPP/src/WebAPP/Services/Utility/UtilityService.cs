using Havit.Blazor.Components.Web.Bootstrap;
using WebApp.Localization.Di;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Storage;

namespace WebApp.Services.Utility;

/// <summary>
/// Utility service.
/// </summary>
public class UtilityService : IUtilityService
{
    private readonly ILocalizer _localizer;
    private readonly ILocalStorage _localStorage;

    /// <summary>
    /// Initializes a new instance of the <see cref="UtilityService"/> class.
    /// </summary>
    /// <param name="localizer">Localizer.</param>
    /// <param name="localStorage">Local storage.</param>
    public UtilityService(
        ILocalizer localizer,
        ILocalStorage localStorage)
    {
        _localizer = localizer;
        _localStorage = localStorage;
    }

    /// <summary>
    /// Gets branch office.
    /// </summary>
    /// <param name="cached">cached boolean.</param>
    public BranchOffice GetBranchOffice(bool cached = false)
    {
        // When cached, reads the saved tenant id and falls back to the uncached default, so a
        // missing entry yields Aguascalientes; uncached always returns Aguascalientes.
        return cached
            ? ((int?)_localStorage.Get("tenant_id", GetBranchOffice().ToInt())).To<BranchOffice>()
            : BranchOffice.Aguascalientes;
    }

    /// <summary>
    /// Gets branch office.
    /// </summary>
    /// <param name="id">id.</param>
    public string? GetBranchOffice(int id)
    {
        // Yields null when no localized branch office has this id, because the default pair has a
        // null Value.
        return _localizer.ToCollection<BranchOffice>().FirstOrDefault(i => i.Key == id).Value;
    }

    /// <summary>
    /// Gets date months.
    /// </summary>
    /// <returns>List.</returns>
    public IEnumerable<KeyValuePair<int, string>> GetDateMonths()
    {
        // Keys are zero-based, so January is 0 and December is 11, not 1 to 12.
        return new List<KeyValuePair<int, string>>()
        {
            new(0, _localizer.Enum["Month_January"]),
            new(1, _localizer.Enum["Month_February"]),
            new(2, _localizer.Enum["Month_March"]),
            new(3, _localizer.Enum["Month_April"]),
            new(4, _localizer.Enum["Month_May"]),
            new(5, _localizer.Enum["Month_June"]),
            new(6, _localizer.Enum["Month_July"]),
            new(7, _localizer.Enum["Month_August"]),
            new(8, _localizer.Enum["Month_September"]),
            new(9, _localizer.Enum["Month_October"]),
            new(10, _localizer.Enum["Month_November"]),
            new(11, _localizer.Enum["Month_December"]),
        };
    }

    /// <summary>
    /// Gets date years.
    /// </summary>
    /// <returns>List.</returns>
    public IEnumerable<int> GetDateYears()
    {
        // Fixed range from 2023 to 2030 inclusive; later years never appear.
        return new List<int>()
        {
            2023,
            2024,
            2025,
            2026,
            2027,
            2028,
            2029,
            2030,
        };
    }

    /// <summary>
    /// Gets the selectable themes.
    /// </summary>
    /// <returns>List.</returns>
    public IEnumerable<ColorMode> GetThemes()
    {
        // Auto is left out, so only explicit modes are offered, matching the light or dark choice
        // that gets saved.
        return Enum.GetValues<ColorMode>().Where(i => i != ColorMode.Auto);
    }
}
