/*
 * What a modal hosts: one of four catalogs, extras, statements, or one of two quick views.
 */
namespace WebApp.Support.Enums;

#region ModalComponentType

/// <summary>
/// ModalComponentType.
/// </summary>
public enum ModalComponentType
{
    Customers,
    Employees,
    GlassSheets,
    GlassFittings,
    Extras,
    Statements,
    GlassFittingQuickView,
    GlassSheetQuickView
}
#endregion
