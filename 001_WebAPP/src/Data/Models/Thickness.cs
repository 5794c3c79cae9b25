/*
 * A glass thickness; Value holds the number and stays null until it is set.
 */
using Data.Models.Base;

namespace Data.Models;

public class Thickness : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public float? Value { get; set; }
}
