namespace Data.Utilities;

/// <summary>
/// One page of a list, as the API's paged endpoints return it.
/// </summary>
public class PagedResult<T>
{
    public List<T>? Items { get; set; }
    public int Page { get; set; }
    public int TotalPages { get; set; }
    public int TotalItems { get; set; }
}
