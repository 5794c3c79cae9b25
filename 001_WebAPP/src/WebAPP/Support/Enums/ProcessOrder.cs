/*
 * Process steps a sale can pass through, from cut to delivered, labeled in Spanish; values are
 * implicit, so declaration order is numeric order.
 */
using System.ComponentModel;

namespace WebApp.Support.Enums;

#region ProcessOrder

/// <summary>
/// Contains a list of the different process that a sale could have.
/// </summary>
public enum ProcessOrder
{
    /// <summary>
    /// NotApplicable is 0 and shows "- -" instead of a word.
    /// </summary>
    [Description("- -")]
    NotApplicable,
    [Description("Corte")]
    Cut,
    [Description("Proceso")]
    Process,
    [Description("Templado")]
    FlatEdge,
    [Description("Filo pulido")]
    BevelEdge,
    [Description("Templado")]
    Tempered,
    [Description("Laminado")]
    Laminate,
    [Description("Duvet")]
    Duovent,
    [Description("Esmerilado")]
    FrostedGlass,
    [Description("Láser")]
    Laser,
    [Description("Pintura")]
    Paint,
    [Description("Entregar")]
    Delivery,
    [Description("Entregado")]
    Delivered
}
#endregion
