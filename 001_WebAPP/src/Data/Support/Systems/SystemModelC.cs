using Data.Support.Enums;

namespace Data.Support.Systems;

/// <summary>
/// An aluminium/glass system as the drawing code uses it, made from a SystemModel's numbers.
/// </summary>
public class SystemModelC
{
    public int Id { get; set; }
    public int SystemModelId { get; set; }
    public int Uid { get; set; }
    public string? Name { get; set; }
    public SystemType Type { get; set; }
    public SystemType SystemType { get; set; }
    public SystemSubType SubType { get; set; }
    public SystemRemark Remark { get; set; }
    public int MainPage { get; set; }
    public bool Disabled { get; set; }
    public bool ExactDimensions { get; set; }
    public string? ModelModifications { get; set; }
    public List<SystemComponentC>? Components { get; set; }
}
