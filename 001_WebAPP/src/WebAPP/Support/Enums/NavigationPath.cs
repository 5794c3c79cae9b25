/*
 * Navigation targets, one line per area prefix; values are implicit, counting from Root at 0 in
 * declaration order.
 */
namespace WebApp.Support.Enums;

#region NavigationPath

/// <summary>
/// NavigationPath.
/// </summary>
public enum NavigationPath
{
    Root,
    AuthSignIn,
    DirectoryCustomers, DirectoryEmployees, DirectorySuppliers, DirectoryUsers,
    Discount,
    InventoryGlassFittings, InventoryGlassFittingBrands, InventoryGlassSheets, InventoryMissingGlassFittings,
    OrderGlassFittings, OrderProcess,
    MeasuresDisaggregated,
    Payroll,
    PriceCutToSize, PriceFinishes, PriceFrostedGlasses, PriceGlassFitting, PriceTempered,
    ReportCustomers, ReportGlassFittings, ReportProcessErrors,
    SaleAll, SaleControl, SaleViewer,
    /// <summary>
    /// Moving or inserting lines renumbers every later member, StatementIncomeStatement included.
    /// </summary>
    Statement,
    // Names the code uses that this enum lacked.
    StatementIncomeStatement
}
#endregion
