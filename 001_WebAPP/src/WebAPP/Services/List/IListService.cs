using System.Linq.Expressions;
using Data.Models;
using Data.Support.Enums;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Services.List;

#region IListService

/// <summary>
/// Defines the contract for a service that provides various lists of entities.
/// </summary>
public interface IListService
{
    #region Info
    
    /// <summary>
    /// Gets the list of customers.
    /// </summary>
    IEnumerable<Customer> Customers { get; protected set; }

    /// <summary>
    /// Gets the list of <see cref="GlassFittingColor"/> entities.
    /// </summary>
    IEnumerable<GlassFittingColor> GlassFittingColor { get; protected set; }

    /// <summary>
    /// Gets the list of employees.
    /// </summary>
    IEnumerable<Employee> Employees { get; protected set; }

    /// <summary>
    /// Gets the list of extra prices.
    /// </summary>
    IEnumerable<ExtraPrice> ExtraPrices { get; protected set; }

    /// <summary>
    /// Gets the collection of frosted glasses.
    /// </summary>
    IEnumerable<FrostedGlass> FrostedGlasses { get; protected set; }

    /// <summary>
    /// Gets the collection of glass fittings.
    /// </summary>
    IEnumerable<GlassFitting> GlassFittings { get; protected set; }

    /// <summary>
    /// Gets the list of glass fitting brands.
    /// </summary>
    IEnumerable<GlassFittingBrand> GlassFittingBrands { get; protected set; }

    /// <summary>
    /// Gets the collection of glass specification entities.
    /// </summary>
    IEnumerable<GlassSpecs> GlassSpecs { get; protected set; }

    /// <summary>
    /// Gets the collection of glass types.
    /// </summary>
    IEnumerable<GlassType> GlassTypes { get; protected set; }

    /// <summary>
    /// Gets the collection of Maquila processes.
    /// </summary>
    IEnumerable<MaquilaProcess> MaquilaProcesses { get; protected set; }

    /// <summary>
    /// Gets the collection of notes.
    /// </summary>
    IEnumerable<Note> Notes { get; protected set; }

    /// <summary>
    /// Gets the collection of payroll items.
    /// </summary>
    IEnumerable<Payroll> Payrolls { get; protected set; }

    /// <summary>
    /// Gets the collection of PriceWithKit entities.
    /// </summary>
    IEnumerable<PriceWithKit> PriceWithKits { get; protected set; }

    /// <summary>
    /// Gets the collection of rounded corners.
    /// </summary>
    IEnumerable<RoundedCorner> RoundedCorners { get; protected set; }

    /// <summary>
    /// Gets the statements.
    /// </summary>
    IEnumerable<Statement> Statements { get; protected set; }

    /// <summary>
    /// Gets the collection of suppliers.
    /// </summary>
    IEnumerable<Supplier> Suppliers { get; protected set; }

    /// <summary>
    /// Gets the collection of system models.
    /// </summary>
    IEnumerable<SystemModel> SystemModels { get; protected set; }

    /// <summary>
    /// Gets or sets the collection of tempered prices.
    /// </summary>
    IEnumerable<TemperedPrice> TemperedPrices { get; protected set; }

    /// <summary>
    /// Unlike its neighbours this property has no summary; it holds the items loaded by
    /// GetDisaggregated.
    /// </summary>
    IEnumerable<Disaggregated> Disaggregated { get; protected set; }

    /// <summary>
    /// Gets or sets the collection of ThicknessAll entities.
    /// </summary>
    IEnumerable<Thickness> ThicknessesAll { get; protected set; }

    /// <summary>
    /// Gets or sets the collection of Thickness entities.
    /// </summary>
    IEnumerable<Thickness> Thicknesses { get; protected set; }

    #endregion
    
    #region Setup
    
    /// <summary>
    /// Sets the data service for the list service.
    /// </summary>
    /// <param name="dataService">The data service to set.</param>
    void Setup(IDataService dataService, Component component);

    #endregion

    #region Methods

    /// <summary>
    /// Consume.
    /// </summary>
    Task GetCustomers(bool onlyActive = true, bool reload = false);
    /// <summary>
    /// Gets the glass fitting colors asynchronously.
    /// </summary>
    /// <param name="onlyActive">Indicates whether to retrieve only active glass fitting colors. Default is <c>true</c>.</param>
    /// <param name="reload">Indicates whether to reload the glass fitting colors. Default is <c>false</c>.</param>
    Task GetGlassFittingColor(bool onlyActive = true, bool reload = false);
    /// <summary>
    /// Consume.
    /// </summary>
    Task GetEmployees(bool onlyActive = true, bool reload = false);
    /// <summary>
    /// Consume.
    /// </summary>
    Task GetExtraPrices(bool onlyActive = true, bool reload = false);
    /// <summary>
    /// Consume.
    /// </summary>
    Task GetFrostedGlasses(bool onlyActive = true, bool reload = false);
    /// <summary>
    /// Consume.
    /// </summary>
    Task GetGlassFittings(bool onlyActive = true, bool reload = false);
    /// <summary>
    /// Consume.
    /// </summary>
    Task GetGlassFittingBrands(bool onlyActive = true, bool reload = false);
    /// <summary>
    /// Consume.
    /// </summary>
    Task GetGlassSpecs(bool onlyActive = true, int? glassTypeId = null, bool reload = false, SystemType? systemType = null);
    /// <summary>
    /// Consume.
    /// </summary>
    Task GetGlassTypes(bool onlyActive = true, SaleConcept? saleConcept = null, bool reload = false);
    /// <summary>
    /// Consume.
    /// </summary>
    Task GetMaquilaProcess(bool onlyActive = true, bool reload = false);
    /// <summary>
    /// Consume.
    /// </summary>
    Task GetNotes(bool onlyActive = true, bool reload = false);
    /// <summary>
    /// Consume.
    /// </summary>
    Task GetPayrolls(bool onlyActive = true, bool reload = false);
    /// <summary>
    /// Consume.
    /// </summary>
    Task GetPriceWithKit(bool onlyActive = true, bool reload = false);
    /// <summary>
    /// Consume.
    /// </summary>
    Task GetRoundedCorners(bool onlyActive = true, bool reload = false);
    /// <summary>
    /// Consume.
    /// </summary>
    Task GetStatements(bool onlyActive = true, bool reload = false);
    /// <summary>
    /// Consume.
    /// </summary>
    Task GetSuppliers(bool onlyActive = true, bool reload = false);
    /// <summary>
    /// Consume.
    /// </summary>
    Task GetSystemModels(bool onlyActive = true, bool reload = false);
    /// <summary>
    /// Consume.
    /// </summary>
    Task GetTemperedPrices(bool onlyActive = true, bool reload = false);
    /// <summary>
    /// Consume.
    /// </summary>
    Task GetDisaggregated(bool onlyActive = true, bool reload = false);
    /// <summary>
    /// Asynchronously retrieves thickness data based on the specified parameters.
    /// </summary>
    /// <param name="onlyActive">Indicates whether to include only active thickness values. Default is true.</param>
    /// <param name="glassTypeId">The ID of the glass type to filter thickness data. Default is null.</param>
    /// <param name="reload">Indicates whether to reload the thickness data from the data source. Default is false.</param>
    /// <param name="systemType">The type of the system related to the thickness data. Default is null.</param>
    Task GetThicknesses(bool onlyActive = true, int? glassTypeId = null, bool reload = false, SystemType? systemType = null);

    #endregion
}
#endregion
