/*
 * Maquila prices for a numbered process at a given thickness, held in three levels: PriceOne,
 * PriceTwo and PriceThree.
 */
using Data.Models.Base;

namespace Data.Models;

public class MaquilaProcess : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public int? Process { get; set; }
    public int? Thickness { get; set; }
    public float? PriceOne { get; set; }
    public float? PriceTwo { get; set; }
    public float? PriceThree { get; set; }
}
