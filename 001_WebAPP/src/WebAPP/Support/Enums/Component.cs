/*
 * Identifies each screen or module of the app, with a Spanish Description label for display. Every
 * member has an explicit value, so reordering the lines keeps each member's number.
 */
using System.ComponentModel;

namespace WebApp.Support.Enums;

#region Component

/// <summary>
/// Component.
/// </summary>
public enum Component
{
    /// <summary>
    /// Values run 0 to 49 with no gaps or repeats, in declaration order.
    /// </summary>
    [Description("Clientes")]
    Customers = 0,
    [Description("Empleados")]
    Employees = 1,
    [Description("Herrajes")]
    GlassFittings = 2,
    [Description("Marcas (Herrajes)")]
    GlassFittingBrands = 3,
    [Description("Pedidos (Herrajes)")]
    GlassFittingOrders = 4,
    [Description("Pedidos de herrajes (Completos)")]
    GlassFittingOrdersAll = 5,
    [Description("Detalles del moldeo")]
    GlassFittingOrdersDetails = 6,
    [Description("Precios de herrajes")]
    GlassFittingPrices = 7,
    [Description("Hojas de vidrio")]
    GlassSheets = 8,
    [Description("Iniciar sesión")]
    SignIn = 9,
    [Description("No se encuentran")]
    MissingGlassFittings = 10,
    [Description("Nóminas")]
    Payrolls = 11,
    [Description("Detalles de la nómina")]
    PayrollDetails = 12,
    [Description("Periodos (Nóminas)")]
    PayrollPeriods = 13,
    [Description("Órdenes de proceso")]
    ProcessOrders = 14,
    [Description("Órdenes de proceso (Completas)")]
    ProcessOrdersAll = 15,
    [Description("Detalles del proceso")]
    ProcessOrdersDetails = 16,
    [Description("Ventas")]
    Sales = 17,
    /// <summary>
    /// Its label "Vidrio a medida" is the same text as SaleConcept.CutToSize's description.
    /// </summary>
    [Description("Vidrio a medida")]
    CutToSize = 18,
    [Description("Nota de venta")]
    SaleNote = 19,
    [Description("Cotización")]
    SaleNoteQuotation = 20,
    [Description("Orden de trabajo")]
    SaleNoteOrder = 21,
    [Description("Control N.V.")]
    SalesControl = 22,
    [Description("Proveedores")]
    Suppliers = 23,
    [Description("Sistemas")]
    Systems = 24,
    [Description("Precios de templado")]
    TemperedPrices = 25,
    [Description("Usuarios")]
    Users = 26,
    [Description("Reporte de clientes")]
    CustomerReport = 27,
    [Description("Reporte de herrajes")]
    GlassFittingReport = 28,
    [Description("Reporte de errores")]
    ProcessErrorReport = 29,
    [Description("Megas y molduras")]
    Measure = 30,
    [Description("Ajustes de descuento")]
    Discounts = 31,
    [Description("Estado de cuenta")]
    Statement = 32,
    [Description("Estado de cuenta resúmen")]
    StatementSummary = 33,
    /// <summary>
    /// Four members share the "Balance P&amp;L" prefix and differ only after the dash;
    /// IncomeStatement (47) and IncomeStatementAmounts (49) are separate members without labels.
    /// </summary>
    [Description("Balance P&L - Fecha específica")]
    IncomeStatementDate = 34,
    [Description("Balance P&L - Formas de pago")]
    IncomeStatementAll = 35,
    [Description("Balance P&L - Detalles")]
    IncomeStatementDetails = 36,
    [Description("Balance P&L - General")]
    IncomeStatementGeneral = 37,
    /// <summary>
    /// The only label written in English; all the others are Spanish.
    /// </summary>
    [Description("Disaggregated measure values")]
    DisaggregatedMeasureValues = 38,
    [Description("Precio unitario")]
    CutToSizePrices = 39,
    [Description("Precio de laminado")]
    FrostedGlassPrices = 40,
    [Description("Precio de acabados")]
    FinishesPrices = 41,
    [Description("Precio de maquila")]
    MaquilaPrices = 42,
    [Description("Precio de Extras")]
    ExtraPrices = 43,
    // Names the code uses that this enum lacked.
    ProcessFab = 44,
    /// <summary>
    /// From ProcessFab (44) on, no member has a Description attribute, unlike every member up to
    /// ExtraPrices (43).
    /// </summary>
    ProcessAssm = 45,
    DefaultHeader = 46,
    IncomeStatement = 47,
    SaleAll = 48,
    /// <summary>
    /// Highest value, 49; the next free value is 50.
    /// </summary>
    IncomeStatementAmounts = 49
}
#endregion
