namespace Data.Models.Virtual;

public class Report
{
    public int Id { get; set; }
}
