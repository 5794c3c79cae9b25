/*
 * Holds a street address; PostalCode starts as an empty PostalCode, not null, on a new Address.
 */
namespace Data.Models;

public class Address
{
    public string? Street { get; set; }
    public string? Number { get; set; }
    public string? Apartment { get; set; }
    public string? Suburb { get; set; }
    public PostalCode? PostalCode { get; set; } = new();
}
