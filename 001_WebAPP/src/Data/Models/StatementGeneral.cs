/*
 * A general statement row: date, customer, employee and sale concept, then one price per kind of
 * work (bevel, design, drilling, duovent, flat edge, frosting, gas, laminate, perforation, rounded
 * corner, seamed edge, separation, shape). Date is a plain DateTime, so an unset date is
 * DateTime.MinValue, not null.
 */
using Data.Models.Base;

namespace Data.Models;

public class StatementGeneral : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public DateTime Date { get; set; }
    public int? CustomerId { get; set; }
    public int? EmployeeId { get; set; }
    public int? SaleConcept { get; set; }
    public float? BevelEdgePrice { get; set; }
    public float? DesignPrice { get; set; }
    public float? DrillingPrice { get; set; }
    public float? DuoventPrice { get; set; }
    public float? FlatEdgePrice { get; set; }
    public float? FrostedGlassPrice { get; set; }
    public float? GasPrice { get; set; }
    public float? LaminatePrice { get; set; }
    public float? PerforationPrice { get; set; }
    public float? RoundedCornerPrice { get; set; }
    public float? SeamedEdgePrice { get; set; }
    public float? SeparationPrice { get; set; }
    public float? ShapePrice { get; set; }
}
