/*
 * Computes glass order prices in place. One GetPrice overload prices a cut-to-size piece and the
 * other prices a measured installation, and both write Price, Subtotal and Total back onto the
 * model they are given. Each overload converts the model's dimensions to meters and takes a base
 * rate from lookup tables loaded through IListService; every table is fetched with an awaited Get
 * call before its property is read. It then adds optional extras such as edge work, frosted glass,
 * designs and drilling. The measured overload can replace the area price with a kit price when the
 * fitting key is in one of the kit arrays, and both overloads end with the same round-up-to-five
 * step and a log line for most stages.
 */
using System.Runtime.CompilerServices;
using Data.Models;
using Data.Support.Enums;
using WebApp.Services.List;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using static WebApp.Support.Extensions.Extensions;

namespace WebApp.Services.Price;

/// <summary>
/// Holds only the injected logger and list service plus read-only key arrays, so all per-order
/// state lives on the model passed to GetPrice. That model is mutated: intermediate prices such as
/// BevelEdgePrice, FrostedGlassPrice and DrillingPrice are written back to it as well as the final
/// totals.
/// </summary>
public class PriceService : IPriceService
{
    private readonly ILogger<PriceService> _logger;
    /// <summary>
    /// Supplies the price tables. The code always awaits the matching Get method first and then
    /// reads the property, treating a null property as an empty list or as a lookup failure.
    /// </summary>
    private readonly IListService _listService;

    /// <summary>
    /// Fitting keys that turn on Acuario kit pricing for Atrio systems in the measured overload.
    /// They are matched with string equality against GlassFitting.Key, which is ordinal and
    /// case-sensitive. Only membership is tested, so order and repeated entries have no effect.
    /// </summary>
    private readonly string[] _acuarioKits = new[]
    {
        "150X200NM", "A150x200NEM", "A150x200NB", "A150xx200IS", "A150x200CHI", "A150x200B", "A200X200NR", "A200x200NO",
        "A200x200NM",
        "A200x200NEM", "A200x200IS", "A200x200CH", "A200x200CHI", "A200x200BB", "A200x200BB"
    };

    /// <summary>
    /// Fitting keys that turn on Libra kit pricing, used only when the system type is Tradicional,
    /// the glass type Id is 1 and the thickness Id is 4. Matching is ordinal and case-sensitive.
    /// </summary>
    private readonly string[] _libraKits = new[]
    {
        "A200X200NR", "L200X200NO", "L200x200NB", "L200x200IS", "L200x200H", "L200x200B", "L200x200N"
    };

    /// <summary>
    /// Fitting keys that turn on Rio Bravo kit pricing for Rite_Bravo systems when the thickness Id
    /// is 2. Matching is ordinal and case-sensitive.
    /// </summary>
    private readonly string[] _rioBravoKits = new[]
    {
        "130200200SB", "130200200NE", "130200200CR", "130200200CH", "130200200BL", "130200150CR", "130185180SB",
        "130185180NE",
        "130185180CR", "130185180CH", "130185180BL", "130185150SB", "130185150NE", "130185150CR", "130185150CH",
        "130185150BL"
    };

    public PriceService(ILogger<PriceService> logger, IListService listService)
    {
        _logger = logger;
        _listService = listService;
    }

    /// <summary>
    /// Converts Width to meters using the model's LinearMeasure unit: the NewSize result is scaled
    /// by 0.001 for MM, by 0.01 for CM and left as is for M, then truncated. For example, a NewSize
    /// value of 1500 in MM gives 1.5 before Truncate. Any other unit throws
    /// ArgumentOutOfRangeException, which aborts the whole pricing call.
    /// </summary>
    private static decimal GetWidth(OrderCutToSize model)
    {
        return model.LinearMeasure.To<LinearMeasure>() switch
        {
            LinearMeasure.MM => (model.Width.Decimal().NewSize() * 0.001m).Truncate(),
            LinearMeasure.CM => (model.Width.Decimal().NewSize() * 0.01m).Truncate(),
            LinearMeasure.M => model.Width.Decimal().NewSize().Truncate(),
            _ => throw new ArgumentOutOfRangeException(nameof(model.LinearMeasure), model.LinearMeasure, null)
        };
    }

    /// <summary>
    /// Same conversion as GetWidth, applied to Height, so both sides of the piece are always in
    /// meters before any perimeter or area is formed.
    /// </summary>
    private static decimal GetHeight(OrderCutToSize model)
    {
        return model.LinearMeasure.To<LinearMeasure>() switch
        {
            LinearMeasure.MM => (model.Height.Decimal().NewSize() * 0.001m).Truncate(),
            LinearMeasure.CM => (model.Height.Decimal().NewSize() * 0.01m).Truncate(),
            LinearMeasure.M => model.Height.Decimal().NewSize().Truncate(),
            _ => throw new ArgumentOutOfRangeException(nameof(model.LinearMeasure), model.LinearMeasure, null)
        };
    }

    /// <summary>
    /// Perimeter in meters, used by the per-meter edge prices. For example, a 1.5 by 2 piece gives
    /// 1.5*2 + 2*2 = 7.
    /// </summary>
    private static decimal GetLinearMeasure(OrderCutToSize model)
    {
        return GetWidth(model) * 2 + GetHeight(model) * 2;
    }

    /// <summary>
    /// Area in square meters, used by the per-square-meter prices and the risk threshold. For
    /// example, a 1.5 by 2 piece gives 3.
    /// </summary>
    private static decimal GetSquareMeasure(OrderCutToSize model)
    {
        return GetWidth(model) * GetHeight(model);
    }

    /// <summary>
    /// Finds the tempered price row for the piece's glass spec. An explicit tempered concept fixes
    /// the TemperedType. Otherwise the first set flag decides, checked in the order SeamedEdge,
    /// FlatEdge, Processed.
    /// </summary>
    private async Task<TemperedPrice> GetTempered(OrderCutToSize model)
    {
        var saleConcept = model.Concept.To<SaleConcept>();
        // When no concept matches and no flag is set, the type is -1. The lookup then succeeds
        // only if a row carries that type, and otherwise throws.
        var type = saleConcept switch
        {
            SaleConcept.SeamedEdgeTempered => (int)TemperedType.SeamedEdge,
            SaleConcept.FlatEdgeTempered => (int)TemperedType.FlatEdge,
            SaleConcept.ProcessTempered => (int)TemperedType.Process,
            _ => model.SeamedEdge
                ? (int)TemperedType.SeamedEdge
                : model.FlatEdge
                    ? (int)TemperedType.FlatEdge
                    : model.Processed
                        ? (int)TemperedType.Process
                        : -1
        };

        // Loads TemperedPrices before reading it. Without this await the property may not be
        // populated and the lookup below would throw.
        await _listService.GetTemperedPrices();
        // The row must match both the GlassSpecs Id and the type. A null list or no match throws
        // InvalidOperationException, so an unknown spec stops pricing instead of yielding zero.
        return _listService.TemperedPrices?.FirstOrDefault(i =>
                   i.GlassSpecs?.Id == model.GlassSpecs?.Id &&
                   i.Type == type)
               ?? throw new InvalidOperationException();
    }

    /// <summary>
    /// Per-meter seamed edge charge times the perimeter. The rate is the row with Thickness 0 and
    /// Process 0, regardless of glass thickness. A missing row throws. For example, a rate of 12 on
    /// a 7 m perimeter gives 84.
    /// </summary>
    private decimal SeamedEdge(OrderCutToSize model, IEnumerable<MaquilaProcess> list)
    {
        // PriceOne is the rate column used for the seamed edge.
        var seamedEdgePrice =
            (list.FirstOrDefault(i => i is { Thickness: 0, Process: 0 })
             ?? throw new InvalidOperationException())
            .PriceOne.Decimal();
        var linearMeasure = GetLinearMeasure(model);
        var finalPrice = seamedEdgePrice * linearMeasure;
        _logger.Log(LogLevel.Information,
            "SeamedEdge|Base price: {seamedEdgePrice}, Measure: {linearMeasure}m, Price: {finalPrice}",
            seamedEdgePrice, linearMeasure, finalPrice);
        return finalPrice;
    }

    /// <summary>
    /// Per-meter flat edge charge times the perimeter. The rate row must match the glass thickness
    /// value, have Process equal to FlatType and have an empty PriceTwo.
    /// </summary>
    private decimal FlatEdge(OrderCutToSize model, IEnumerable<MaquilaProcess> list)
    {
        // No exception is thrown when nothing matches: the null PriceOne goes through Decimal()
        // and whatever that yields becomes the rate.
        var flatEdgePrice = (list.FirstOrDefault(i =>
                i.Thickness == model.GlassSpecs?.Thickness?.Value &&
                i.Process == model.FlatType &&
                i.PriceTwo == null)
            ?.PriceOne).Decimal();
        var linearMeasure = GetLinearMeasure(model);
        var finalPrice = flatEdgePrice * linearMeasure;
        _logger.Log(LogLevel.Information,
            "FlatEdge|Base price: {flatEdgePrice}, Measure: {linearMeasure}m, Price: {finalPrice}",
            flatEdgePrice, linearMeasure, finalPrice);
        return linearMeasure * flatEdgePrice;
    }

    /// <summary>
    /// Bevel edge charge per meter of perimeter. One process row is matched by glass thickness and
    /// BevelEdgeType, and the bevel width then selects the column on that row.
    /// </summary>
    private decimal BevelEdge(OrderCutToSize model, IEnumerable<MaquilaProcess> list)
    {
        var process = list.FirstOrDefault(i => i.Thickness == model.GlassSpecs?.Thickness?.Value &&
                                               i.Process == model.BevelEdgeType);
        // OneInch reads PriceOne, OneInchOneQuarter reads PriceTwo and OneInchOneHalf reads
        // PriceThree. Any other bevel type gives a rate of 0, so the charge is 0.
        var bevelEdgePrice =
            (model.BevelEdgeType.To<BevelType>() switch
            {
                BevelType.OneInch => process?.PriceOne,
                BevelType.OneInchOneQuarter => process?.PriceTwo,
                BevelType.OneInchOneHalf => process?.PriceThree,
                _ => 0f
            }).Decimal();

        var linearMeasure = GetLinearMeasure(model);
        var finalPrice = bevelEdgePrice * linearMeasure;
        // Records the bevel charge on the model as a float so it can be shown separately from the
        // total. GetPrice clears this field first, so it stays null when no bevel is applied.
        model.BevelEdgePrice = finalPrice.Float();
        _logger.Log(LogLevel.Information,
            "BevelEdge|Base price: {bevelEdgePrice}, Measure: {linearMeasure}m, Price: {finalPrice}",
            bevelEdgePrice, linearMeasure, finalPrice);
        return finalPrice;
    }

    /// <summary>
    /// Frosted glass charge per square meter for a cut-to-size piece, rounded up to a whole unit.
    /// The rate is looked up by FrostedGlassType Id.
    /// </summary>
    private decimal FrostedGlass(OrderCutToSize model, IEnumerable<Data.Models.FrostedGlass> list)
    {
        // An unknown FrostedGlassType, or a null Price converted by Decimal(), leaves a rate of 0
        // rather than failing.
        var frostedGlassPrice =
            list.FirstOrDefault(i => i.Id == model.FrostedGlassType)
                ?.Price.Decimal()
            ?? 0;
        var squareMeasure = GetSquareMeasure(model);

        // Adds the extra amount only when the area charge is positive, so a zero rate stays zero.
        // The result is then rounded up with Math.Ceiling.
        decimal FinalPrice(decimal extra)
        {
            decimal final;
            if ((final = frostedGlassPrice * squareMeasure) > 0)
                final += extra;
            return Math.Ceiling(final);
        }

        // Called with no extra, so the charge is just the ceiling of rate times area. For example,
        // 85.5 * 3 gives 256.5, which becomes 257.
        var finalPrice = FinalPrice(decimal.Zero);
        model.FrostedGlassPrice = finalPrice.Float();
        _logger.Log(LogLevel.Information,
            "FrostedGlass|Base price: {frostedGlassPrice}, Measure: {squareMeasure}m², Price: {finalPrice}",
            frostedGlassPrice, squareMeasure, finalPrice);
        return finalPrice;
    }

    /// <summary>
    /// Design priced per square meter: MeterDesignPrice times the piece area.
    /// </summary>
    private decimal MeterDesign(OrderCutToSize model)
    {
        var meterDesignPrice = model.MeterDesignPrice.Decimal();
        var squareMeasure = GetSquareMeasure(model);
        var finalPrice = meterDesignPrice * squareMeasure;
        _logger.Log(LogLevel.Information,
            "MeterDesign|Base price: {designPrice}, Measure: {squareMeasure}m², Price: {finalPrice}",
            meterDesignPrice, squareMeasure, finalPrice);
        return finalPrice;
    }

    /// <summary>
    /// Flat design charge taken as is from TotalDesignPrice, with no area involved.
    /// </summary>
    private decimal TotalDesign(OrderCutToSize model)
    {
        var meterDesignPrice = model.TotalDesignPrice.Decimal();
        _logger.Log(LogLevel.Information,
            "TotalDesign|Base price: {designPrice}, Price: {finalPrice}",
            meterDesignPrice, meterDesignPrice);
        return meterDesignPrice;
    }

    /// <summary>
    /// Per-corner price looked up by RoundedCornerType Id, multiplied by RoundedCornerTotal. An
    /// unknown type gives a rate of 0.
    /// </summary>
    private decimal RoundedCorner(OrderCutToSize model, IEnumerable<Data.Models.RoundedCorner> list)
    {
        var roundedCornerPrice =
            list.FirstOrDefault(i => i.Id == model.RoundedCornerType)
                ?.Price.Decimal()
            ?? 0;
        // RoundedCornerTotal is nullable, so the product is a nullable decimal.
        var finalPrice = roundedCornerPrice * model.RoundedCornerTotal;
        _logger.Log(LogLevel.Information,
            "RoundedCorner|Base price: {roundedCornerPrice}, Price: {finalPrice}",
            roundedCornerPrice, finalPrice);
        // A null product becomes 0. GetPrice calls this only when RoundedCornerTotal is set.
        return finalPrice ?? 0;
    }

    /// <summary>
    /// Drilling for cut-to-size is a flat amount already on the model. It is not derived from
    /// DrillingType or DrillingNumber here.
    /// </summary>
    private decimal Drilling(OrderCutToSize model)
    {
        var drillingPrice = model.DrillingPrice.Decimal();
        _logger.Log(LogLevel.Information,
            "Drilling|Base price: {drillingPrice}, Price: {finalPrice}",
            drillingPrice, drillingPrice);
        return drillingPrice;
    }

    /// <summary>
    /// Perforation is likewise a flat amount taken from the model.
    /// </summary>
    private decimal Perforation(OrderCutToSize model)
    {
        var perforationPrice = model.PerforationPrice.Decimal();
        _logger.Log(LogLevel.Information,
            "Perforation|Base price: {perforationPrice}, Price: {finalPrice}",
            perforationPrice, perforationPrice);
        return perforationPrice;
    }

    /// <summary>
    /// Flat shape surcharge taken from the model. This is used only by the cut-to-size overload.
    /// </summary>
    private decimal Shape(OrderCutToSize model)
    {
        var shapePrice = model.ShapePrice.Decimal();
        _logger.Log(LogLevel.Information,
            "Shape|Base price: {shapePrice}, Price: {finalPrice}",
            shapePrice, shapePrice);
        return shapePrice;
    }

    /// <summary>
    /// Prices a cut-to-size order. It computes the area, takes a base rate per square meter chosen
    /// by sale concept, adds either the public-price increment or the risk surcharge, then adds
    /// optional extras. Finally it rounds up and fills Price, Subtotal and Total. An unknown
    /// concept, a missing glass spec or a missing rate row throws before any total is written.
    /// </summary>
    public async Task GetPrice(OrderCutToSize model)
    {
        _logger.Log(LogLevel.Information,
            "==================== Cut-to-size Price [{concept}] ====================",
            model.Concept.To<SaleConcept>());

        var price = 0m;

        // Resets the per-extra fields so values from an earlier call do not survive when an option
        // has since been turned off.
        model.FrostedGlassPrice = model.DuoventPrice = model.BevelEdgePrice = null;

        // The maquila process list feeds the public increment and the edge extras. A null list
        // becomes empty, and any lookup that requires a row then throws.
        await _listService.GetMaquilaProcess();
        var list = _listService.MaquilaProcesses?.ToList() ?? [];
        // Area is fixed once here and reused for the base price, the increment and the risk test.
        var area = GetSquareMeasure(model);
        _logger.Log(LogLevel.Information,
            "GetPrice|Width: {width}m, Height: {height}m, Dimensions: {dimensions}m²",
            GetWidth(model), GetHeight(model), area);

        var basePrice = 0m;
        // Chooses the base rate per square meter. Concepts not in the listed groups throw.
        switch (model.Concept.To<SaleConcept>())
        {
            case SaleConcept.CutToSize:
            case SaleConcept.TemplateNotTempered:
            case SaleConcept.LaminateNotTempered:
            case SaleConcept.LaminateArmored:
            case SaleConcept.DuoventNotTempered:
                // Non-tempered concepts use the glass spec's own price. A null GlassSpecs or Price
                // throws.
                basePrice = (model.GlassSpecs?.Price ?? throw new InvalidOperationException()).Decimal();
                break;
            case SaleConcept.FlatEdgeTempered:
            case SaleConcept.SeamedEdgeTempered:
            case SaleConcept.ProcessTempered:
                // Tempered concepts read the tempered row's price for the chosen price type. False
                // here versus true for TemplateTempered selects a different price on that row.
                basePrice = (await GetTempered(model))
                    .GetPrice(model.PriceTypeNoProcess.To<PriceTypeNoProcess>(), false).Decimal();
                break;
            case SaleConcept.TemplateTempered:
                basePrice = (await GetTempered(model))
                    .GetPrice(model.PriceTypeNoProcess.To<PriceTypeNoProcess>(), true).Decimal();
                break;
            // LaminateTempered and DuoventTempered leave the base rate at 0, so their price comes
            // only from extras and the risk surcharge.
            case SaleConcept.LaminateTempered:
            case SaleConcept.DuoventTempered:
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(model.Concept),
                    model.Concept.To<SaleConcept>(), null);
        }

        var x = price = basePrice;
        _logger.Log(LogLevel.Information, "GetPrice|Base price: {basePrice}", x);
        // Initial price is the area times the base rate. For example, 3 m² at 250 gives 750.
        price = area * x;
        _logger.Log(LogLevel.Information, "GetPrice|Initial Price: {price}", price);

        // Only one of two adjustments applies. Concepts that do not need tempered prices may get a
        // public-price increment, and those that do may get the risk surcharge.
        if (!model.Concept.To<SaleConcept>().RequiresTemperedPrices())
        {
            // The increment rate is PriceTwo of the row with Thickness 1 and Process 1. This row
            // must exist even when the price type is not Public, or the call throws.
            x = (list.FirstOrDefault(i => i is { Thickness: 1, Process: 1 })
                 ?? throw new InvalidOperationException())
                .PriceTwo.Decimal();
            _logger.Log(LogLevel.Information, "GetPrice|Price type: {priceType}, Value: {value}",
                model.PriceType.To<PriceType>(),
                x);

            // Only the Public price type pays the increment, as area times that rate. Other price
            // types add 0.
            price += model.PriceType == PriceType.Public.ToInt()
                ? area * x
                : 0;
            _logger.Log(LogLevel.Information, "GetPrice|Price (after applying PriceType): {price}", price);
        }
        else
        {
            // Risk surcharge applies when the area exceeds RiskMeasure. For example, 2 by 2.5 is 5
            // m², which is over 4.5, so 100 is added. Exactly 4.5 m² adds nothing.
            if (area > RiskMeasure)
            {
                price += RiskPrice;
                _logger.Log(LogLevel.Information, "GetPrice|Price (after applying Risk): {price}", price);
            }
        }

        // Seamed edge is charged only when requested, allowed for the concept and the concept is
        // not TemplateTempered. The flat edge check below follows the same rule.
        if (model.SeamedEdge
            && model.Concept.To<SaleConcept>().SeamedEdgeIsApplicable()
            && model.Concept.To<SaleConcept>() != SaleConcept.TemplateTempered)
        {
            price += SeamedEdge(model, list);
            _logger.Log(LogLevel.Information, "GetPrice|Price (after applying SeamedEdge): {price}", price);
        }

        if (model.FlatEdge
            && model.Concept.To<SaleConcept>().FlatEdgeIsApplicable()
            && model.Concept.To<SaleConcept>() != SaleConcept.TemplateTempered)
        {
            price += FlatEdge(model, list);
            _logger.Log(LogLevel.Information, "GetPrice|Price (after applying FlatEdge): {price}", price);
        }

        // Bevel edge has no concept check. The flag alone decides.
        if (model.BevelEdge)
        {
            price += BevelEdge(model, list);
            _logger.Log(LogLevel.Information, "GetPrice|Price (after applying BevelEdge): {price}", price);
        }

        // Frosted glasses are loaded only when needed. A null list becomes empty, which makes the
        // frosted charge 0.
        if (model.FrostedGlass)
        {
            await _listService.GetFrostedGlasses();
            price += FrostedGlass(model, _listService.FrostedGlasses ?? []);
            _logger.Log(LogLevel.Information, "GetPrice|Price (after applying FrostedGlass): {price}", price);
        }

        // MeterDesign and TotalDesign exclude each other. When both prices are set, neither
        // condition holds and no design charge is added.
        if (model is { MeterDesignPrice: not null, TotalDesignPrice: null })
        {
            price += MeterDesign(model);
            _logger.Log(LogLevel.Information, "GetPrice|Price (after applying MeterDesign): {price}", price);
        }

        if (model is { TotalDesignPrice: not null, MeterDesignPrice: null })
        {
            price += TotalDesign(model);
            _logger.Log(LogLevel.Information, "GetPrice|Price (after applying TotalDesign): {price}", price);
        }

        // Both the corner type and the count must be set. The corner price list is loaded only on
        // this path.
        if (model is { RoundedCornerType: not null, RoundedCornerTotal: not null })
        {
            await _listService.GetRoundedCorners();
            price += RoundedCorner(model, _listService.RoundedCorners ?? []);
            _logger.Log(LogLevel.Information, "GetPrice|Price (after applying RoundedCorner): {price}", price);
        }

        // All three drilling fields must be set, even though only DrillingPrice is used in the
        // sum.
        if (model is { DrillingType: not null, DrillingNumber: not null, DrillingPrice: not null })
        {
            price += Drilling(model);
            _logger.Log(LogLevel.Information, "GetPrice|Price (after applying Drilling): {price}", price);
        }

        if (model is { PerforationNumber: not null, PerforationPrice: not null })
        {
            price += Perforation(model);
            _logger.Log(LogLevel.Information, "GetPrice|Price (after applying Perforation): {price}", price);
        }

        // Shape is added whenever a shape price exists, with no other flag.
        if (model.ShapePrice != null)
        {
            price += Shape(model);
            _logger.Log(LogLevel.Information, "GetPrice|Price (after applying Shape): {price}", price);
        }

        // Rounds up to a whole unit before the step to a multiple of five.
        price = Math.Ceiling(price);
        _logger.Log(LogLevel.Information, "GetPrice|Price (after Ceiling): {price}", price);

        // The remainder modulo 10 decides how far to round up in the next step.
        var mod = price % 10;
        _logger.Log(LogLevel.Information, "GetPrice|Price module: {module}", mod);

        // Rounds up to the next multiple of 5. A remainder of 0 stays, a remainder up to 5 goes to
        // 5 and anything above goes to 10. For example, 124 has remainder 4 and becomes 125, 127
        // has remainder 7 and becomes 130, and 120 stays 120.
        model.Price = (float)(price + (mod == 0 ? 0 : mod <= 5 ? 5 : 10) - mod);
        // Subtotal is the unit price times Quantity, and it is null when Quantity is null.
        model.Subtotal = model.Price * (float?)model.Quantity;
        // Missing Adjustments count as 0. When Subtotal is null the whole sum is null, and the
        // final ?? sets Total to 0.
        model.Total = model.Subtotal + (model.Adjustments ?? 0) ?? 0;
        _logger.Log(LogLevel.Information,
            "GetPrice|Price: {finalPrice}, Quantity: {quantity}, Subtotal: {subtotal}, Adjustments: {adjustments}, Total: {total}",
            model.Price, model.Quantity, model.Subtotal, model.Adjustments, model.Total);
    }

    /// <summary>
    /// Frosted glass charge for a measured installation. The frosted area is chosen by sale concept
    /// and by the system model's Uid group, then multiplied by the per-square-meter rate looked up
    /// by FrostedGlassType. An unknown type gives a rate of 0.
    /// </summary>
    private decimal FrostedGlass(OrderMeasure model, IEnumerable<Data.Models.FrostedGlass> list)
    {
        var frostedGlass = list.FirstOrDefault(i => i.Id == model.FrostedGlassType);
        var frostedGlassPrice = frostedGlass is null
            ? decimal.Zero
            : frostedGlass.Price.Decimal();

        decimal finalPrice;
        // Only FinishedMeasure and GapMeasure are supported. Any other concept throws.
        switch (model.Concept.To<SaleConcept>())
        {
            case SaleConcept.FinishedMeasure:
                // For the first Uid group the larger of the fixed and door widths is multiplied by
                // the larger of the fixed and door heights. The raw model values are compared, but
                // the converted meter values are multiplied, and 0.005 is added once to the
                // result. Comparisons with a null door value are false, and ties fall through to
                // fixed width times fixed height. For example, fixed 1.2 by 1.9 with door 0.8 by
                // 2.0 gives 1.2 * 2.0 * rate + 0.005. Uids 18, 19, 50 and 56 price the fixed and
                // door widths together over the fixed height. Uids 20, 41, 43, 46 and 49 double
                // the fixed area when DoorHeight is null, and otherwise add the Width by Height
                // area.
                finalPrice = model.SystemModel?.Uid switch
                {
                    6 or 7 or 8 or 21 or 22 or 23 or 32 or 38 or 39 or 54 or 57 or 59 or 60 or 61 or 65 or 66 or 67 or 69 =>
                        // P_1(F + 0.005 * Len(ViP(X==1 Y!=1))) * (B + 0.005 * Len(ViP(X==1 Y!=1))) 
                        // P_1(F + 0.005 * Len(ViP(X==1 Y==1))) * (C + 0.005 * Len(ViP(X==1 Y==1))) 
                        // P_1(F + 0.005 * Len(ViP(X==0 Y==0))) * (B + 0.005 * Len(ViP(X==0 Y==0))) 
                        // P_1(C + 0.005 * Len(ViP(X==1 Y==1))) * (F + 0.005 * Len(ViP(X==1 Y==1))) 
                        // P_1(C + 0.005 * Len(ViP(X==1 Y==1))) * (B + 0.005 * Len(ViP(X==0 Y==0))) 
                        // Precio 1 por 0,005*numero de vidrios puertas incluidas que intervienen

                        (model.FixedWidth > model.DoorWidth && model.FixedHeight > model.DoorHeight
                            ? GetFixedWidth(model) * GetFixedHeight(model) * frostedGlassPrice
                            : model.FixedWidth > model.DoorWidth && model.DoorHeight > model.FixedHeight
                                ? GetFixedWidth(model) * GetDoorHeight(model) * frostedGlassPrice
                                : model.DoorWidth > model.FixedWidth && model.FixedHeight > model.DoorHeight
                                    ? GetDoorWidth(model) * GetFixedHeight(model) * frostedGlassPrice
                                    : model.DoorWidth > model.FixedWidth && model.DoorHeight > model.FixedHeight
                                        ? GetDoorWidth(model) * GetDoorHeight(model) * frostedGlassPrice
                                        : GetFixedWidth(model) * GetFixedHeight(model) * frostedGlassPrice) + 0.005m,
                    9 or 10 or 11 or 12 or 13 or 14 or 24 or 25 or 26 or 27 or 28 or 29 or 30 or 31 or 33 or 34 or 35
                        or 36 or 37 or 40 or 42 or 44 or 45 or 47 or 48 or 51 or 52 or 53 or 55 or 58 or 62 or 63 or 64
                        or 70
                        // AxB 
                        // CxD 
                        // Donde A=Medida fija 
                        // Donde B=Medida fija altura 
                        // Donde C=Puertas ancho 
                        // Donde D=Puertas alto
                    => GetFixedWidth(model) * GetFixedHeight(model) * frostedGlassPrice,
                    18 or 19 or 50 or 56
                        // AxB + CxB 
                        // Donde A=Medida fija 
                        // Donde B=Medida fija altura 
                        // Donde C=Puertas ancho
                        => (GetFixedWidth(model) + GetDoorWidth(model)) * GetFixedHeight(model) * frostedGlassPrice,
                    15 or 16 or 17
                        // (A + B + C) x D
                        // Donde A=Ancho izquierda 
                        // Donde B=Ancho derecha 
                        // Donde C=Puertas ancho 
                        // Donde D=Puertas alturas
                        => (GetFixedWidth(model) + GetFixedHeight(model) + GetDoorWidth(model)) *
                        GetDoorHeight(model) *
                        frostedGlassPrice,
                    20 or 41 or 43 or 46 or 49 =>
                        // (AxB) + (CxD)
                        // (AxB) + (CxD) + (ExF) 
                        // Donde A=Medida fija 
                        // Donde B=Medida fija altura 
                        // Donde C=Puertas ancho 
                        // Donde D=Puertas altura
                        // Donde E=Medida Extra ancho 
                        // Donde F=Medida Extra altura
                        model.DoorHeight is null
                            ? GetFixedWidth(model) *
                            GetFixedHeight(model) *
                            frostedGlassPrice * 2
                            : GetFixedWidth(model) *
                            GetFixedHeight(model) *
                            frostedGlassPrice +
                            GetWidth(model) *
                            GetHeight(model) *
                            frostedGlassPrice,
                    _ => throw new ArgumentOutOfRangeException(nameof(model.SystemModel.Uid),
                        model.SystemModel?.Uid, null)
                };
                break;
            case SaleConcept.GapMeasure:
                // The first two Uid groups apply only when the fixed width and height both exceed
                // the door's. Otherwise those Uids reach the final arm and throw
                // ArgumentOutOfRangeException. Uids 15 to 17 use (fixed width + fixed height -
                // door height + 0.01) times door height. Uids 20, 41, 43, 46 and 49 also add the
                // extra area when DoorHeight is set.
                finalPrice = model.SystemModel?.Uid switch
                {
                    6 or 7 or 8 or 21 or 22 or 23 or 32 or 38 or 39 or 54 or 57 or 59 or 60 or 61 or 65 or 66 or 67 or 69
                        // + (AxB) + (CxD)
                        // - (AxB) - (CxD)
                        // Donde A=Medida fija 
                        // Donde B=Medida fija altura 
                        // Donde C=Puertas ancho 
                        // Donde D=Puertas alto
                        when model.FixedWidth > model.DoorWidth && model.FixedHeight > model.DoorHeight =>
                        GetFixedWidth(model) * GetFixedHeight(model) * frostedGlassPrice,
                    9 or 10 or 11 or 12 or 13 or 14 or 24 or 25 or 26 or 27 or 28 or 29 or 30 or 31 or 33 or 34 or 35 or
                        36 or 37 or 40 or 42 or 44 or 45 or 47 or 48 or 51 or 52 or 53 or 55 or 58 or 62 or 63 or 64 or 70
                        // (AxB) + (CxD)
                        // + (AxB) + (CxD)
                        // - (AxB) - (CxD)
                        // Donde A=Medida fija 
                        // Donde B=Medida fija altura 
                        // Donde C=Puertas ancho 
                        // Donde D=Puertas alto
                        when model.FixedWidth > model.DoorWidth && model.FixedHeight > model.DoorHeight =>
                        GetFixedWidth(model) * GetFixedHeight(model) * frostedGlassPrice,
                    18 or 19 or 50 or 56
                        // + (AxB) + ((C)xB)
                        // Donde A=Medida fija 
                        // Donde B=Medida fija altura
                        // Donde C=Puerta ancho
                        => (GetFixedWidth(model) + GetDoorWidth(model)) * GetFixedHeight(model) * frostedGlassPrice,
                    15 or 16 or 17
                        // + ((A + ((D)- 0.01))xD)
                        // Donde A=Ancho 
                        // Donde B=Altura izquierda 
                        // Donde C=Ancho derecha 
                        // Donde D=Altura puerta
                        => (GetFixedWidth(model) + GetFixedHeight(model) -
                            GetDoorHeight(model) + 0.01m) *
                        GetDoorHeight(model) *
                        frostedGlassPrice,
                    20 or 41 or 43 or 46 or 49 =>
                        // (AxB) + (CxD)
                        // (AxB) + (CxD) + (ExF) 
                        // Donde A=Medida fija 
                        // Donde B=Medida fija altura 
                        // Donde C=Puertas ancho 
                        // Donde D=Puertas altura
                        // Donde E=Medida Extra ancho 
                        // Donde F=Medida Extra altura
                        model.DoorHeight is null
                            ? GetFixedWidth(model) *
                            GetFixedHeight(model) *
                            frostedGlassPrice * 2
                            : GetFixedWidth(model) *
                            GetFixedHeight(model) *
                            frostedGlassPrice +
                            GetWidth(model) *
                            GetHeight(model) *
                            frostedGlassPrice +
                            GetExtraWidth(model) *
                            GetExtraHeight(model) *
                            frostedGlassPrice,
                    _ => throw new ArgumentOutOfRangeException(nameof(model.SystemModel.Uid),
                        model.SystemModel?.Uid, null)
                };
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(model.Concept), model.Concept, null);
        }

        _logger.Log(LogLevel.Information, "FrostedGlass|Base price: {frostedGlassPrice}, Price: {finalPrice}",
            frostedGlassPrice, finalPrice);
        return finalPrice;
    }

    /// <summary>
    /// For measured orders the meter design price is added as a flat amount, with no area
    /// multiplication, unlike the cut-to-size overload.
    /// </summary>
    private decimal MeterDesign(OrderMeasure model)
    {
        var meterDesignPrice = model.MeterDesignPrice.Decimal();
        _logger.Log(LogLevel.Information,
            "MeterDesign|Base price: {designPrice}, Price: {finalPrice}",
            meterDesignPrice, meterDesignPrice);
        return meterDesignPrice;
    }

    /// <summary>
    /// Flat design amount taken from TotalDesignPrice.
    /// </summary>
    private decimal TotalDesign(OrderMeasure model)
    {
        var meterDesignPrice = model.TotalDesignPrice.Decimal();
        _logger.Log(LogLevel.Information,
            "TotalDesign|Base price: {designPrice}, Price: {finalPrice}",
            meterDesignPrice, meterDesignPrice);
        return meterDesignPrice;
    }

    /// <summary>
    /// Drilling charge for a measured installation. Longitudinal and Transversal drilling use the
    /// unit price from ExtraPrices for that drilling type times DrillingNumber. Every other type
    /// uses the DrillingPrice already on the model.
    /// </summary>
    private decimal Drilling(OrderMeasure model, IEnumerable<ExtraPrice> list)
    {
        // If no ExtraPrice row matches the drilling type, the nullable product is null and is
        // passed to Decimal().
        var drillingPrice = (model.DrillingType.To<DrillingType>() switch
        {
            DrillingType.Longitudinal or DrillingType.Transversal => list
                .FirstOrDefault(i => i.DrillingType == model.DrillingType)
                ?.DrillingPrice * model.DrillingNumber,
            _ => model.DrillingPrice
        }).Decimal();
        // Writes the computed charge back to DrillingPrice. For non-table types this is the same
        // value that was read, and for table types it replaces whatever was there.
        model.DrillingPrice = drillingPrice.Float();
        _logger.Log(LogLevel.Information,
            "Drilling|Base price: {drillingPrice}, Price: {finalPrice}",
            drillingPrice, drillingPrice);
        return drillingPrice;
    }

    /// <summary>
    /// Perforation is a flat amount from the model, added only when both its count and price are
    /// set.
    /// </summary>
    private decimal Perforation(OrderMeasure model)
    {
        var perforationPrice = model.PerforationPrice.Decimal();
        _logger.Log(LogLevel.Information,
            "Perforation|Base price: {perforationPrice}, Price: {finalPrice}",
            perforationPrice, perforationPrice);
        return perforationPrice;
    }

    /// <summary>
    /// Prices a measured installation. It takes a per-square-meter tempered rate, multiplies it by
    /// a pane-area formula chosen by Index and adds the risk surcharge. For some fittings it then
    /// replaces that result with a kit price. It adds optional extras and rounds up exactly as the
    /// cut-to-size overload does.
    /// </summary>
    public async Task GetPrice(OrderMeasure model)
    {
        _logger.Log(LogLevel.Information,
            "==================== Measure Price ====================");

        // The base rate always comes from the tempered table, and a null table becomes empty so
        // that the lookup below throws.
        await _listService.GetTemperedPrices();
        var tempered = _listService.TemperedPrices ?? [];
        // Uses the row of Type 2 for the order's glass spec. Factory reads NormalPrice1, Public
        // reads NormalPrice3 and Foreign reads NormalPrice2. A missing row or null column throws
        // InvalidOperationException, and an unknown price type throws ArgumentOutOfRangeException.
        var price = (model.PriceType.To<PriceTypeNoProcess>() switch
        {
            PriceTypeNoProcess.Factory => tempered.FirstOrDefault(i =>
                    i.GlassSpecsId == model.GlassSpecsId &&
                    i.Type == 2)?
                .NormalPrice1,
            PriceTypeNoProcess.Public => tempered.FirstOrDefault(i =>
                    i.GlassSpecsId == model.GlassSpecsId &&
                    i.Type == 2)?
                .NormalPrice3,
            PriceTypeNoProcess.Foreign => tempered.FirstOrDefault(i =>
                    i.GlassSpecsId == model.GlassSpecsId &&
                    i.Type == 2)?
                .NormalPrice2,
            _ => throw new ArgumentOutOfRangeException(nameof(model.PriceType), model.PriceType, null)
        } ?? throw new InvalidOperationException()).Decimal();
        _logger.Log(LogLevel.Information,
            "GetPrice|Base price: {basePrice}", price);

        // Index selects how the pane areas are summed, each area being a width times a height in
        // meters times the rate. For Index 8, zero door width with a nonzero door height gives the
        // fixed area plus (fixed width - 0.1) times the door height. An unlisted Index gives a
        // price of 0.
        price = model.Index switch
        {
            1 => model.DoorWidth is null && model.DoorHeight is null
                ? GetFixedWidth(model) * GetFixedHeight(model) * price
                : model.DoorHeight is null
                    ? model.DoorWidth > model.FixedWidth
                        ? GetDoorWidth(model) * GetFixedHeight(model) * price
                        : GetFixedWidth(model) * GetFixedHeight(model) * price
                    : model.DoorWidth is null
                        ? model.DoorHeight > model.FixedHeight
                            ? GetFixedWidth(model) * GetDoorHeight(model) * price
                            : GetFixedWidth(model) * GetFixedHeight(model) * price
                        : model.DoorWidth > model.FixedWidth && model.DoorHeight > model.FixedHeight
                            ? GetDoorWidth(model) * GetDoorHeight(model) * price
                            : model.DoorWidth > model.FixedWidth && model.FixedHeight > model.DoorHeight
                                ? GetDoorWidth(model) * GetFixedHeight(model) * price
                                : model.FixedWidth > model.DoorWidth && model.DoorHeight > model.FixedHeight
                                    ? GetFixedWidth(model) * GetDoorHeight(model) * price
                                    : GetFixedWidth(model) * GetFixedHeight(model) * price,
            2
                => GetFixedWidth(model) * GetFixedHeight(model) * price,
            3
                => GetFixedWidth(model) * GetFixedHeight(model) * price +
                   GetDoorHeight(model) * GetFixedHeight(model) * price,
            4
                => GetFixedWidth(model) * GetFixedHeight(model) * price +
                   GetWidth(model) * GetHeight(model) * price,
            5
                => GetFixedWidth(model) * GetFixedHeight(model) * price +
                   GetDoorWidth(model) * GetDoorHeight(model) * price,
            6
                => GetFixedWidth(model) * GetFixedHeight(model) * price +
                   GetDoorWidth(model) * GetDoorHeight(model) * price +
                   GetWidth(model) * GetHeight(model) * price,
            7
                => GetFixedWidth(model) * GetFixedHeight(model) * price +
                   GetDoorWidth(model) * GetDoorHeight(model) * price +
                   GetExtraWidth(model) * GetExtraHeight(model) * price +
                   GetWidth(model) * GetHeight(model) * price,
            8
                => GetDoorWidth(model) == 0 && GetDoorHeight(model) == 0
                    ? GetFixedWidth(model) * GetFixedHeight(model) * price * 2
                    : GetDoorWidth(model) != 0 && GetDoorHeight(model) != 0
                        ? (GetFixedWidth(model) * GetFixedHeight(model) * price) +
                          (GetDoorWidth(model) * GetDoorHeight(model) * price)
                        : GetDoorWidth(model) == 0 && GetDoorHeight(model) != 0
                            ? GetFixedWidth(model) * GetFixedHeight(model) * price +
                              (GetFixedWidth(model) - 0.1m) * GetDoorHeight(model) * price
                            : GetDoorWidth(model) != 0 && GetDoorHeight(model) == 0
                                ? GetFixedWidth(model) * GetFixedHeight(model) * price +
                                  GetDoorWidth(model) * GetFixedHeight(model) * price
                                : 0m,
            9
                => GetFixedWidth(model) * GetFixedHeight(model) * price +
                   GetDoorWidth(model) * GetFixedHeight(model) * price,
            10
                => (GetFixedWidth(model) * GetDoorHeight(model) * price) +
                   (GetFixedHeight(model) * GetDoorHeight(model) * price) +
                   (GetDoorWidth(model) * GetDoorHeight(model) * price),
            _ => 0m
        };
        _logger.Log(LogLevel.Information,
            "GetPrice|Initial Price: {price}", price);

        // Adds the risk surcharge according to Index by comparing pane areas with RiskMeasure and
        // adding RiskPrice. An unlisted Index adds nothing.
        price += model.Index switch
        {
            1 => model.DoorWidth is null && model.DoorHeight is null
                ? (GetFixedWidth(model) * GetFixedHeight(model) > RiskMeasure ? RiskPrice : 0m)
                : (model.FixedWidth > model.DoorWidth ? GetFixedWidth(model) : GetDoorWidth(model)) *
                  (model.FixedHeight > model.DoorHeight ? GetFixedHeight(model) : GetDoorHeight(model)) >
                  RiskMeasure
                    ? RiskPrice
                    : 0m,
            2
                => GetFixedWidth(model) * GetFixedHeight(model) > RiskMeasure ? RiskPrice : 0m +
                   GetDoorWidth(model) * GetDoorHeight(model) > RiskMeasure ? RiskPrice : 0m,
            3
                => GetDoorWidth(model) * GetFixedHeight(model) > RiskMeasure ? RiskPrice : 0m +
                   (GetFixedWidth(model) - GetDoorWidth(model)) * GetFixedHeight(model) > RiskMeasure
                    ? RiskPrice
                    : 0m,
            4
                => GetFixedWidth(model) * GetFixedHeight(model) > RiskMeasure ? RiskPrice : 0m +
                   GetDoorWidth(model) * GetDoorHeight(model) > RiskMeasure ? RiskPrice : 0m +
                   GetWidth(model) * GetHeight(model) > RiskMeasure ? RiskPrice : 0m,
            5
                => model.DoorHeight is null
                    ? (((GetFixedWidth(model) - GetDoorWidth(model)) / 2 * GetFixedHeight(model) > RiskMeasure
                           ? RiskPrice
                           : 0m) * 2 +
                       GetDoorWidth(model) * GetFixedHeight(model) > RiskMeasure ? RiskPrice : 0m)
                    : (GetFixedWidth(model) - GetDoorWidth(model) - GetDoorHeight(model)) * GetFixedHeight(model) >
                      RiskMeasure ? RiskPrice : 0m +
                      GetDoorWidth(model) * GetFixedHeight(model) > RiskMeasure ? RiskPrice : 0m +
                      GetDoorHeight(model) * GetFixedHeight(model) > RiskMeasure ? RiskPrice : 0m,
            6
                => GetFixedWidth(model) * GetFixedHeight(model) > RiskMeasure ? RiskPrice : 0m +
                   GetDoorWidth(model) * GetDoorHeight(model) > RiskMeasure ? RiskPrice : 0m +
                   GetWidth(model) * GetHeight(model) > RiskMeasure ? RiskPrice : 0m +
                   GetExtraWidth(model) * GetExtraHeight(model) > RiskMeasure ? RiskPrice : 0m,
            7
                => (GetFixedWidth(model) - GetDoorWidth(model)) * GetFixedHeight(model) > RiskMeasure ? RiskPrice : 0m +
                   GetDoorWidth(model) * GetFixedHeight(model) > RiskMeasure ? RiskPrice : 0m +
                   (GetWidth(model) - GetHeight(model)) * GetDoorHeight(model) > RiskMeasure ? RiskPrice : 0m +
                   GetHeight(model) * GetDoorHeight(model) > RiskMeasure ? RiskPrice : 0m,
            8
                => ((GetFixedWidth(model) - GetDoorWidth(model)) / 2 * GetFixedHeight(model) > RiskMeasure
                       ? RiskPrice
                       : 0m) * 2 +
                   GetDoorWidth(model) * GetFixedHeight(model) > RiskMeasure ? RiskPrice : 0m,
            9
                => GetFixedWidth(model) * (GetFixedHeight(model) - GetDoorWidth(model)) > RiskMeasure ? RiskPrice : 0m +
                   GetFixedWidth(model) / 2 * GetDoorWidth(model) > RiskMeasure ? RiskPrice : 0m,
            10
                => ((GetFixedWidth(model) - GetDoorWidth(model)) / 2 * GetFixedHeight(model) > RiskMeasure
                       ? RiskPrice
                       : 0m) * 2 +
                   (GetDoorWidth(model) / 2 * GetFixedHeight(model) > RiskMeasure ? RiskPrice : 0m),
            11
                => ((GetFixedWidth(model) - GetDoorWidth(model)) / 2 * GetFixedHeight(model) > RiskMeasure
                       ? RiskPrice
                       : 0m) * 2 +
                   GetDoorWidth(model) * (GetFixedHeight(model) - GetDoorHeight(model)) > RiskMeasure ? RiskPrice : 0m +
                   GetDoorWidth(model) * GetDoorHeight(model) > RiskMeasure ? RiskPrice : 0m,
            12
                => ((GetFixedWidth(model) - GetDoorWidth(model)) / 2 * GetFixedHeight(model) > RiskMeasure
                       ? RiskPrice
                       : 0m) * 2 +
                   GetDoorWidth(model) * (GetFixedHeight(model) - GetDoorHeight(model)) > RiskMeasure ? RiskPrice : 0m +
                   GetDoorWidth(model) / 2 * GetDoorHeight(model) > RiskMeasure ? RiskPrice : 0m,
            13
                => GetFixedWidth(model) * (GetFixedHeight(model) - GetDoorWidth(model)) > RiskMeasure ? RiskPrice : 0m +
                   GetFixedWidth(model) * GetDoorWidth(model) > RiskMeasure ? RiskPrice : 0m,
            14
                => (GetFixedWidth(model) - GetDoorWidth(model)) / 2 * GetFixedHeight(model) * 2 > RiskMeasure
                    ? RiskPrice
                    : 0m +
                      GetDoorWidth(model) * GetFixedHeight(model) > RiskMeasure ? RiskPrice : 0m,
            15
                => (GetFixedWidth(model) / 2 * GetFixedHeight(model) > RiskMeasure ? RiskPrice : 0m) * 2,
            16
                => ((GetFixedWidth(model) - GetDoorWidth(model)) * GetFixedHeight(model) > RiskMeasure ? RiskPrice : 0m) * 2 +
                   (GetDoorWidth(model) * GetFixedHeight(model) > RiskMeasure ? RiskPrice : 0m) * 2,
            17
                => (GetFixedWidth(model) / 2 * GetFixedHeight(model) > RiskMeasure ? RiskPrice : 0m) * 2,
            18
                => GetFixedWidth(model) / 2 * (GetFixedHeight(model) - GetDoorWidth(model)) > RiskMeasure
                    ? RiskPrice
                    : 0m +
                      GetFixedWidth(model) / 2 * GetDoorWidth(model) > RiskMeasure ? RiskPrice : 0m +
                      GetFixedWidth(model) / 2 * GetFixedHeight(model) > RiskMeasure ? RiskPrice : 0m,
            19
                => GetFixedWidth(model) / 2 * (GetFixedHeight(model) - GetDoorWidth(model)) > RiskMeasure
                    ? RiskPrice
                    : 0m +
                      (GetFixedWidth(model) / 4 * GetFixedHeight(model) > RiskMeasure ? RiskPrice : 0m) * 2 +
                      (GetFixedWidth(model) / 4 * GetDoorWidth(model) > RiskMeasure ? RiskPrice : 0m) * 2,
            _ => 0m
        };

        _logger.Log(LogLevel.Information,
            "GetPrice|Price (after applying Risk): {price}", price);

        // Kit pricing applies only with a glass fitting, glass type Id 1 or 11 and thickness Id 2.
        // The Libra block below needs thickness Id 4, so at most one of the two blocks runs.
        if (model.GlassFitting is not null &&
            model.GlassType?.Id is 1 or 11 &&
            model.GlassSpecs?.Thickness?.Id == 2)
        {
            await _listService.GetPriceWithKit();
            // Materialized once so that the repeated FirstOrDefault calls below enumerate a list
            // rather than the service property.
            var priceWithKits = (_listService.PriceWithKits ?? []).ToList();

            // Only Rite_Bravo and Atrio systems with a matching kit key are handled. Any other
            // system type leaves the area price untouched.
            switch (model.SystemModel?.Type)
            {
                // Rio Bravo kits use rows with SystemType 0. Glass1 comes from a row whose width
                // range contains the width and whose Height1 is at least the height. Glass2 comes
                // from a row where the height lies above Height1 and up to Height2.
                case Data.Support.Enums.SystemType.Rite_Bravo
                    when _rioBravoKits.Any(i => i == model.GlassFitting.Key):
                {
                    // Rio bravo
                    float? glass1 = null;
                    float? glass2 = null;
                    float? glass1Extra = null;
                    float? glass2Extra = null;

                    // For GapMeasure the lookup uses the fixed width and height directly. Uid 41
                    // also looks up an extra kit sized by the door dimensions.
                    if (model.Concept == SaleConcept.GapMeasure.ToInt())
                    {
                        glass1 = priceWithKits.FirstOrDefault(i =>
                            i.SystemType == 0 &&
                            i.Width1 <= model.FixedWidth &&
                            i.Width2 >= model.FixedWidth &&
                            i.Height1 >= model.FixedHeight)?.Glass1;

                        // (Ancho*Alto de andador 1,2 y 3) - (Ancho*Alto Fijo de 1,2 y 3)
                        glass2 = priceWithKits.FirstOrDefault(i =>
                            i.SystemType == 0 &&
                            i.Width1 <= model.FixedWidth &&
                            i.Width2 >= model.FixedWidth &&
                            i.Height2 >= model.FixedHeight &&
                            i.Height1 < model.FixedHeight)?.Glass2;

                        // (DxE de andador 1,2 y 3) - (FxG del fijo de 1,2 y 3)
                        if (model.SystemModel.Uid == 41)
                        {
                            glass1Extra = priceWithKits.FirstOrDefault(i =>
                                i.SystemType == 0 &&
                                i.Width1 <= model.DoorWidth &&
                                i.Width2 >= model.DoorWidth &&
                                i.Height1 >= model.DoorHeight)?.Glass1;
                            glass2Extra = priceWithKits.FirstOrDefault(i =>
                                i.SystemType == 0 &&
                                i.Width1 <= model.DoorWidth &&
                                i.Width2 >= model.DoorWidth &&
                                i.Height2 >= model.DoorHeight &&
                                i.Height1 < model.DoorHeight)?.Glass2;
                        }
                    }
                    else
                    {
                        // Finished measures use the taller of the fixed and door heights. If
                        // either is null the comparison is false and DoorHeight is taken.
                        var maxHeightFixed = model.FixedHeight > model.DoorHeight
                            ? model.FixedHeight
                            : model.DoorHeight;
                        // The extra kit for Uid 41 is sized by Width plus ExtraWidth and the
                        // taller of Height and ExtraHeight.
                        var maxHeightDoor = model.Height > model.ExtraHeight
                            ? model.Height
                            : model.ExtraHeight;
                        // Ancho*Alto de andador 1,2 y 3
                        glass1 = priceWithKits.FirstOrDefault(i =>
                            i.SystemType == 0 &&
                            i.Width1 <= (model.FixedWidth + model.DoorWidth) &&
                            i.Width2 >= (model.FixedWidth + model.DoorWidth) &&
                            i.Height1 >= maxHeightFixed)?.Glass1;

                        // (Ancho*Alto de andador 1,2 y 3) - (Ancho*Alto Fijo de 1,2 y 3)
                        glass2 = priceWithKits.FirstOrDefault(i =>
                            i.SystemType == 0 &&
                            i.Width1 <= (model.FixedWidth + model.DoorWidth) &&
                            i.Width2 >= (model.FixedWidth + model.DoorWidth) &&
                            i.Height2 >= maxHeightFixed &&
                            i.Height1 < maxHeightFixed)?.Glass2;

                        // (DxE de andador 1,2 y 3) - (FxG del fijo de 1,2 y 3)
                        if (model.SystemModel.Uid == 41)
                        {
                            glass1Extra = priceWithKits.FirstOrDefault(i =>
                                i.SystemType == 0 &&
                                i.Width1 <= (model.Width + model.ExtraWidth) &&
                                i.Width2 >= (model.Width + model.ExtraWidth) &&
                                i.Height1 >= maxHeightDoor)?.Glass1;
                            glass2Extra = priceWithKits.FirstOrDefault(i =>
                                i.SystemType == 0 &&
                                i.Width1 <= (model.Width + model.ExtraWidth) &&
                                i.Width2 >= (model.Width + model.ExtraWidth) &&
                                i.Height2 >= maxHeightDoor &&
                                i.Height1 < maxHeightDoor)?.Glass2;
                        }
                    }

                    // The kit price replaces, rather than adds to, the area price and risk
                    // surcharge computed above. With no extra kit the result is glass1 or else
                    // glass2. With one extra kit found, that extra is added.
                    price = (glass1 is not null && glass2 is not null
                        ? 0f
                        : (glass1Extra, glass2Extra) switch
                        {
                            (null, null) => glass1 ?? glass2,
                            (not null, null) => (glass1 ?? glass2) + glass1Extra,
                            (null, not null) => (glass1 ?? glass2) + glass2Extra,
                            _ => 0f
                        }).Decimal();
                    _logger.Log(LogLevel.Information,
                        "GetPrice|Price (after applying RioBravo): {price}", price);
                    break;
                }
                // Acuario kits need an Atrio system, a key in _acuarioKits, glass type Id 1 and
                // Uid 43, 42 or 44. Uid 43 uses rows with SystemType 2 and TorinoType 5, while 42
                // and 44 use TorinoType 3 or 4.
                case Data.Support.Enums.SystemType.Atrio when _acuarioKits.Any(i => i == model.GlassFitting.Key)
                                           && model.GlassType?.Id == 1 &&
                                           model.SystemModel.Uid is 43 or 42 or 44:
                {
                    // Acuario

                    float? glass1 = null;
                    float? glass2 = null;
                    // Order matters: the guarded GapMeasure cases must precede the unguarded ones,
                    // or a gap order for Uid 43 would be priced as a finished one.
                    switch (model.SystemModel.Uid)
                    {
                        // 43 Escuadra
                        // 42 y 44 Torino y Diamante
                        case 43 when model.Concept == SaleConcept.GapMeasure.ToInt():
                        {
                            var maxHeightFixed = model.FixedHeight > model.DoorHeight
                                ? model.FixedHeight
                                : model.DoorHeight;

                            // Ancho*Alto de andador 1,2 y 3
                            glass1 = priceWithKits
                                .FirstOrDefault(i => i is { SystemType: 2, TorinoType: 5 } &&
                                                     i.Width1 <=
                                                     (model.FixedWidth + model.DoorWidth) &&
                                                     i.Width2 >=
                                                     (model.FixedWidth + model.DoorWidth) &&
                                                     i.Height1 >= maxHeightFixed)?.Glass1;
                            // (Ancho*Alto de andador 1,2 y 3) - (Ancho*Alto Fijo de 1,2 y 3)
                            glass2 = priceWithKits
                                .FirstOrDefault(i => i is { SystemType: 2, TorinoType: 5 } &&
                                                     i.Width1 <=
                                                     (model.FixedWidth + model.DoorWidth) &&
                                                     i.Width2 >=
                                                     (model.FixedWidth + model.DoorWidth) &&
                                                     i.Height2 >= maxHeightFixed &&
                                                     i.Height1 < maxHeightFixed)?.Glass2;
                            // The kit price replaces the running price. If neither lookup matches,
                            // Decimal() receives null.
                            price = (glass1 ?? glass2).Decimal();
                            _logger.Log(LogLevel.Information,
                                "GetPrice|Price (after applying Acuario|Escuadra-GapMeasure): {price}", price);
                            break;
                        }
                        // Finished Uid 43 sizes the kit by the sum of the fixed, door, Width and
                        // ExtraWidth values, with the taller of the fixed and door heights. A null
                        // in any term makes the sum null, and then no row matches.
                        case 43:
                        {
                            var maxHeightFixed = model.FixedHeight > model.DoorHeight
                                ? model.FixedHeight
                                : model.DoorHeight;
                            var maxValue = model.FixedWidth + model.DoorWidth + model.Width + model.ExtraWidth;
                            // (Ancho*Alto del andador fijo - Ancho entre jambas - Alto entre jambas)
                            glass1 = priceWithKits
                                .FirstOrDefault(i => i is { SystemType: 2, TorinoType: 5 } &&
                                                     i.Width1 <= maxValue &&
                                                     i.Width2 >= maxValue &&
                                                     i.Height1 >= maxHeightFixed)?.Glass1;
                            // (Ancho*Alto del andador fijo - Ancho entre jambas - Alto entre jambas) - (Ancho*Alto puerta - Apertura entre andador fijo y puerta)
                            glass2 = priceWithKits
                                .FirstOrDefault(i => i is { SystemType: 2, TorinoType: 5 } &&
                                                     i.Width1 <= maxValue &&
                                                     i.Width2 >= maxValue &&
                                                     i.Height2 >= maxHeightFixed &&
                                                     i.Height1 < maxHeightFixed)?.Glass2;
                            price = (glass1 is not null && glass2 is not null ? 0f : glass1 ?? glass2).Decimal();
                            _logger.Log(LogLevel.Information,
                                "GetPrice|Price (after applying Acuario|Escuadra-FinishedMeasure): {price}", price);
                            break;
                        }
                        // Torino y Diamante
                        case 42 or 44 when model.Concept == SaleConcept.GapMeasure.ToInt():
                            // (Ancho*Alto de andador 1,2 y 3)
                            // (Ancho*Alto de andador 1,2 y 3) - (Ancho*Alto puerta) - Apertura entre andador fijo y puerta)
                            glass1 = priceWithKits.FirstOrDefault(i =>
                                i is { SystemType: 2, TorinoType: 3 or 4 } &&
                                i.Width1 <= model.FixedWidth &&
                                i.Width2 >= model.FixedWidth &&
                                i.Height1 >= model.FixedHeight)?.Glass1;
                            glass2 = priceWithKits.FirstOrDefault(i =>
                                i is { SystemType: 2, TorinoType: 3 or 4 } &&
                                i.Width1 <= model.FixedWidth &&
                                i.Width2 >= model.FixedWidth &&
                                i.Height2 >= model.FixedHeight &&
                                i.Height1 < model.FixedHeight)?.Glass2;
                            price = (glass1 ?? glass2).Decimal();
                            _logger.Log(LogLevel.Information,
                                "GetPrice|Price (after applying Acuario|Torino~Diamante-GapMeasure): {price}", price);
                            break;
                        // With the outer guard limiting Uid to 42, 43 or 44, this branch only
                        // handles finished Torino and Diamante orders. It sizes the kit by fixed
                        // plus door width and the taller height.
                        default:
                        {
                            var maxHeightFixed = model.FixedHeight > model.DoorHeight
                                ? model.FixedHeight
                                : model.DoorHeight;
                            // Ancho*Alto de andador 1,2 y 3
                            glass1 = priceWithKits
                                .FirstOrDefault(i => i is { SystemType: 2, TorinoType: 3 or 4 } &&
                                                     i.Width1 <=
                                                     (model.FixedWidth + model.DoorWidth) &&
                                                     i.Width2 >=
                                                     (model.FixedWidth + model.DoorWidth) &&
                                                     i.Height1 >= maxHeightFixed)?.Glass1;
                            // (Ancho*Alto de andador 1,2 y 3) - (Ancho*Alto Fijo de 1,2 y 3)
                            glass2 = priceWithKits
                                .FirstOrDefault(i => i is { SystemType: 2, TorinoType: 3 or 4 } &&
                                                     i.Width1 <=
                                                     (model.FixedWidth + model.DoorWidth) &&
                                                     i.Width2 >=
                                                     (model.FixedWidth + model.DoorWidth) &&
                                                     i.Height2 >= maxHeightFixed &&
                                                     i.Height1 < maxHeightFixed)?.Glass2;
                            price = (glass1 ?? glass2).Decimal();
                            _logger.Log(LogLevel.Information,
                                "GetPrice|Price (after applying Acuario|Torino~Diamante-FinishedMeasure): {price}",
                                price);
                            break;
                        }
                    }

                    break;
                }
            }
        }

        // Libra kit pricing applies only with a fitting, glass type Id 1, thickness Id 4 and a
        // Tradicional system.
        if (model.GlassFitting is not null &&
            model.GlassType?.Id == 1 &&
            model.GlassSpecs?.Thickness?.Id == 4 &&
            model.SystemModel?.Type == Data.Support.Enums.SystemType.Tradicional)
        {
            await _listService.GetPriceWithKit();
            var priceWithKits = (_listService.PriceWithKits ?? []).ToList();

            // A key outside _libraKits leaves the area-based price as computed.
            if (_libraKits.Any(i => i == model.GlassFitting.Key))
            {
                // Libra

                float? glass1 = null;
                float? glass2 = null;
                // Uses rows with SystemType 1 and TorinoType 2. Uids outside 45, 46 and 47 match
                // no case and keep the area-based price.
                switch (model.SystemModel?.Uid)
                {
                    // 45 y 47 Torino y Diamante
                    case 45 or 47 when model.Concept == SaleConcept.GapMeasure.ToInt():
                    {
                        // (Ancho*Alto de andador 1,2 y 3)
                        glass1 = priceWithKits.FirstOrDefault(i =>
                            i is { SystemType: 1, TorinoType: 2 } &&
                            i.Width1 <= model.FixedWidth &&
                            i.Width2 >= model.FixedWidth &&
                            i.Height1 >= model.FixedHeight)?.Glass1;
                        // (Ancho*Alto de andador 1,2 y 3) - (Ancho*Alto puerta) - Apertura entre andador fijo y puerta)
                        glass2 = priceWithKits.FirstOrDefault(i =>
                            i is { SystemType: 1, TorinoType: 2 } &&
                            i.Width1 <= model.FixedWidth &&
                            i.Width2 >= model.FixedWidth &&
                            i.Height2 >= model.FixedHeight &&
                            i.Height1 < model.FixedHeight)?.Glass2;
                        price = (glass1 ?? glass2).Decimal();
                        _logger.Log(LogLevel.Information,
                            "GetPrice|Price (after applying Libra-GapMeasure): {price}", price);
                        break;
                    }
                    case 45 or 47:
                    {
                        var maxHeightFixed = model.FixedHeight > model.DoorHeight
                            ? model.FixedHeight
                            : model.DoorHeight;
                        // (Ancho*Alto de andador 1,2 y 3)
                        glass1 = priceWithKits
                            .FirstOrDefault(i => i is { SystemType: 1, TorinoType: 2 } &&
                                                 i.Width1 <=
                                                 (model.FixedWidth + model.DoorWidth) &&
                                                 i.Width2 >=
                                                 (model.FixedWidth + model.DoorWidth) &&
                                                 i.Height1 >= maxHeightFixed)?.Glass1;
                        // (Ancho*Alto de andador 1,2 y 3) - (Ancho*Alto puerta) - Apertura entre andador fijo y puerta)
                        glass2 = priceWithKits
                            .FirstOrDefault(i => i is { SystemType: 1, TorinoType: 2 } &&
                                                 i.Width1 <=
                                                 (model.FixedWidth + model.DoorWidth) &&
                                                 i.Width2 >=
                                                 (model.FixedWidth + model.DoorWidth) &&
                                                 i.Height2 >= maxHeightFixed &&
                                                 i.Height1 < maxHeightFixed)?.Glass2;
                        price = (glass1 ?? glass2).Decimal();
                        _logger.Log(LogLevel.Information,
                            "GetPrice|Price (after applying Libra-FinishedMeasure): {price}", price);
                        break;
                    }
                    // For Uid 46, gap orders are sized like finished 45 and 47 orders: fixed plus
                    // door width with the taller of the fixed and door heights.
                    case 46 when model.Concept == SaleConcept.GapMeasure.ToInt():
                    {
                        var maxHeightFixed = model.FixedHeight > model.DoorHeight
                            ? model.FixedHeight
                            : model.DoorHeight;
                        // (Ancho*Alto de andador 1,2 y 3)
                        glass1 = priceWithKits
                            .FirstOrDefault(i => i is { SystemType: 1, TorinoType: 2 } &&
                                                 i.Width1 <=
                                                 (model.FixedWidth + model.DoorWidth) &&
                                                 i.Width2 >=
                                                 (model.FixedWidth + model.DoorWidth) &&
                                                 i.Height1 >= maxHeightFixed)?.Glass1;
                        // (Ancho*Alto de andador 1,2 y 3) - (Ancho*Alto puerta) - Apertura entre andador fijo y puerta)
                        glass2 = priceWithKits
                            .FirstOrDefault(i => i is { SystemType: 1, TorinoType: 2 } &&
                                                 i.Width1 <=
                                                 (model.FixedWidth + model.DoorWidth) &&
                                                 i.Width2 >=
                                                 (model.FixedWidth + model.DoorWidth) &&
                                                 i.Height2 >= maxHeightFixed &&
                                                 i.Height1 < maxHeightFixed)?.Glass2;
                        price = (glass1 ?? glass2).Decimal();
                        _logger.Log(LogLevel.Information,
                            "GetPrice|Price (after applying Libra-GapMeasure): {price}", price);
                        break;
                    }
                    // Finished Uid 46 adds a second kit sized by Width plus ExtraWidth and the
                    // taller of Height and ExtraHeight, then combines the results as the Rio Bravo
                    // branch does.
                    case 46:
                    {
                        var maxHeightFixed = model.FixedHeight > model.DoorHeight
                            ? model.FixedHeight
                            : model.DoorHeight;
                        var maxHeightDoor = model.Height > model.ExtraHeight
                            ? model.Height
                            : model.ExtraHeight;
                        // (Ancho*Alto de andador 1,2 y 3)
                        glass1 = priceWithKits
                            .FirstOrDefault(i => i is { SystemType: 1, TorinoType: 2 } &&
                                                 i.Width1 <=
                                                 (model.FixedWidth + model.DoorWidth) &&
                                                 i.Width2 >=
                                                 (model.FixedWidth + model.DoorWidth) &&
                                                 i.Height1 >= maxHeightFixed)?.Glass1;
                        // (Ancho*Alto de andador 1,2 y 3) - (Ancho*Alto puerta) - Apertura entre andador fijo y puerta)
                        glass2 = priceWithKits
                            .FirstOrDefault(i => i is { SystemType: 1, TorinoType: 2 } &&
                                                 i.Width1 <=
                                                 (model.FixedWidth + model.DoorWidth) &&
                                                 i.Width2 >=
                                                 (model.FixedWidth + model.DoorWidth) &&
                                                 i.Height2 >= maxHeightFixed &&
                                                 i.Height1 < maxHeightFixed)?.Glass2;
                        // ((Ancho*Alto de andador 1,2 y 3) - (Ancho*Alto puerta)) + (Ancho*Alto de extras 1,2 y 3)
                        var glass1Extra = priceWithKits
                            .FirstOrDefault(i => i is { SystemType: 1, TorinoType: 2 } &&
                                                 i.Width1 <=
                                                 (model.Width + model.ExtraWidth) &&
                                                 i.Width2 >=
                                                 (model.Width + model.ExtraWidth) &&
                                                 i.Height1 >= maxHeightDoor)?.Glass1;
                        // ((Ancho*Alto de andador 1,2 y 3) - (Ancho*Alto puerta)) + (Ancho*Alto de extras 1,2 y 3) - Apertura entre andador extra y puerta)
                        var glass2Extra = priceWithKits
                            .FirstOrDefault(i => i is { SystemType: 1, TorinoType: 2 } &&
                                                 i.Width1 <=
                                                 (model.Width + model.ExtraWidth) &&
                                                 i.Width2 >=
                                                 (model.Width + model.ExtraWidth) &&
                                                 i.Height2 >= maxHeightDoor &&
                                                 i.Height1 < maxHeightDoor)?.Glass2;
                        // As with Rio Bravo, this assignment replaces the area price and risk
                        // surcharge with the kit total.
                        price = (glass1 is not null && glass2 is not null
                            ? 0f
                            : (glass1Extra, glass2Extra) switch
                            {
                                (null, null) => glass1 ?? glass2,
                                (not null, null) => (glass1 ?? glass2) + glass1Extra,
                                (null, not null) => (glass1 ?? glass2) + glass2Extra,
                                _ => 0f
                            }).Decimal();
                        _logger.Log(LogLevel.Information,
                            "GetPrice|Price (after applying Libra-FinishedMeasure): {price}", price);
                        break;
                    }
                }
            }
        }

        // Frosted glass needs both a type and a side. The side is checked here but not used in the
        // charge.
        if (model.FrostedGlassType is not null && model.FrostedGlassSide is not null)
        {
            await _listService.GetFrostedGlasses();
            price += FrostedGlass(model, _listService.FrostedGlasses ?? []);
            _logger.Log(LogLevel.Information, "GetPrice|Price (after applying FrostedGlass): {price}", price);
        }

        if (model is { MeterDesignPrice: not null, TotalDesignPrice: null })
        {
            price += MeterDesign(model);
            _logger.Log(LogLevel.Information, "GetPrice|Price (after applying MeterDesign): {price}", price);
        }

        if (model is { TotalDesignPrice: not null, MeterDesignPrice: null })
        {
            price += TotalDesign(model);
            _logger.Log(LogLevel.Information, "GetPrice|Price (after applying TotalDesign): {price}", price);
        }

        // Drilling needs a type and a count, and the extra price table is loaded only on this
        // path.
        if (model is { DrillingType: not null, DrillingNumber: not null })
        {
            await _listService.GetExtraPrices();
            price += Drilling(model, _listService.ExtraPrices ?? []);
            _logger.Log(LogLevel.Information, "GetPrice|Price (after applying Drilling): {price}", price);
        }

        if (model is { PerforationNumber: not null, PerforationPrice: not null })
        {
            price += Perforation(model);
            _logger.Log(LogLevel.Information, "GetPrice|Price (after applying Perforation): {price}", price);
        }

        // Same finishing as the cut-to-size overload: ceiling, then rounding up to a multiple of
        // 5. For example, 341.2 becomes 342 and then 345.
        price = Math.Ceiling(price);
        _logger.Log(LogLevel.Information, "GetPrice|Price (after Ceiling): {price}", price);

        var mod = price % 10;
        _logger.Log(LogLevel.Information, "GetPrice|Price module: {module}", mod);

        // A remainder of 0 stays. Remainders 1 to 5 go up to 5 and 6 to 9 go up to 10, so 128
        // becomes 130.
        model.Price = (float)(price + (mod == 0 ? 0 : mod <= 5 ? 5 : 10) - mod);
        model.Subtotal = model.Price * (float?)model.Quantity;
        model.Total = model.Subtotal + (model.Adjustments ?? 0) ?? 0;
        _logger.Log(LogLevel.Information,
            "GetPrice|Price: {finalPrice}, Quantity: {quantity}, Subtotal: {subtotal}, Adjustments: {adjustments}, Total: {total}",
            model.Price, model.Quantity, model.Subtotal, model.Adjustments, model.Total);
    }

    /// <summary>
    /// Fixed width in meters plus fitting allowances. Unlike the other converters it truncates only
    /// after the allowances are added.
    /// </summary>
    private static decimal GetFixedWidth(OrderMeasure model)
    {
        var finalWidth = model.LinearMeasure.To<LinearMeasure>() switch
        {
            LinearMeasure.MM => model.FixedWidth.Decimal().NewSize() * 0.001m,
            LinearMeasure.CM => model.FixedWidth.Decimal().NewSize() * 0.01m,
            LinearMeasure.M => model.FixedWidth.Decimal().NewSize(),
            _ => throw new ArgumentOutOfRangeException(nameof(model.LinearMeasure), model.LinearMeasure, null)
        };

        // Any overlap adds width: FundedAndCovered adds 0.05 and every other overlap type adds
        // 0.1. No overlap adds nothing.
        finalWidth = model.OverlapType is { } overlapType
            ? overlapType == (int)OverlapType.FundedAndCovered
                ? finalWidth + 0.05m
                : finalWidth + 0.1m
            : finalWidth;

        // These two Uid lists do not overlap, so a system model adds at most one further
        // allowance. For example, 1200 mm with a non-FundedAndCovered overlap on Uid 46 gives 1.2
        // + 0.1 + 0.1 = 1.4 before Truncate.
        finalWidth = model.SystemModel.Uid is 63 or 49 or 56 or 41 or 46 or 43 ? finalWidth + 0.1m : finalWidth;
        finalWidth = model.SystemModel.Uid is 48 or 55 or 62 or 50 or 40 or 58 or 51 or 52 or 53 or 45 or 47 or 42 or 44
            ? finalWidth + 0.05m
            : finalWidth;

        return finalWidth.Truncate();
    }

    /// <summary>
    /// Fixed height in meters, converted by the same unit rule as the widths, with no allowance
    /// added.
    /// </summary>
    private static decimal GetFixedHeight(OrderMeasure model)
    {
        return model.LinearMeasure.To<LinearMeasure>() switch
        {
            LinearMeasure.MM => (model.FixedHeight.Decimal().NewSize() * 0.001m).Truncate(),
            LinearMeasure.CM => (model.FixedHeight.Decimal().NewSize() * 0.01m).Truncate(),
            LinearMeasure.M => model.FixedHeight.Decimal().NewSize().Truncate(),
            _ => throw new ArgumentOutOfRangeException(nameof(model.LinearMeasure), model.LinearMeasure, null)
        };
    }

    /// <summary>
    /// Door width in meters. The lifted comparisons elsewhere read the raw DoorWidth, so a null
    /// value affects branch choice there separately from what Decimal() makes of it here.
    /// </summary>
    private static decimal GetDoorWidth(OrderMeasure model)
    {
        return model.LinearMeasure.To<LinearMeasure>() switch
        {
            LinearMeasure.MM => (model.DoorWidth.Decimal().NewSize() * 0.001m).Truncate(),
            LinearMeasure.CM => (model.DoorWidth.Decimal().NewSize() * 0.01m).Truncate(),
            LinearMeasure.M => model.DoorWidth.Decimal().NewSize().Truncate(),
            _ => throw new ArgumentOutOfRangeException(nameof(model.LinearMeasure), model.LinearMeasure, null)
        };
    }

    private static decimal GetDoorHeight(OrderMeasure model)
    {
        return model.LinearMeasure.To<LinearMeasure>() switch
        {
            LinearMeasure.MM => (model.DoorHeight.Decimal().NewSize() * 0.001m).Truncate(),
            LinearMeasure.CM => (model.DoorHeight.Decimal().NewSize() * 0.01m).Truncate(),
            LinearMeasure.M => model.DoorHeight.Decimal().NewSize().Truncate(),
            _ => throw new ArgumentOutOfRangeException(nameof(model.LinearMeasure), model.LinearMeasure, null)
        };
    }

    /// <summary>
    /// Width in meters, used for the additional pane in the Index formulas and the frosted extra
    /// area.
    /// </summary>
    private static decimal GetWidth(OrderMeasure model)
    {
        return model.LinearMeasure.To<LinearMeasure>() switch
        {
            LinearMeasure.MM => (model.Width.Decimal().NewSize() * 0.001m).Truncate(),
            LinearMeasure.CM => (model.Width.Decimal().NewSize() * 0.01m).Truncate(),
            LinearMeasure.M => model.Width.Decimal().NewSize().Truncate(),
            _ => throw new ArgumentOutOfRangeException(nameof(model.LinearMeasure), model.LinearMeasure, null)
        };
    }

    private static decimal GetHeight(OrderMeasure model)
    {
        return model.LinearMeasure.To<LinearMeasure>() switch
        {
            LinearMeasure.MM => (model.Height.Decimal().NewSize() * 0.001m).Truncate(),
            LinearMeasure.CM => (model.Height.Decimal().NewSize() * 0.01m).Truncate(),
            LinearMeasure.M => model.Height.Decimal().NewSize().Truncate(),
            _ => throw new ArgumentOutOfRangeException(nameof(model.LinearMeasure), model.LinearMeasure, null)
        };
    }

    /// <summary>
    /// Extra width in meters. It is used by Index 6 and 7, the GapMeasure frosted extra area and
    /// the risk checks.
    /// </summary>
    private static decimal GetExtraWidth(OrderMeasure model)
    {
        return model.LinearMeasure.To<LinearMeasure>() switch
        {
            LinearMeasure.MM => (model.ExtraWidth.Decimal().NewSize() * 0.001m).Truncate(),
            LinearMeasure.CM => (model.ExtraWidth.Decimal().NewSize() * 0.01m).Truncate(),
            LinearMeasure.M => model.ExtraWidth.Decimal().NewSize().Truncate(),
            _ => throw new ArgumentOutOfRangeException(nameof(model.LinearMeasure), model.LinearMeasure, null)
        };
    }

    private static decimal GetExtraHeight(OrderMeasure model)
    {
        return model.LinearMeasure.To<LinearMeasure>() switch
        {
            LinearMeasure.MM => (model.ExtraHeight.Decimal().NewSize() * 0.001m).Truncate(),
            LinearMeasure.CM => (model.ExtraHeight.Decimal().NewSize() * 0.01m).Truncate(),
            LinearMeasure.M => model.ExtraHeight.Decimal().NewSize().Truncate(),
            _ => throw new ArgumentOutOfRangeException(nameof(model.LinearMeasure), model.LinearMeasure, null)
        };
    }

    /// <summary>
    /// Area threshold in square meters. A pane or piece must exceed it, not merely equal it, for
    /// the surcharge to apply.
    /// </summary>
    private const decimal RiskMeasure = 4.5m;

    /// <summary>
    /// Surcharge added each time an area check exceeds RiskMeasure.
    /// </summary>
    private const decimal RiskPrice = 100m;
}
