/*
 * Length units with Spanish labels; MM is 0, the default value.
 */
using System.ComponentModel;

namespace WebApp.Support.Enums;

#region LinearMeasure

/// <summary>
/// LinearMeasure.
/// </summary>
public enum LinearMeasure
{
    [Description("Milimetros")]
    MM,
    [Description("Centimetros")]
    CM,
    [Description("Metros")]
    M
}
#endregion
