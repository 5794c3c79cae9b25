using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class TotalView
{
    public float? Total { get; set; }
}
