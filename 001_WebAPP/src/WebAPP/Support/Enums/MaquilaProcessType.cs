/*
 * Maquila process shape, straight or figure, per the Spanish labels.
 */
using System.ComponentModel;

namespace WebApp.Support.Enums;

#region MaquilaProcessType

/// <summary>
/// MaquilaProcessType.
/// </summary>
public enum MaquilaProcessType
{
    [Description("Recto")]
    Straight,
    [Description("Figura")]
    Shape
}
#endregion
