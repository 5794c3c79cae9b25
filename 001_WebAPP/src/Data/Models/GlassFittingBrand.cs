/*
 * A fitting brand; Name is the field marked required for validation.
 */
using System.ComponentModel.DataAnnotations;
using Data.Models.Base;

namespace Data.Models;

public class GlassFittingBrand : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    [Required]
    public string? Name { get; set; }
}
