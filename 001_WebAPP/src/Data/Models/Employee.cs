using System.ComponentModel.DataAnnotations;
using Data.Models.Base;

namespace Data.Models;

/// <summary>
/// An employee record stored by the API. Name and the numeric Role are marked required, and Address
/// starts as an empty Address.
/// </summary>
public class Employee : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    [Required]
    public string? Name { get; set; }
    public string? Phone { get; set; }
    [Required]
    public int? Role { get; set; }
    public Address? Address { get; set; } = new();
}
