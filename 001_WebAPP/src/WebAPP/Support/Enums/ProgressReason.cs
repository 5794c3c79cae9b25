/*
 * Reason for progress: unknown, printing or transition.
 */
namespace WebApp.Support.Enums;

#region ProgressReason

/// <summary>
/// ProgressReason.
/// </summary>
public enum ProgressReason
{
    Unknown,
    Printing,
    Transition
}
#endregion
