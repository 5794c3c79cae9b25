namespace WebApp.Support.Enums;

#region PriceType

/// <summary>
/// Contains a list of the different price types.
/// </summary>
public enum PriceType
{
    /// <summary>
    /// Glazier is zero, so it is the default price type.
    /// </summary>
    Glazier,
    Public
}
#endregion
