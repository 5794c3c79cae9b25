namespace WebApp.Support.Enums;

#region TabType

/// <summary>
/// Tabs of the tabbed components; the name is the key of the tab's title in the Tab resources.
/// </summary>
public enum TabType
{
    Note,
    CutToSize,
    FlatEdge,
    SeamedEdge,
    TemperedTemplates,
    TemplateWithoutTempered,
    LaminateTempered,
    LaminateNotTempered,
    LaminateArmored,
    DuoventTempered,
    DuoventNotTempered,
    ProcessTempered,
    Tempered,
    Systems,
    Measure,
    Folding,
    Bacalar,
    Cozumel,
    Oaxaca,
    RioBravo,
    Huatulco,
    Chetumal,
    Libra,
    Acuario,
    GlassFittingOrdersAll,
    GlassFittingOrdersDetails,
    ProcessOrdersAll,
    ProcessOrdersDetails,
    PayrollPeriods,
    PayrollDetails,
    PayrollAll,
    StatementSummary,
    IncomeStatementDate,
    IncomeStatementDetails,
    IncomeStatementAll,
    IncomeStatementGeneral,
    Maquila,
    Extras,
    GlassFittingPrice,
    CutToSizeChange,
    DisaggregatedChange,
    FrostedGlassChange,
    FinishesChange
}
#endregion
