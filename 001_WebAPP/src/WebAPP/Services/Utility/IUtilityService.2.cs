using System.Net.NetworkInformation;
using BlazorDownloadFile;
using Havit.Blazor.Components.Web.Bootstrap;
using WebApp.Support.Enums;

namespace WebApp.Services.Utility;

#region IUtilityService

/// <summary>
/// IUtilityService.
/// </summary>
public interface IUtilityService
{
    #region Methods

    /// <summary>
    /// GetBranchOffice.
    /// </summary>
    BranchOffice GetBranchOffice(bool cached = false);
    /// <summary>
    /// GetBranchOffice.
    /// </summary>
    string GetBranchOffice(int id);
    /// <summary>
    /// GetDateMonths
    /// </summary>
    IEnumerable<KeyValuePair<int, string>> GetDateMonths();
    /// <summary>
    /// GetDateYears
    /// </summary>
    IEnumerable<int> GetDateYears();
    /// <summary>
    /// GetThemes.
    /// </summary>
    IEnumerable<ColorMode> GetThemes();

    #endregion
}
#endregion
