/*
 * What to print; Grid, Page and Help use nameof as their Description, and the rest use Spanish
 * labels. IPdfService.Print takes one of these for a note.
 */
using System.ComponentModel;

namespace WebApp.Support.Enums;

#region PrintOption

/// <summary>
/// PrintOption.
/// </summary>
public enum PrintOption
{
    [Description(nameof(Grid))]
    Grid,

    [Description(nameof(Page))]
    Page,

    [Description("Cotización")]
    Quotation,

    [Description("Nota de venta")]
    Note,

    [Description("Orden de trabajo")]
    Order,

    [Description("Etiqueta")]
    Label,

    [Description(nameof(Help))]
    Help
}
#endregion
