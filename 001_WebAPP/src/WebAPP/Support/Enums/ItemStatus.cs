/*
 * An item's edit state: unchanged, added, modified, deleted or empty.
 */
namespace WebApp.Support.Enums;

#region ItemStatus

/// <summary>
/// ItemStatus.
/// </summary>
public enum ItemStatus
{
    Unchanged,
    Added,
    Modified,
    Deleted,
    Empty
}
#endregion
