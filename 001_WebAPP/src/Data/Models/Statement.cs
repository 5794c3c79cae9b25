/*
 * A statement entry. Date, Concept and Total are marked required, so validation rejects a null in
 * any of them.
 */
using System.ComponentModel.DataAnnotations;
using Data.Models.Base;

namespace Data.Models;

public class Statement : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    [Required]
    public DateTime? Date { get; set; }
    [Required]
    public int? Concept { get; set; }
    [Required]
    public float? Total { get; set; }
    public string? Annotations { get; set; }
}
