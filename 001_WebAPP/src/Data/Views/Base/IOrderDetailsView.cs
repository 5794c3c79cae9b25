namespace Data.Views.Base;

public interface IOrderDetailsView : IViewModel
{
    int? Priority { get; set; }
    int? Status { get; set; }
}
