namespace WebApp.Support.Enums;

#region CutToSizeValidatorType

/// <summary>
/// Defines the types of validation for cut-to-size validator.
/// </summary>
public enum CutToSizeValidatorType
{
    /// <summary>
    /// All is a member alongside the specific groups, so a validator can run every check or only
    /// one group.
    /// </summary>
    Adjustments,
    All,
    GlassTypeThickness,
    GlassMeasures,
    Quantity,
    BevelEdge,
    FrostedGlass,
    Extras
}
#endregion
