/*
 * Laminate kinds with Spanish labels: tempered, not tempered and armored.
 */
using System.ComponentModel;

namespace WebApp.Support.Enums;

#region LaminateType

/// <summary>
/// LaminateType.
/// </summary>
public enum LaminateType
{
    [Description("Templado")]
    Tempered,
    [Description("No templado")]
    NotTempered,
    [Description("Blindado")]
    Armored
}
#endregion
