namespace Data.Support.Enums;

/// <summary>
/// How a measured panel overlaps; the measure code adds 0.05 m for FundedAndCovered (1), 0.1 m otherwise.
/// </summary>
public enum OverlapType
{
    FundedAndCovered = 1,
    Funded = 2
}
