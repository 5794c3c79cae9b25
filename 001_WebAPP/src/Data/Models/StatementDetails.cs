using Data.Models.Base;
using Data.Support.Enums;
using ObjectsComparer;

namespace Data.Models;

public class StatementDetails
{
    public int Id { get; set; }
}
