/*
 * Kinds of buttons; values are implicit from zero, so inserting a member renumbers every member
 * after it.
 */
namespace WebApp.Support.Enums;

#region ButtonType

/// <summary>
/// ButtonType.
/// </summary>
public enum ButtonType
{
    Barcode,
    Cancel,
    Clear,
    Clone,
    Customers,
    Delete,
    Employees,
    Filters,
    Help,
    Invisible,
    Extras,
    Print,
    Restore,
    SaleOption,
    Submit,
    Update,
    SavePrice
}
#endregion
