/*
 * A customer record stored by the API. Name is marked required for validation. Address starts as
 * an empty Address, whose own PostalCode also starts non-null.
 */
using System.ComponentModel.DataAnnotations;
using Data.Models.Base;

namespace Data.Models;

public class Customer : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    [Required]
    public string? Name { get; set; }
    public int? Type { get; set; }
    public string? Rfc { get; set; }
    public string? Email { get; set; }
    public string? Phone { get; set; }
    public Address? Address { get; set; } = new();
}
