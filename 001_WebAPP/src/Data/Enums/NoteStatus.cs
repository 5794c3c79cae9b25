namespace Data.Enums;

public enum NoteStatus
{
    Open
}
