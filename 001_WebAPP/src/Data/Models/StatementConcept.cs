using Data.Models.Base;
using Data.Support.Enums;
using ObjectsComparer;

namespace Data.Models;

public enum StatementConcept
{
    Income,
    Expense
}
