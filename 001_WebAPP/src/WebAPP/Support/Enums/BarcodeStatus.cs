
namespace WebApp.Support.Enums;

/// <summary>
/// Enum declares the various statuses of a barcode scanning process.
/// </summary>
public enum BarcodeStatus
{
    /// <summary>
    /// These display texts end in an ellipsis and are shown as status messages.
    /// </summary>
    [Value("Mostrando detalles...")]
    Details,

    [Value("Plumón y código de barras listo...")]
    Idle
}
