namespace WebApp.Services.Pdf;

/// <summary>
/// An entry of a select list that carries the item it stands for; the PDF lists leave Item out.
/// </summary>
public interface ISelectListModel
{
    object Item { get; }
}
