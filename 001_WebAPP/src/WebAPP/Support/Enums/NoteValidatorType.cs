/*
 * Whether a note is validated fully or only for priority.
 */
namespace WebApp.Support.Enums;

#region NoteValidatorType

/// <summary>
/// NoteValidatorType.
/// </summary>
public enum NoteValidatorType
{
    All,
    Priority
}
#endregion
