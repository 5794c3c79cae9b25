/*
 * A postal code with its state, municipality and country names.
 */
namespace Data.Models;

public class PostalCode
{
    public int? Code { get; set; }
    public string? State { get; set; }
    public string? Municipality { get; set; }
    public string? Country { get; set; }
}
