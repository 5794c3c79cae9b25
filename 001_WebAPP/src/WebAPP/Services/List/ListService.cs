/*
 * Keeps one lazily loaded, in-memory copy of each lookup list fetched through IDataService, and
 * publishes a filtered view of it in a matching public property. Setup must run before any Get
 * method, or that method throws InvalidOperationException. Each Get method fetches only when its
 * cache is empty or reload is true, then rebuilds its property from the cache. The properties are
 * deferred LINQ queries, so filters run on each enumeration. GetGlassSpecs and GetThicknesses add
 * filters by glass type and system type, and GetGlassTypes also depends on the component passed to
 * Setup.
 */
using Data.Models;
using Data.Support;
using Data.Support.Enums;
using Havit.Linq;
using WebApp.Services.Http;
using WebApp.Support.Enums;

namespace WebApp.Services.List;

public class ListService : IListService
{
    /// <summary>
    /// Null until Setup runs; every Get method checks it before doing anything else.
    /// </summary>
    private IDataService? _dataService;
    /// <summary>
    /// Holds the enum's default value until Setup runs; only GetGlassTypes reads it.
    /// </summary>
    private Component _component;

    /// <summary>
    /// Each property stays null until its Get method first runs, and then holds a filtered view
    /// over the matching private cache rather than a copy of it.
    /// </summary>
    public IEnumerable<Customer>? Customers { get; set; }
    public IEnumerable<GlassFittingColor>? GlassFittingColor { get; set; }
    public IEnumerable<Employee>? Employees { get; set; }
    public IEnumerable<ExtraPrice>? ExtraPrices { get; set; }
    public IEnumerable<FrostedGlass>? FrostedGlasses { get; set; }
    public IEnumerable<GlassFitting>? GlassFittings { get; set; }
    public IEnumerable<GlassFittingBrand>? GlassFittingBrands { get; set; }
    public IEnumerable<GlassSpecs>? GlassSpecs { get; set; }
    public IEnumerable<GlassType>? GlassTypes { get; set; }
    public IEnumerable<MaquilaProcess>? MaquilaProcesses { get; set; }
    public IEnumerable<Note>? Notes { get; set; }
    public IEnumerable<Payroll>? Payrolls { get; set; }
    public IEnumerable<PriceWithKit>? PriceWithKits { get; set; }
    public IEnumerable<RoundedCorner>? RoundedCorners { get; set; }
    public IEnumerable<Statement>? Statements { get; set; }
    public IEnumerable<Supplier>? Suppliers { get; set; }
    public IEnumerable<SystemModel>? SystemModels { get; set; }
    public IEnumerable<TemperedPrice>? TemperedPrices { get; set; }
    public IEnumerable<Disaggregated>? Disaggregated { get; set; }
    public IEnumerable<Thickness>? ThicknessesAll { get; set; }
    public IEnumerable<Thickness>? Thicknesses { get; set; }

    /// <summary>
    /// Full, unfiltered results from the data service, one per lookup type; null means not loaded
    /// yet, and an empty list means loaded but empty.
    /// </summary>
    private IEnumerable<Customer>? _customers;
    private IEnumerable<GlassFittingColor>? _glassFittingColors;
    private IEnumerable<Employee>? _employees;
    private IEnumerable<ExtraPrice>? _extraPrices;
    private IEnumerable<FrostedGlass>? _frostedGlasses;
    private IEnumerable<GlassFitting>? _glassFittings;
    private IEnumerable<GlassFittingBrand>? _glassFittingBrands;
    private IEnumerable<GlassSpecs>? _glassSpecs;
    private IEnumerable<GlassType>? _glassTypes;
    private IEnumerable<MaquilaProcess>? _maquilaProcesses;
    private IEnumerable<Note>? _notes;
    private IEnumerable<Payroll>? _payrolls;
    private IEnumerable<PriceWithKit>? _priceWithKits;
    private IEnumerable<RoundedCorner>? _roundedCorners;
    private IEnumerable<Statement>? _statements;
    private IEnumerable<Supplier>? _suppliers;
    private IEnumerable<SystemModel>? _systemModels;
    private IEnumerable<TemperedPrice>? _temperedPrices;
    private IEnumerable<Disaggregated>? _disaggregated;
    private IEnumerable<Thickness>? _thicknesses;

    /// <summary>
    /// Also resets the component, which changes later GetGlassTypes results even when its cache is
    /// already loaded.
    /// </summary>
    public void Setup(IDataService dataService, Component component)
    {
        _dataService = dataService;
        _component = component;
    }

    public async Task GetCustomers(bool onlyActive = true, bool reload = false)
    {
        // Same guard as in every Get method: calling before Setup fails at once instead of on a
        // null data service.
        if (_dataService is null)
        {
            throw new InvalidOperationException("No setup method called.");
        }

        // Clearing the cache forces the fetch below. Views already published from the old list
        // keep pointing at that old list.
        if (reload)
        {
            _customers = null;
        }

        if (_customers is null)
        {
            // A null result is replaced with an empty list, so an empty answer is cached too and
            // is not fetched again until reload is true.
            _customers = await _dataService.Get<List<Customer>>() ?? new List<Customer>();
        }

        // When onlyActive is false this is the whole cached list; when true, only items with
        // IsActive set.
        Customers = _customers.WhereIf(onlyActive, i => i.IsActive);
    }

    public async Task GetGlassFittingColor(bool onlyActive = true, bool reload = false)
    {
        if (_dataService is null)
        {
            throw new InvalidOperationException("No setup method called.");
        }

        if (reload)
        {
            _glassFittingColors = null;
        }

        if (_glassFittingColors is null)
        {
            _glassFittingColors = await _dataService.Get<List<GlassFittingColor>>() ?? new List<GlassFittingColor>();
        }

        GlassFittingColor = _glassFittingColors.WhereIf(onlyActive, i => i.IsActive);
    }

    public async Task GetDisaggregated(bool onlyActive = true, bool reload = false)
    {
        if (_dataService is null)
        {
            throw new InvalidOperationException("No setup method called.");
        }

        if (reload)
        {
            _disaggregated = null;
        }

        if (_disaggregated is null)
        {
            _disaggregated = await _dataService.Get<List<Disaggregated>>() ?? new List<Disaggregated>();
        }

        Disaggregated = _disaggregated.WhereIf(onlyActive, i => i.IsActive);
    }

    /// <summary>
    /// Follows the same fetch-once, reload-clears pattern as GetCustomers, with the same
    /// null-to-empty rule.
    /// </summary>
    public async Task GetEmployees(bool onlyActive = true, bool reload = false)
    {
        if (_dataService is null)
        {
            throw new InvalidOperationException("No setup method called.");
        }

        if (reload)
        {
            _employees = null;
        }

        if (_employees is null)
        {
            _employees = await _dataService.Get<List<Employee>>() ?? new List<Employee>();
        }

        Console.WriteLine($"Customer list: {_employees.Count()}");
        Employees = _employees.WhereIf(onlyActive, i => i.IsActive);
    }
    
    public async Task GetExtraPrices(bool onlyActive = true, bool reload = false)
    {
        if (_dataService is null)
        {
            throw new InvalidOperationException("No setup method called.");
        }

        if (reload)
        {
            _extraPrices = null;
        }

        if (_extraPrices is null)
        {
            _extraPrices = await _dataService.Get<List<ExtraPrice>>() ?? new List<ExtraPrice>();
        }

        ExtraPrices = _extraPrices.WhereIf(onlyActive, i => i.IsActive);
    }

    public async Task GetFrostedGlasses(bool onlyActive = true, bool reload = false)
    {
        if (_dataService is null)
        {
            throw new InvalidOperationException("No setup method called.");
        }

        if (reload)
        {
            _frostedGlasses = null;
        }

        if (_frostedGlasses is null)
        {
            _frostedGlasses = await _dataService.Get<List<FrostedGlass>>() ?? new List<FrostedGlass>();
        }

        FrostedGlasses = _frostedGlasses.WhereIf(onlyActive, i => i.IsActive);
    }
    
        public async Task GetGlassFittings(bool onlyActive = true, bool reload = false)
    {
        if (_dataService is null)
        {
            throw new InvalidOperationException("No setup method called.");
        }

        if (reload)
        {
            _glassFittings = null;
        }

        if (_glassFittings is null)
        {
            _glassFittings = await _dataService.Get<List<GlassFitting>>() ?? new List<GlassFitting>();
        }

        GlassFittings = _glassFittings.WhereIf(onlyActive, i => i.IsActive);
    }

    public async Task GetGlassFittingBrands(bool onlyActive = true, bool reload = false)
    {
        if (_dataService is null)
        {
            throw new InvalidOperationException("No setup method called.");
        }

        if (reload)
        {
            _glassFittingBrands = null;
        }

        if (_glassFittingBrands is null)
        {
            _glassFittingBrands = await _dataService.Get<List<GlassFittingBrand>>() ?? new List<GlassFittingBrand>();
        }

        GlassFittingBrands = _glassFittingBrands.WhereIf(onlyActive, i => i.IsActive);
    }

    /// <summary>
    /// Unlike most Get methods, this one adds an optional glass type filter, a fixed sort order and
    /// a system type restriction on top of the shared cache.
    /// </summary>
    public async Task GetGlassSpecs(bool onlyActive = true, int? glassTypeId = default, bool reload = false,
        SystemType? systemType = default)
    {
        if (_dataService is null)
        {
            throw new InvalidOperationException("No setup method called.");
        }

        if (reload)
        {
            _glassSpecs = null;
        }

        if (_glassSpecs is null)
        {
            _glassSpecs = await _dataService.Get<List<GlassSpecs>>() ?? new List<GlassSpecs>();
        }

        // Filters by glass type only when glassTypeId has a value, then sorts by glass type and by
        // the thickness value. Specs whose Thickness is null compare with a null key and sort
        // first within their glass type.
        GlassSpecs = _glassSpecs
            .WhereIf(glassTypeId.HasValue, i => i.GlassTypeId == glassTypeId)
            .WhereIf(onlyActive, i => i.IsActive)
            .OrderBy(i => i.GlassTypeId)
            .ThenBy(i => i.Thickness?.Value);

        // Aluminum and Plastic keep only specs with ThicknessId 2, MovingAluminum keeps only
        // ThicknessId 4, and a null or other system type leaves the list unchanged. For example,
        // glassTypeId 3 with MovingAluminum yields active specs of type 3 whose ThicknessId is 4.
        GlassSpecs = systemType switch
        {
            SystemType.Aluminum or SystemType.Plastic => GlassSpecs.Where(i => i.ThicknessId == 2),
            SystemType.MovingAluminum => GlassSpecs.Where(i => i.ThicknessId == 4),
            _ => GlassSpecs
        };

    }

    public async Task GetGlassTypes(bool onlyActive = true, SaleConcept? saleConcept = default, bool reload = false)
    {
        if (_dataService is null)
        {
            throw new InvalidOperationException("No setup method called.");
        }

        if (reload)
        {
            _glassTypes = null;
        }

        if (_glassTypes is null)
        {
            _glassTypes = await _dataService.Get<List<GlassType>>() ?? new List<GlassType>();
        }

        var query = _glassTypes.WhereIf(onlyActive, i => i.IsActive);
        // True for the Uninstalled, Glass and AluminumMaterial sale concepts; a null sale concept
        // leaves it false.
        var flag = saleConcept is SaleConcept.Uninstalled or SaleConcept.Glass or SaleConcept.AluminumMaterial;
        // Entries named "Luna" are dropped only when the flag is false and the component is
        // CutToSize or Measure. For example, a null sale concept with Measure removes them, while
        // Glass with Measure keeps them.
        GlassTypes = query
            .WhereIf(!flag && (_component == Component.CutToSize || _component == Component.Measure), i => i.Name != "Luna");
    }

    public async Task GetMaquilaProcess(bool onlyActive = true, bool reload = false)
    {
        if (_dataService is null)
        {
            throw new InvalidOperationException("No setup method called.");
        }

        if (reload)
        {
            _maquilaProcesses = null;
        }

        if (_maquilaProcesses is null)
        {
            _maquilaProcesses = await _dataService.Get<List<MaquilaProcess>>() ?? new List<MaquilaProcess>();
        }

        MaquilaProcesses = _maquilaProcesses.WhereIf(onlyActive, i => i.IsActive);
    }

    public async Task GetNotes(bool onlyActive = true, bool reload = false)
    {
        if (_dataService is null)
        {
            throw new InvalidOperationException("No setup method called.");
        }

        if (reload)
        {
            _notes = null;
        }

        if (_notes is null)
        {
            _notes = await _dataService.Get<List<Note>>() ?? new List<Note>();
        }

        Notes = _notes.WhereIf(onlyActive, i => i.IsActive);
    }

    /// <summary>
    /// Same pattern as the other simple lists: guard, optional reload, fetch once, then filter by
    /// IsActive.
    /// </summary>
    public async Task GetPayrolls(bool onlyActive = true, bool reload = false)
    {
        if (_dataService is null)
        {
            throw new InvalidOperationException("No setup method called.");
        }

        if (reload)
        {
            _payrolls = null;
        }

        if (_payrolls is null)
        {
            _payrolls = await _dataService.Get<List<Payroll>>() ?? new List<Payroll>();
        }

        Payrolls = _payrolls.WhereIf(onlyActive, i => i.IsActive);
    }

    public async Task GetPriceWithKit(bool onlyActive = true, bool reload = false)
    {
        if (_dataService is null)
        {
            throw new InvalidOperationException("No setup method called.");
        }

        if (reload)
        {
            _priceWithKits = null;
        }

        if (_priceWithKits is null)
        {
            _priceWithKits = await _dataService.Get<List<PriceWithKit>>() ?? new List<PriceWithKit>();
        }

        PriceWithKits = _priceWithKits.WhereIf(onlyActive, i => i.IsActive);
    }

    public async Task GetRoundedCorners(bool onlyActive = true, bool reload = false)
    {
        if (_dataService is null)
        {
            throw new InvalidOperationException("No setup method called.");
        }

        if (reload)
        {
            _roundedCorners = null;
        }

        if (_roundedCorners is null)
        {
            _roundedCorners = await _dataService.Get<List<RoundedCorner>>() ?? new List<RoundedCorner>();
        }

        RoundedCorners = _roundedCorners.WhereIf(onlyActive, i => i.IsActive);
    }

    public async Task GetStatements(bool onlyActive = true, bool reload = false)
    {
        if (_dataService is null)
        {
            throw new InvalidOperationException("No setup method called.");
        }

        if (reload)
        {
            _statements = null;
        }

        if (_statements is null)
        {
            _statements = await _dataService.Get<List<Statement>>() ?? new List<Statement>();
        }

        Statements = _statements.WhereIf(onlyActive, i => i.IsActive);
    }

    public async Task GetSuppliers(bool onlyActive = true, bool reload = false)
    {
        if (_dataService is null)
        {
            throw new InvalidOperationException("No setup method called.");
        }

        if (reload)
        {
            _suppliers = null;
        }

        if (_suppliers is null)
        {
            _suppliers = await _dataService.Get<List<Supplier>>() ?? new List<Supplier>();
        }

        Suppliers = _suppliers.WhereIf(onlyActive, i => i.IsActive);
    }

    public async Task GetSystemModels(bool onlyActive = true, bool reload = false)
    {
        if (_dataService is null)
        {
            throw new InvalidOperationException("No setup method called.");
        }

        if (reload)
        {
            _systemModels = null;
        }

        if (_systemModels is null)
        {
            _systemModels = await _dataService.Get<List<SystemModel>>() ?? new List<SystemModel>();
        }

        SystemModels = _systemModels.WhereIf(onlyActive, i => i.IsActive);
    }

    /// <summary>
    /// Same pattern again; the public property always reflects the latest call's onlyActive
    /// argument.
    /// </summary>
    public async Task GetTemperedPrices(bool onlyActive = true, bool reload = false)
    {
        if (_dataService is null)
        {
            throw new InvalidOperationException("No setup method called.");
        }

        if (reload)
        {
            _temperedPrices = null;
        }

        if (_temperedPrices is null)
        {
            _temperedPrices = await _dataService.Get<List<TemperedPrice>>() ?? new List<TemperedPrice>();
        }

        TemperedPrices = _temperedPrices.WhereIf(onlyActive, i => i.IsActive);
    }

    /// <summary>
    /// Fills two properties: ThicknessesAll with every cached thickness, and Thicknesses with
    /// either all thicknesses or only those used by the glass specs of one glass type.
    /// </summary>
    public async Task GetThicknesses(bool onlyActive = true, int? glassTypeId = default, bool reload = false,
        SystemType? systemType = default)
    {
        if (_dataService is null)
        {
            throw new InvalidOperationException("No setup method called.");
        }

        if (reload)
        {
            _thicknesses = null;
        }

        if (_thicknesses is null)
        {
            _thicknesses = await _dataService.Get<List<Thickness>>() ?? new List<Thickness>();
        }

        // ThicknessesAll gets a new list, so it is never filtered by onlyActive and stays as it is
        // when the cache is replaced later.
        var query = _thicknesses.ToList();
        ThicknessesAll = query;

        if (glassTypeId.HasValue)
        {
            // Runs GetGlassSpecs with its default onlyActive of true and no reload, so the specs
            // used here are always active ones. The call also overwrites the public GlassSpecs
            // property as a side effect.
            await GetGlassSpecs(glassTypeId: glassTypeId, systemType: systemType);
            // Maps each spec to its thickness in spec order, so two specs sharing a ThicknessId
            // yield that thickness twice. First throws when no cached thickness matches; because
            // the query is deferred, that happens when Thicknesses is enumerated.
            Thicknesses = (GlassSpecs ?? Array.Empty<GlassSpecs>())
                .Select(i => _thicknesses.First(j => j.Id == i.ThicknessId))
                .WhereIf(onlyActive, i => i.IsActive);
        }
        else
        {
            // Without a glass type, the whole cached list is used, filtered only by IsActive.
            Thicknesses = query!.WhereIf(onlyActive, i => i.IsActive);
        }
    }
}
