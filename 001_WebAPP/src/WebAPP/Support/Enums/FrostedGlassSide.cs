/*
 * Four sides a frosted finish can go on: front or back, each outside or inside, labeled in
 * Spanish.
 */
using System.ComponentModel;

namespace WebApp.Support.Enums;

#region FrostedGlassSide

/// <summary>
/// FrostedGlassSide.
/// </summary>
public enum FrostedGlassSide
{
    [Description("Frente exterior")]
    FrontOutside,
    [Description("Frente interior")]
    FrontIn,
    [Description("Atrás exterior")]
    BackOutside,
    [Description("Atrás interior")]
    BackIn
}
#endregion
