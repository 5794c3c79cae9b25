namespace Data.Views.Base;

/// <summary>
/// A note line as the order-process details show it.
/// </summary>
public interface IOrderDetailsView : IViewModel
{
    int? Priority { get; set; }
    int? Status { get; set; }
}
