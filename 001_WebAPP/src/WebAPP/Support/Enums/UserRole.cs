namespace WebApp.Support.Enums;

#region UserRole

/// <summary>
/// Role of a signed-in user, read from the role claim as a name or a number.
/// </summary>
public enum UserRole
{
    /// <summary>
    /// The numbers are the ones the role filters send ("Role:0_1_2_3_4" for every employee role).
    /// </summary>
    Administration = 0,
    Sales = 1,
    Accounting = 2,
    Warehouse = 3,
    Operation = 4,
    Unknown = 5
}
#endregion
