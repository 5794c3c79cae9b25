using Data.Models;
using Data.Views.Base;
using Havit.Blazor.Components.Web.Bootstrap;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas.Draw;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using iText.Layout.Renderer;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Services.Pdf;

#region IPdfService

/// <summary>
/// IPdfService.
/// </summary>
public interface IPdfService
{
    #region Methods

    /// <summary>
    /// Print.
    /// </summary>
    Task Print(IEnumerable<object> data, params object[] titleArgs);

    /// <summary>
    /// Prints a note with the given option.
    /// </summary>
    Task Print(Note note, PrintOption option);
    #endregion
}
#endregion
