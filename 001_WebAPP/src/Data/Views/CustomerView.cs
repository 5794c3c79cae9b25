using System.Text.Json.Serialization;
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class CustomerView : IndexedModel, IViewModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string? Name { get; set; }
    public int? Type { get; set; }
    public int? PersonType { get; set; }
    public string? Rfc { get; set; }
    // Only the PDF's header key (nameof); case-insensitive JSON reading would clash it with Rfc.
    [JsonIgnore]
    public string? RFC { get; set; }
    public string? Email { get; set; }
    public string? Phone { get; set; }
}
