using iText.Layout.Element;
using WebApp.Localization;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Services.Entities;

#region IEntityService

/// <summary>
/// IEntityService.
/// </summary>
public interface IEntityService
{
    #region Methods

    /// <summary>
    /// Gets the default values for an item.
    /// </summary>
    Task<TItem> GetDefaults<TItem>(TItem item = default);
    #endregion
}
#endregion
