/*
 * Prices one cut glass piece from its measurements and chosen finishes. Width and height are
 * converted to meters. Each GetPrice overload adds a base area cost to the edge work
 * (MaquilaCalculations), the frosting and design costs (FrostedGlassCalculation) and the flat
 * extras (Extras). It rounds the sum up to a multiple of 5 and writes Price, Subtotal and Total.
 * The first overload uses the glass spec's per-square-meter price; the second picks a tempered
 * rate by SaleConcept and PriceTypeNoProcess. Pricing also writes BevelEdgePrice and
 * FrostedGlassPrice as side effects, so those are only current after a GetPrice call.
 */
using Data.Models;
using ObjectsComparer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using WebApp.Services.List;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Models;

public class CutToSizeModel
{
    public int Id { get; set; }
    public int? GlassTypeId { get; set; }
    public int? GlassSpecsId { get; set; }
    public LinearMeasure LinearMeasure { get; set; } = LinearMeasure.CM;
    public float? Width { get; set; }
    public float? Height { get; set; }
    public bool SeamedEdge { get; set; }
    public bool FlatEdge { get; set; }
    public int? FlatType { get; set; }
    public bool BevelEdge { get; set; }
    public int? BevelEdgeProcess { get; set; }
    public int? BevelEdgeType { get; set; }
    /// <summary>
    /// Written by MaquilaCalculations when BevelEdge is set, as the perimeter times the chosen
    /// bevel rate.
    /// </summary>
    public float? BevelEdgePrice { get; set; }
    public bool FrostedGlass { get; set; }
    public int? FrostedGlassType { get; set; }
    public int? FrostedGlassSide { get; set; }
    /// <summary>
    /// Written by FrostedGlassCalculation when FrostedGlass is set, from the real area with no 0.5
    /// m² minimum.
    /// </summary>
    public float? FrostedGlassPrice { get; set; }
    public float? MeterDesignPrice { get; set; }
    public float? TotalDesignPrice { get; set; }
    public int? CornerType { get; set; }
    public int? Corners { get; set; }
    public int? DrillingType { get; set; }
    public int? DrillingNumber { get; set; }
    public float? DrillingPrice { get; set; }
    public string? PerforationType { get; set; }
    public int? PerforationNumber { get; set; }
    public float? PerforationPrice { get; set; }
    public float? ShapePrice { get; set; }
    public bool Processed { get; set; }
    public int? Pieces { get; set; }
    public int? Quantity { get; set; }
    public int? PriceType { get; set; }
    public int? PriceTypeNoProcess { get; set; }
    public bool Laminate { get; set; }
    public float? LaminatePrice { get; set; }
    public float? DuoventPrice { get; set; }
    public bool Duovent { get; set; }
    public bool Gas { get; set; }
    public bool HasSeparation { get; set; }
    public int? Separation { get; set; }
    public SaleConcept SaleConcept { get; set; }
    public int? Status { get; set; }
    /// <summary>
    /// Price, Subtotal and Total are outputs; each GetPrice overload overwrites all three.
    /// </summary>
    public float? Price { get; set; }
    public float? Subtotal { get; set; }
    public float? Adjustments { get; set; }
    public float? Total { get; set; }
    public int? NoteId { get; set; }
    public bool IsActive { get; set; }
    public Guid Guid { get; init; }
    public GlassType? GlassType { get; set; }
    public GlassSpecs? GlassSpecs { get; set; }
    public int NoteStatus { get; set; }
    public List<Difference>? Differences { get; set; }

    #region Calculation Helpers

    /// <summary>
    /// Converts Width to meters by LinearMeasure: 1500 in MM gives 1.5 and 120 in CM gives 1.2. A
    /// unit outside the three cases throws. GetHeight does the same for Height.
    /// </summary>
    private decimal GetWidth()
    {
        var width = LinearMeasure switch
        {
            LinearMeasure.MM => Width.Decimal() * 0.001m,
            LinearMeasure.CM => Width.Decimal() * 0.01m,
            LinearMeasure.M => Width.Decimal(),
            _ => throw new ArgumentOutOfRangeException(nameof(LinearMeasure), LinearMeasure, null)
        };

        return width.Truncate();
    }

    private decimal GetHeight()
    {
        var height = LinearMeasure switch
        {
            LinearMeasure.MM => Height.Decimal() * 0.001m,
            LinearMeasure.CM => Height.Decimal() * 0.01m,
            LinearMeasure.M => Height.Decimal(),
            _ => throw new ArgumentOutOfRangeException(nameof(LinearMeasure), LinearMeasure, null)
        };

        return height.Truncate();
    }

    /// <summary>
    /// Sums frosting, design and corner costs. fgPrice stays 0 unless FrostedGlass is set, so the
    /// area term then adds nothing. Areas under 0.5 m² are billed as 0.5: a 0.5 by 0.6 m piece (0.3
    /// m²) at 200 per m² adds 100. MeterDesignPrice (per m²) and TotalDesignPrice (flat) exclude
    /// each other; if both are set, neither is added.
    /// </summary>
    private decimal FrostedGlassCalculation(IEnumerable<FrostedGlass>? frostedGlasses)
    {
        if (frostedGlasses == null)
            return decimal.Zero;

        var result = decimal.Zero;
        var glasses = frostedGlasses.ToList();

        var fgPrice = 0f;

        // work type frosted glass
        if (FrostedGlass)
        {
            fgPrice = glasses.FirstOrDefault(i => i.Id == FrostedGlassType)?.Price ?? 0f;
            FrostedGlassPrice = (float)(GetWidth() * GetHeight() * fgPrice.Decimal());
        }

        // calculate frosted glass value
        if (GetWidth() * GetHeight() < 0.5m)
            result += 0.5m * fgPrice.Decimal();
        else
            result += GetWidth() * GetHeight() * fgPrice.Decimal();

        if (MeterDesignPrice != null && TotalDesignPrice == null)
            result += GetWidth() * GetHeight() * MeterDesignPrice.Decimal();
        else
            result += 0.Decimal();

        if (TotalDesignPrice != null && MeterDesignPrice == null)
            result += TotalDesignPrice.Decimal();
        else
            result += 0.Decimal();

        // Corner cost is Corners times the Price of the FrostedGlass entry whose Id equals
        // CornerType, so corner rates live in the same list as frosting types; no match adds 0.
        if (Corners != null && CornerType != null)
            // calculate corners number
            result += Corners.Decimal() * glasses
                .FirstOrDefault(i => i.Id == CornerType)?.Price
                .Decimal() ?? 0.Decimal();

        return result;
    }

    /// <summary>
    /// Edge-work cost, with each edge charged along the perimeter 2W + 2H; a 1.2 by 0.8 m piece
    /// gives 4.0 linear meters. Seaming is charged only for the four listed non-tempered concepts,
    /// using PriceOne of the Thickness 0, Process 0 entry.
    /// </summary>
    private decimal MaquilaCalculations(IEnumerable<MaquilaProcess>? maquilaProcesses)
    {
        if (maquilaProcesses == null)
            return decimal.Zero;

        var processes = maquilaProcesses.ToList();

        var maquilaCost = 0.Decimal();

        // seam edge
        if (SeamedEdge)
        {
            // calculate the lineal measure cost using the process normal
            if (SaleConcept is SaleConcept.CutToSize or SaleConcept.TemplateNotTempered
                or SaleConcept.LaminateArmored or SaleConcept.LaminateNotTempered)
            {
                var lm = processes.FirstOrDefault(i => i is { Thickness: 0, Process: 0 })?.PriceOne ?? 0;
                maquilaCost += ((GetWidth() * 2) + (GetHeight() * 2)) * lm.Decimal();
            }
        }

        // flat edge
        if (FlatEdge && FlatType != null)
        {
            // FlatType 0 applies to cut-to-size and the two laminate concepts, and FlatType 1 only
            // to TemplateNotTempered. Each looks up the entry matching the glass spec's thickness
            // with no PriceTwo. Other combinations cost 0.
            var lm = FlatType switch
            {
                0 when SaleConcept is SaleConcept.CutToSize or SaleConcept.LaminateArmored or
                    SaleConcept.LaminateNotTempered =>
                    // calculate the lineal measure cost using the process normal
                    processes.FirstOrDefault(i => i.Thickness == GlassSpecs?.Thickness?.Value
                                                  && i is { Process: 0, PriceTwo: null })?.PriceOne ?? 0,
                1 when SaleConcept is SaleConcept.TemplateNotTempered =>
                    // calculate the lineal measure cost using the process normal
                    processes.FirstOrDefault(i => i.Thickness == GlassSpecs?.Thickness?.Value
                                                  && i is { Process: 1, PriceTwo: null })?.PriceOne ?? 0,
                _ => 0f
            };
            maquilaCost += ((GetWidth() * 2) + (GetHeight() * 2)) * lm.Decimal();
        }

        // bevel edge
        if (BevelEdge)
        {
            var lm = processes.FirstOrDefault(i => i is { Thickness: 0, Process: 1 });
            // Without a Thickness 0, Process 1 entry the method returns zero outright, so seam and
            // flat costs summed above are not returned either.
            if (lm == null) return decimal.Zero;
            // BevelEdgeType 0 picks PriceOne and 1 picks PriceTwo; any other value, null included,
            // picks PriceThree. A missing price counts as 0.
            var lmValue = BevelEdgeType switch
            {
                0 => lm.PriceOne,
                1 => lm.PriceTwo,
                _ => lm.PriceThree
            } ?? 0f;
            maquilaCost += ((GetWidth() * 2) + (GetHeight() * 2)) * lmValue.Decimal();
            BevelEdgePrice = (float)(((GetWidth() * 2) + (GetHeight() * 2)) * lmValue.Decimal());
        }

        return maquilaCost;
    }

    /// <summary>
    /// Drilling and perforation prices are flat amounts, added once when both count and price are
    /// set; the counts only gate them and are not multiplied in. ShapePrice is added with no
    /// condition.
    /// </summary>
    private decimal Extras()
    {
        // holes calc
        var holes = (DrillingNumber != null && DrillingPrice != null) ? DrillingPrice.Decimal() : decimal.Zero;
        // perforation calc
        var perforation = (PerforationNumber != null && PerforationPrice != null)
            ? PerforationPrice.Decimal()
            : decimal.Zero;
        // shape cost
        var shape = ShapePrice.Decimal();

        return holes + perforation + shape;
    }

    /// <summary>
    /// Base cost is area times GlassSpecs.Price; with no GlassSpecs the null-conditional chain
    /// yields 0. PriceType 1 adds PriceTwo of the Thickness 1, Process 1 entry per m². Null service
    /// lists become empty lists, so lookups in them find nothing.
    /// </summary>
    public void GetPrice(IListService listService)
    {
        var processes = listService.MaquilaProcesses?.ToList() ?? Array.Empty<MaquilaProcess>().ToList();
        var glasses = listService.FrostedGlasses?.ToList() ?? Array.Empty<FrostedGlass>().ToList();

        var result = GetWidth() * GetHeight();

        // glass cost
        var glassork = (GlassSpecs?.Price.Decimal() * result) ?? 0.Decimal();

        var totalWork = glassork;

        // if transparent
        if (PriceType == 1)
            totalWork += (processes
                .FirstOrDefault(i => i is { Thickness: 1, Process: 1 })?.PriceTwo.Decimal() * result) ?? 0.Decimal();

        // calc work
        var work = Math.Ceiling(totalWork + MaquilaCalculations(processes)
                                          + FrostedGlassCalculation(glasses) + Extras());

        // The sum was ceiled to a whole number first, so this remainder and the rounding below
        // work on integers.
        var mod = work % 10;

        // Rounds up to the next multiple of 5: 123 becomes 125, 127 becomes 130, and 120 stays. A
        // null Quantity gives a Subtotal of 0, and Adjustments is added after the quantity
        // multiply.
        Price = (float)(work + ((mod == 0) ? 0 : ((mod <= 5) ? 5 : 10)) - mod);
        Subtotal = Price * (Quantity ?? 0);
        Total = Subtotal + (Adjustments ?? 0);
    }

    /// <summary>
    /// Tempered pricing, where SaleConcept picks the rate group and branch. Concepts outside the
    /// three branches leave work at 0, so only the large-piece surcharge can apply.
    /// </summary>
    public void GetPrice(IListService listService, TemperedPrice tempered)
    {
        var processes = listService.MaquilaProcesses?.ToList() ?? Array.Empty<MaquilaProcess>().ToList();
        var glasses = listService.FrostedGlasses?.ToList() ?? Array.Empty<FrostedGlass>().ToList();
        var work = 0.Decimal();

        var result = GetWidth() * GetHeight();

        // calc seamed edge, flat edge and processed
        if (SaleConcept is SaleConcept.SeamedEdgeTempered or
            SaleConcept.FlatEdgeTempered or SaleConcept.ProcessTempered)
        {
            // PriceTypeNoProcess 0, 1 or 2 picks one of three normal tempered rates per m²; any
            // other value, null included, throws.
            var temperedPrice = PriceTypeNoProcess switch
            {
                0 => tempered.NormalPrice1,
                1 => tempered.NormalPrice2,
                2 => tempered.NormalPrice3,
                _ => throw new ArgumentOutOfRangeException(nameof(PriceTypeNoProcess), PriceTypeNoProcess, null)
            };
            var temperedWork = temperedPrice.Decimal() * result;

            // Seamed-edge and processed concepts skip MaquilaCalculations, while flat-edge adds
            // it.
            if (SaleConcept is SaleConcept.SeamedEdgeTempered or SaleConcept.ProcessTempered)
                work += temperedWork + FrostedGlassCalculation(glasses) + Extras();
            if (SaleConcept == SaleConcept.FlatEdgeTempered)
                work += temperedWork + MaquilaCalculations(processes) + FrostedGlassCalculation(glasses) + Extras();
        }

        // calc template
        else if (SaleConcept == SaleConcept.TemplateTempered)
        {
            // Same three-way choice as above, from the template rates; an unmatched value throws.
            var templatePrice = PriceTypeNoProcess switch
            {
                0 => tempered.TemplatePrice1,
                1 => tempered.TemplatePrice2,
                2 => tempered.TemplatePrice3,
                _ => throw new ArgumentOutOfRangeException(nameof(PriceTypeNoProcess), PriceTypeNoProcess, null)
            };
            var templateWork = templatePrice.Decimal() * result;
            work += templateWork + MaquilaCalculations(processes)
                                 + FrostedGlassCalculation(glasses) + Extras();
        }

        // calc laminate
        else if (SaleConcept == SaleConcept.LaminateTempered)
        {
            // Later flags overwrite earlier ones, so Processed outranks FlatEdge, which outranks
            // SeamedEdge. With none set, the laminate rate is 0.
            var laminatePrice = 0.Decimal();

            if (SeamedEdge)
                laminatePrice = tempered.NormalPrice1.Decimal();
            if (FlatEdge)
                laminatePrice = tempered.NormalPrice2.Decimal();
            if (Processed)
                laminatePrice = tempered.NormalPrice3.Decimal();

            var laminateWork = result * laminatePrice;
            work += laminateWork + MaquilaCalculations(processes) + FrostedGlassCalculation(glasses) + Extras();
        }

        // Pieces over 4.5 m² get a fixed surcharge of 100, added before rounding.
        if (result > 4.5m)
            work += 100.Decimal();

        // Same round-up to a multiple of 5 as the other overload, done in float here.
        var twork = (float)Math.Ceiling(work);
        var texp = twork % 10;

        Price = twork + ((texp == 0) ? 0 : ((texp <= 5) ? 5 : 10)) - texp;
        Subtotal = Price * (Quantity ?? 0);
        Total = Subtotal + (Adjustments ?? 0);
    }
    #endregion
}
