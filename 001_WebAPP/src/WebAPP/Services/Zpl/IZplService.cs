using Data.Models;
using Data.Support;
using Data.Support.Enums;
using System.Net.NetworkInformation;
using WebApp.Support.Extensions;

namespace WebApp.Services.Zpl;

#region IZplService

/// <summary>
/// IZplService.
/// </summary>
public interface IZplService
{
    #region Methods

    /// <summary>
    /// Prints the label of a note.
    /// </summary>
    Task Print(Note note);

    #endregion
}
#endregion
