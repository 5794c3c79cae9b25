namespace WebApp.Support.Enums;

#region GridDialogType

/// <summary>
/// GridDialogType.
/// </summary>
public enum GridDialogType
{
    /// <summary>
    /// Unknown sits between other members, so its numeric value is not the default zero.
    /// </summary>
    Delete,
    Print,
    Restore,
    SaleAdd,
    SaleClear,
    SaleUpdate,
    Unknown,
    SignOut,
    // Names the code uses that this enum lacked.
    Edit,
    SaleInput
}
#endregion
