/*
 * Delivery timing: handed over at once or set aside for later, per the Spanish labels.
 */
using System.ComponentModel;

namespace WebApp.Support.Enums;

#region DeliveryType

/// <summary>
/// DeliveryType.
/// </summary>
public enum DeliveryType
{
    [Description("En el momento")]
    Immediate,
    [Description("Guardar para entrega")]
    SetAside
}
#endregion
