namespace Data.Views;

public class TotalView
{
    public float? Total { get; set; }
}
