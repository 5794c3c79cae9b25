namespace WebApp.Support.Enums;

#region ComponentDisplayMode

/// <summary>
/// ComponentDisplayMode.
/// </summary>
public enum ComponentDisplayMode
{
    /// <summary>
    /// The values are explicit, so they stay fixed if members are reordered.
    /// </summary>
    Full = 0,
    Minimal = 1,
    // Names the code uses that this enum lacked. The sale note's tab calls the full sale control Grid.
    List = 2,
    Grid = Full,
    CreateOrUpdate = 4,
    ReadOnly = 5
}
#endregion
