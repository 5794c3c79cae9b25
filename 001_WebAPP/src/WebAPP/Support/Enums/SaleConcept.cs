/*
 * Sale concepts with Spanish labels; values mix implicit and explicit numbering, so declaration
 * order isn't numeric order.
 */
using System.ComponentModel;

namespace WebApp.Support.Enums;

#region SaleConcept

/// <summary>
/// Contains a list of the different sale concepts.
/// </summary>
public enum SaleConcept
{
    [Description("Vidrio a medida")]
    CutToSize,
    [Description("Filo pulido templado")]
    FlatEdgeTempered,
    [Description("Filo pulido con bisel templado")]
    SeamedEdgeTempered,
    [Description("Vidrio/Mesa templado")]
    TemplateTempered,
    [Description("Vidrio/Mesa NO templado")]
    TemplateNotTempered,
    [Description("Laminado templado")]
    LaminateTempered,
    [Description("Laminado NO templado")]
    LaminateNotTempered,
    [Description("Laminado blindado")]
    LaminateArmored,
    [Description("Duovent templado")]
    DuoventTempered,
    [Description("Duo NO templado")]
    DuoventNotTempered,
    /// <summary>
    /// Set to 14, above GapMeasure's 13, though it is declared before GlassFitting.
    /// </summary>
    [Description("Proceso templado")]
    ProcessTempered = 14,
    /// <summary>
    /// Numbering restarts at 10, so GlassSheet, FinishedMeasure and GapMeasure take 11, 12 and 13.
    /// </summary>
    [Description("Herraje completo")]
    GlassFitting = 10,
    [Description("Hoja de vidrio")]
    GlassSheet,
    [Description("Mega")]
    FinishedMeasure,
    [Description("Moldura")]
    GapMeasure,
    // Names the code uses that this enum lacked, numbered after ProcessTempered.
    New = 15,
    /// <summary>
    /// Counts on from New at 15: None is 16, up to UnfinishedMeasure at 21.
    /// </summary>
    None,
    Repair,
    Glass,
    Uninstalled,
    AluminumMaterial,
    UnfinishedMeasure
}
#endregion
