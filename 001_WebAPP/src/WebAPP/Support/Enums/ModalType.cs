namespace WebApp.Support.Enums;

#region ModalType

/// <summary>
/// ModalType.
/// </summary>
public enum ModalType
{
    /// <summary>
    /// Add is zero, so the default modal type is Add.
    /// </summary>
    Add,
    Update
}
#endregion
