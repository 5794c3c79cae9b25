/*
 * Severity of a notification: danger, success or warning.
 */
namespace WebApp.Support.Enums;

#region NotificationType

/// <summary>
/// NotificationType.
/// </summary>
public enum NotificationType
{
    Danger,
    Success,
    Warning
}
#endregion
