namespace WebApp.Support.Enums;

#region ScanStatus

/// <summary>
/// State of the barcode dialog between the first scan of a code and the end of its countdown.
/// </summary>
public enum ScanStatus
{
    Idle,
    First,
    Second,
    Unexpected
}
#endregion
