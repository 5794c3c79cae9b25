namespace WebApp.Support.Enums;

#region ProcessStatus

/// <summary>
/// Contains a list of the different process statuses.
/// </summary>
public enum ProcessStatus
{
    /// <summary>
    /// Current is zero, so the default status is Current.
    /// </summary>
    Current,
    Disabled,
    Idle,
    Success
}
#endregion
