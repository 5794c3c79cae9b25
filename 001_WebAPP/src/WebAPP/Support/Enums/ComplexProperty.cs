/*
 * Composite properties; each Description is nameof its member rather than a Spanish label, so
 * Concept's description is simply "Concept".
 */
using System.ComponentModel;

namespace WebApp.Support.Enums;

#region ComplexProperty

/// <summary>
/// ComplexProperty.
/// </summary>
public enum ComplexProperty
{
    [Description(nameof(Concept))]
    Concept,
    [Description(nameof(Dimensions))]
    Dimensions,
    [Description(nameof(DimensionsExtra))]
    DimensionsExtra,
    [Description(nameof(FullSpecs))]
    FullSpecs,
    [Description(nameof(Specs))]
    Specs,
    [Description(nameof(Period))]
    Period
}
#endregion
