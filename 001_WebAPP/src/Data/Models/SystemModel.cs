/*
 * A system model: its ids, name, numeric type, subtype and remark, its SystemType, main page,
 * disabled and exact-dimension flags, a modifications string, and two component lists. Components
 * holds the API's numeric form, while SystemComponents holds SystemComponentC objects; nothing
 * here converts between the two.
 */
using Data.Models.Base;
using Data.Support.Enums;
using Data.Support.Systems;

namespace Data.Models;

public class SystemModel : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public int SystemModelId { get; set; }
    public int? Uid { get; set; }
    public string? Name { get; set; }
    public int? Type { get; set; }
    public int? Subtype { get; set; }
    public int? Remark { get; set; }
    public SystemType SystemType { get; set; }
    public int MainPage { get; set; }
    public bool Disabled { get; set; }
    public bool ExactDimensions { get; set; }
    public string? ModelModifications { get; set; }
    public List<SystemComponent>? Components { get; set; }
    public List<SystemComponentC>? SystemComponents { get; set; }
}
