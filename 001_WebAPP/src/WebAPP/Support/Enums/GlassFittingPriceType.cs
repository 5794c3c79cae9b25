/*
 * Whether a glass fitting price includes the glass or not.
 */
namespace WebApp.Support.Enums;

#region GlassFittingPriceType

/// <summary>
/// GlassFittingPriceType.
/// </summary>
public enum GlassFittingPriceType
{
    PriceWithGlass,
    PriceWithoutGlass
}
#endregion
