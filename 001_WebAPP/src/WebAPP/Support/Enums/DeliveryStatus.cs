/*
 * Delivery state with Spanish labels; Undelivered is 0, the default value of an unset field.
 */
using System.ComponentModel;

namespace WebApp.Support.Enums;

#region DeliveryStatus

/// <summary>
/// DeliveryStatus.
/// </summary>
public enum DeliveryStatus
{
    [Description("No entregado")]
    Undelivered,
    [Description("Entregado")]
    Delivered
}
#endregion
