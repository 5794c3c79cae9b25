namespace Data.Views.Base;

public interface IOrderDetailsView
{
    int? Priority { get; set; }
    int? Status { get; set; }
}
