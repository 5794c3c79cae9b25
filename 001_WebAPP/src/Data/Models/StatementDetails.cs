namespace Data.Models;

public class StatementDetails
{
    public int Id { get; set; }
}
