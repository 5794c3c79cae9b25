namespace Data.Enums;

public enum Status
{
    Inactive,
    Active
}
