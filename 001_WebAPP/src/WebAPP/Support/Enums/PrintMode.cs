namespace WebApp.Support.Enums;

#region PrintMode

/// <summary>
/// PrintMode.
/// </summary>
public enum PrintMode
{
    /// <summary>
    /// Print the selected component.
    /// </summary>
    Component,

    /// <summary>
    /// Print sales control view.
    /// </summary>
    SalesControl,

    /// <summary>
    /// Print sales viewer view.
    /// </summary>
    SaleViewer,
    // Names the code uses that this enum lacked.
    All
}
#endregion
