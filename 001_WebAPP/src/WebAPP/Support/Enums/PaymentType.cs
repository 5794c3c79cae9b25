using System.ComponentModel;

namespace WebApp.Support.Enums;

#region PaymentType

/// <summary>
/// Represents the type of payment to be made.
/// </summary>
public enum PaymentType
{
    /// <summary>
    /// Descriptions are Spanish labels for payment methods.
    /// </summary>
    [Description("Tarjeta de crédito o débito")]
    Card,
    [Description("Pago en plataforma")]
    Platform,
    [Description("Efectivo")]
    Cash,
    [Description("Transferencia bancaria")]
    WireTransfer,
    [Description("Cheque de banco")]
    BankCheck,
    [Description("Pago en Oxxo")]
    Oxxo,
    /// <summary>
    /// InFavor is last, so adding members before it would change its value.
    /// </summary>
    [Description("A favor de")]
    InFavor
}
#endregion
