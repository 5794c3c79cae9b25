namespace WebApp.Support.Enums;

#region StatementConcept

/// <summary>
/// Kind of an income-statement entry.
/// </summary>
public enum StatementConcept
{
    Income,
    Cost
}
#endregion
