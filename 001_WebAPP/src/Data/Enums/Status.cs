namespace Data.Enums;

/// <summary>
/// The active/inactive filter of the grids.
/// </summary>
public enum Status
{
    Inactive,
    Active
}
