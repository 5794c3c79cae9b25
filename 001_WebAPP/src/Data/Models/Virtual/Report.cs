/*
 * A model with only the Id and IsActive that every stored model carries.
 */
using Data.Models.Base;

namespace Data.Models.Virtual;

public class Report : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
}
