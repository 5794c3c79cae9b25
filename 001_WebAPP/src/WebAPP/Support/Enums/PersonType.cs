/*
 * Person kind, natural or legal entity, labeled in Spanish.
 */
using System.ComponentModel;

namespace WebApp.Support.Enums;

#region PersonType

/// <summary>
/// PersonType.
/// </summary>
public enum PersonType
{
    [Description("Persona física")]
    Natural,
    [Description("Persona moral")]
    Legal
}
#endregion
