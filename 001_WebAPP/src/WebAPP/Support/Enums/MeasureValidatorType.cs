namespace WebApp.Support.Enums;

#region MeasureValidatorType

/// <summary>
/// Defines the types of validation for a measurement validator.
/// </summary>
public enum MeasureValidatorType
{
    /// <summary>
    /// All comes first, so it has the value zero.
    /// </summary>
    All,
    TypeThickness,
    Measures,
    FrostedGlass,
    GlassDesign,
    Drilling,
    Perforation,
    Price
}
#endregion
