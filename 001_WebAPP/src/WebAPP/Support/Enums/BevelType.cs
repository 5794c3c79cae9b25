/*
 * Three bevel widths in inches; each Description holds the Spanish label, such as "1 pulgada 1/4".
 */
using System.ComponentModel;

namespace WebApp.Support.Enums;

#region BevelType

/// <summary>
/// BevelType.
/// </summary>
public enum BevelType
{
    [Description("1 pulgada")]
    OneInch,
    [Description("1 pulgada 1/4")]
    OneInchOneQuarter,
    [Description("1 pulgada 1/2")]
    OneInchOneHalf
}
#endregion
