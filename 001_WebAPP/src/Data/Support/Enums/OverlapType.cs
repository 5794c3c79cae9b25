namespace Data.Support.Enums;

public enum OverlapType
{
    Funded,
    FundedAndCovered
}
