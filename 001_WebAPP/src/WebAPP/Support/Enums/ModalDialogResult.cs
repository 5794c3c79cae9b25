namespace WebApp.Support.Enums;

#region ModalDialogResult

/// <summary>
/// Defines the possible results of a modal dialog.
/// </summary>
public enum ModalDialogResult
{
    /// <summary>
    /// Ok is zero, so the default value reads as Ok.
    /// </summary>
    Ok,
    Cancel
}
#endregion
