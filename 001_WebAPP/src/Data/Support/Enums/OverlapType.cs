namespace Data.Support.Enums;

public enum OverlapType
{
    FundedAndCovered = 1,
    Funded = 2
}
