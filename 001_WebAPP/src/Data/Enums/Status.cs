namespace Data.Enums;

public enum Status
{
    Started
}
