/*
 * Holds one measured glass item of an order: its dimensions in centimetres, its glass, fitting and
 * system model choices, its extras, and the price fields that GetPrice fills in. Private getters
 * turn each dimension into metres, and GetFixedWidth also adds overlap and model allowances.
 * GetPrice reads price tables from an IListService and builds a base price from panel area times a
 * tempered rate plus a 100 surcharge per large panel. It may replace that base with a kit price,
 * then adds frosting, design, drilling and perforation amounts. The sum is rounded up to a
 * multiple of 5 and written to Price, Subtotal and Total. SystemModel and GlassType must be set
 * before GetPrice runs, because both are dereferenced on every path.
 */
using Data.Models;
using WebApp.Services.List;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Systems;
using SystemModel = WebApp.Support.Systems.SystemModel;

namespace WebApp.Models;

/// <summary>
/// All state is in public settable properties, and GetPrice both reads them and overwrites
/// DrillingPrice, Price, Subtotal and Total, so calling it again recomputes those from the current
/// inputs.
/// </summary>
public class MeasureModel : ICloneable
{
    public int Id { get; set; }
    public int? GlassTypeId { get; set; }
    /// <summary>
    /// Matched against TemperedPrice.GlassSpecsId in GetPrice to find the per-area tempered rate.
    /// </summary>
    public int? GlassSpecsId { get; set; }
    /// <summary>
    /// Dimensions are held in the LinearMeasure unit and may be null. The getters below treat null
    /// as 0, but the raw size comparisons and kit range lookups in GetPrice use these values
    /// directly, and in C# any comparison with a null operand is false.
    /// </summary>
    public float? FixedWidth { get; set; }
    public float? FixedHeight { get; set; }
    public float? DoorWidth { get; set; }
    public float? DoorHeight { get; set; }
    public float? Width { get; set; }
    public float? Height { get; set; }
    public float? ExtraWidth { get; set; }
    public float? ExtraHeight { get; set; }
    public int? MeasureType { get; set; }
    /// <summary>
    /// Frosting is priced only when both FrostedGlassType and FrostedGlassSide are set; the type is
    /// matched to a frosted glass Id to get its rate.
    /// </summary>
    public int? FrostedGlassType { get; set; }
    public int? FrostedGlassSide { get; set; }
    /// <summary>
    /// When both design prices are set, MeterDesignPrice is used; the chosen one is added to the
    /// price as a flat amount.
    /// </summary>
    public float? MeterDesignPrice { get; set; }
    public float? TotalDesignPrice { get; set; }
    public int? DrillingNumber { get; set; }

    /// <summary>
    /// Read by GetPrice, but recomputed and overwritten there when a drilling count and a drilling
    /// type other than 2 are both set.
    /// </summary>
    public float? DrillingPrice { get; set; }
    public int? DrillingType { get; set; }
    public int? PerforationNumber { get; set; }

    public float? PerforationPrice { get; set; }
    public string PerforationType { get; set; }
    /// <summary>
    /// Multiplies Price into Subtotal; a null quantity counts as 0 and gives a zero Subtotal.
    /// </summary>
    public int? Quantity { get; set; }

    /// <summary>
    /// Chooses the tempered rate column: 0 uses NormalPrice1, 1 uses NormalPrice3, 2 uses
    /// NormalPrice2, and any other value or null gives a rate of 0.
    /// </summary>
    public int? PriceType { get; set; }
    /// <summary>
    /// Price is the per-unit amount written by GetPrice, already rounded up to a multiple of 5.
    /// </summary>
    public float? Price { get; set; }
    public float? Subtotal { get; set; }
    /// <summary>
    /// Added to Subtotal to give Total; null counts as 0.
    /// </summary>
    public float? Adjustments { get; set; }
    public float? Total { get; set; }

    /// <summary>
    /// Widens the fixed panel in GetFixedWidth: null adds nothing, 1 adds 0.05 and any other value
    /// adds 0.1, in metres after conversion.
    /// </summary>
    public int? OverlapType { get; set; }
    public int? SystemModelId { get; set; }
    /// <summary>
    /// SaleConcept.GapMeasure switches the kit lookups and frosting formulas in GetPrice between
    /// their gap variant and the variant used for every other value.
    /// </summary>
    public SaleConcept SaleConcept { get; set; }
    public int? NoteId { get; set; }
    public bool IsActive { get; set; }
    public int Status { get; set; }
    /// <summary>
    /// Uid selects the allowance lists in GetFixedWidth and the formula groups in GetPrice, and
    /// Type selects the kit pricing branch. It must be non-null when GetPrice runs.
    /// </summary>
    public SystemModel SystemModel { get; set; }
    public byte[] SystemModelImage { get; set; }
    public List<(int id, string floor, string workName)> Disaggregated { get; set; }

    /// <summary>
    /// The unit the stored dimensions are in. It is fixed to CM, so every getter multiplies by
    /// 0.01; for example, 150 becomes 1.5.
    /// </summary>
    static LinearMeasure LinearMeasure => LinearMeasure.CM;
    public bool DoorWidthNeeded { get; set; }
    public bool DoorHeightNeeded { get; set; }
    public bool WidthNeeded { get; set; }
    public bool HeightNeeded { get; set; }
    public bool ExtraWidthNeeded { get; set; }
    public bool ExtraHeightNeeded { get; set; }
    public bool MeasureTypeNeeded { get; set; }
    /// <summary>
    /// GlassType.Id, GlassSpecs.Thickness.Id and GlassFitting.Key together decide whether a kit
    /// price replaces the area-based base price. GlassType must not be null.
    /// </summary>
    public GlassType GlassType { get; set; }
    public GlassSpecs GlassSpecs { get; set; }
    public GlassFitting GlassFitting { get; set; }
    /// <summary>
    /// Layout selector for GetPrice. Values 1 to 9 pick a tempered area formula and 1 to 19 pick a
    /// large-panel surcharge formula; null or any other value contributes 0 to each.
    /// </summary>
    public int? Index { get; set; }
    /// <summary>
    /// Init-only, so it stays fixed after construction; Clone carries the same value into the copy.
    /// </summary>
    public Guid Guid { get; init; }
    public int NoteStatus { get; set; }
    /// <summary>
    /// Converts FixedWidth to metres and adds the width allowances. Example: FixedWidth 100,
    /// OverlapType 1 and SystemModel.Uid 48 give 1.0 + 0.05 + 0.05 = 1.1 before Truncate. It throws
    /// if SystemModel is null.
    /// </summary>
    private float GetFixedWidth()
    {
        float measure = LinearMeasure switch
        {
            LinearMeasure.MM => (FixedWidth ?? 0) * 0.001f,
            LinearMeasure.CM => (FixedWidth ?? 0) * 0.01f,
            _ => FixedWidth ?? 0
        };
        // The overlap allowance and the model allowance are both added, so a panel can gain up to
        // 0.2 in total.
        measure = OverlapType is null
            ? measure
            : OverlapType == 1
                ? measure + 0.05f
                : measure + 0.1f;
        // Models in this list get 0.05 more and models in the next list get 0.1 more. The two
        // lists share no Uid, so at most one of them applies.
        measure = SystemModel.Uid switch
        {
            48 or 55 or 62 or 50 or 40 or 58 or 51 or 52 or 53 or 45 or 47 or 42 or 44 => measure + 0.05f,
            _ => measure
        };
        measure = SystemModel.Uid is 63 or 49 or 56 or 41 or 46 or 43 ? measure + 0.1f : measure;
        // Truncate is applied once, after every allowance has been added.
        return measure.Truncate();
    }
    /// <summary>
    /// This getter and the ones after it only convert to metres and truncate, with no allowances;
    /// null becomes 0.
    /// </summary>
    private float GetFixedHeight() => (LinearMeasure switch
    {
        LinearMeasure.MM => (FixedHeight ?? 0) * 0.001f,
        LinearMeasure.CM => (FixedHeight ?? 0) * 0.01f,
        _ => FixedHeight ?? 0
    }).Truncate();
    private float GetDoorWidth() => (LinearMeasure switch
    {
        LinearMeasure.MM => (DoorWidth ?? 0) * 0.001f,
        LinearMeasure.CM => (DoorWidth ?? 0) * 0.01f,
        _ => DoorWidth ?? 0
    }).Truncate();
    private float GetDoorHeight() => (LinearMeasure switch
    {
        LinearMeasure.MM => (DoorHeight ?? 0) * 0.001f,
        LinearMeasure.CM => (DoorHeight ?? 0) * 0.01f,
        _ => DoorHeight ?? 0
    }).Truncate();
    private float GetWidth() => (LinearMeasure switch
    {
        LinearMeasure.MM => (Width ?? 0) * 0.001f,
        LinearMeasure.CM => (Width ?? 0) * 0.01f,
        _ => Width ?? 0
    }).Truncate();
    private float GetHeight() => (LinearMeasure switch
    {
        LinearMeasure.MM => (Height ?? 0) * 0.001f,
        LinearMeasure.CM => (Height ?? 0) * 0.01f,
        _ => Height ?? 0
    }).Truncate();

    private float GetExtraWidth() => (LinearMeasure switch
    {
        LinearMeasure.MM => (ExtraWidth ?? 0) * 0.001f,
        LinearMeasure.CM => (ExtraWidth ?? 0) * 0.01f,
        _ => ExtraWidth ?? 0
    }).Truncate();
    private float GetExtraHeight() => (LinearMeasure switch
    {
        LinearMeasure.MM => (ExtraHeight ?? 0) * 0.001f,
        LinearMeasure.CM => (ExtraHeight ?? 0) * 0.01f,
        _ => ExtraHeight ?? 0
    }).Truncate();

    /// <summary>
    /// Shallow copy: reference-typed members such as SystemModel, GlassType, SystemModelImage and
    /// Disaggregated are shared with the copy, so a change made to them through one object shows in
    /// the other.
    /// </summary>
    public object Clone()
        => MemberwiseClone();

    /// <summary>
    /// Computes the unit price and the totals in stages. The base price comes from area (preciopie)
    /// and may be replaced by a kit price; then frosting (numeroPrecio), design (precio2), drilling
    /// and perforation (precio3) are added. Results go into Price, Subtotal, Total and possibly
    /// DrillingPrice, and nothing is returned. TemperedPrices must be non-null, as must
    /// FrostedGlasses when frosting is set and ExtraPrices when drilling is set, because
    /// FirstOrDefault throws on a null source. PriceWithKits may be null.
    /// </summary>
    public void GetPrice(IListService listService)
    {
        // Running base price: built from the tempered cost and the surcharge, then possibly
        // replaced by a kit price.
        float preciopie = 0;
        // A null kit list is treated as empty, so every kit lookup below then yields null.
        var priceWithKitsList = (listService.PriceWithKits ?? Array.Empty<PriceWithKit>()).ToList();
        // Only rows of Type 2 are considered. If none matches GlassSpecsId, a zero-priced row is
        // used and the tempered rate becomes 0.
        var price = listService.TemperedPrices.FirstOrDefault(i => i.GlassSpecsId == GlassSpecsId && i.Type == 2) ?? new TemperedPrice()
        {
            NormalPrice1 = 0,
            NormalPrice2 = 0,
            NormalPrice3 = 0
        };

        // A null value in the chosen column also falls back to 0.
        float temperado = (PriceType switch
        {
            0 => price.NormalPrice1,
            1 => price.NormalPrice3,
            2 => price.NormalPrice2,
            _ => default(float?)
        }) ?? 0;

        // Tempered cost: the area in square metres of each panel times the rate, summed per Index
        // layout. Index 1 prices one panel, taking the door or the fixed value wherever the raw
        // value is strictly larger, and otherwise the fixed size. For example, FixedWidth 100,
        // FixedHeight 190, DoorWidth 120 and DoorHeight 180 give 1.2 × 1.9 × rate. Index 8 doubles
        // the fixed area when both door getters are 0. With only a door height, Index 8 prices the
        // door as the fixed width less 0.1, times the door height.
        float preciopie2 = Index switch
        {
            1 => DoorWidth is not null || DoorHeight is not null
                ? DoorWidth is not null && DoorHeight is not null
                    ? DoorWidth > FixedWidth && DoorHeight > FixedHeight
                        ? GetDoorWidth() * GetDoorHeight() * temperado
                        : DoorWidth > FixedWidth && FixedHeight > DoorHeight
                            ? GetDoorWidth() * GetFixedHeight() * temperado
                            : FixedWidth > DoorWidth && DoorHeight > FixedHeight
                                ? GetFixedWidth() * GetDoorHeight() * temperado
                                : GetFixedWidth() * GetFixedHeight() * temperado
                    : DoorHeight is not null
                        ? DoorHeight > FixedHeight
                            ? GetFixedWidth() * GetDoorHeight() * temperado
                            : GetFixedWidth() * GetFixedHeight() * temperado
                        : DoorWidth > FixedWidth
                            ? GetDoorWidth() * GetFixedHeight() * temperado
                            : GetFixedWidth() * GetFixedHeight() * temperado
                : GetFixedWidth() * GetFixedHeight() * temperado,
            2 => GetFixedWidth() * GetFixedHeight() * temperado,
            3 => GetFixedWidth() * GetFixedHeight() * temperado + GetDoorHeight() * GetFixedHeight() * temperado,
            4 => GetFixedWidth() * GetFixedHeight() * temperado + GetWidth() * GetHeight() * temperado,
            5 => GetFixedWidth() * GetFixedHeight() * temperado + GetDoorWidth() * GetDoorHeight() * temperado,
            6 => GetFixedWidth() * GetFixedHeight() * temperado + GetDoorWidth() * GetDoorHeight() * temperado
                                                                + GetWidth() * GetHeight() * temperado,
            7 => GetFixedWidth() * GetFixedHeight() * temperado + GetDoorWidth() * GetDoorHeight() * temperado
                                                                + GetExtraWidth() * GetExtraHeight() * temperado
                                                                + GetWidth() * GetHeight() * temperado,
            8 => GetDoorWidth() == 0 && GetDoorHeight() == 0
                ? GetFixedWidth() * GetFixedHeight() * temperado * 2
                : GetDoorWidth() != 0 && GetDoorHeight() != 0
                    ? GetFixedWidth() * GetFixedHeight() * temperado + GetDoorWidth() * GetDoorHeight() * temperado
                    : GetDoorWidth() == 0 && GetDoorHeight() != 0
                        ? GetFixedWidth() * GetFixedHeight() * temperado + (GetFixedWidth() - 0.1f) * GetDoorHeight() * temperado
                        : GetDoorWidth() != 0 && GetDoorHeight() == 0
                            ? GetFixedWidth() * GetFixedHeight() * temperado + GetDoorWidth() * GetFixedHeight() * temperado
                            : 0,
            9 => GetFixedWidth() * GetFixedHeight() * temperado + GetDoorWidth() * GetFixedHeight() * temperado,
            _ => 0
        };

        // preciopie is still 0 here, so it now equals the tempered cost. The surcharge below is
        // added to it, and the kit branches may later replace it.
        preciopie = preciopie + preciopie2;

        // Writes each converted dimension, two partial products, the rate and the running base
        // price to standard output. Each getter is evaluated again, and none of this changes the
        // result.
        Console.WriteLine("fw" + GetFixedWidth());
        Console.WriteLine("fh" + GetFixedHeight());
        Console.WriteLine("dw" + GetDoorWidth());
        Console.WriteLine("dh" + GetDoorHeight());
        Console.WriteLine("ew" + GetExtraWidth());
        Console.WriteLine("eh" + GetExtraHeight());
        Console.WriteLine("w" + GetWidth());
        Console.WriteLine("h" + GetHeight());
        Console.WriteLine("sumaq" + GetFixedWidth() * GetFixedHeight() * temperado);
        Console.WriteLine("suma2" + GetDoorHeight() * GetFixedHeight() * temperado);
        Console.WriteLine("t" + temperado);
        Console.WriteLine("basep1 final" + preciopie);

        // Large-panel surcharge: 100 is added for each panel of the Index layout whose area in
        // square metres exceeds 4.5, and unlisted Index values give 0. Panels are derived from the
        // measures; Index 3, for example, splits the fixed width into a door part and the rest,
        // and halves marked × 2 count twice. Example for Index 2: fixed 2.5 × 2.0 = 5.0 adds 100
        // and door 0.8 × 1.9 = 1.52 adds 0, for a total of 100.
        float checkpreciopie2 = Index switch
        {
            1 => DoorWidth is not null || DoorHeight is not null
                ? FixedWidth > DoorWidth
                    ? FixedHeight > DoorHeight
                        ? (GetFixedWidth() * GetFixedHeight() > 4.5f ? 100 : 0)
                        : (GetFixedWidth() * GetDoorHeight() > 4.5f ? 100 : 0)
                    : FixedHeight > DoorHeight
                        ? (GetDoorWidth() * GetFixedHeight() > 4.5f ? 100 : 0)
                        : (GetDoorWidth() * GetDoorHeight() > 4.5f ? 100 : 0)
                : (GetFixedWidth() * GetFixedHeight() > 4.5f ? 100 : 0),
            2 => (GetFixedWidth() * GetFixedHeight() > 4.5f ? 100 : 0)
                 + (GetDoorWidth() * GetDoorHeight() > 4.5f ? 100 : 0),
            3 => (GetDoorWidth() * GetFixedHeight() > 4.5f ? 100 : 0)
                 + ((GetFixedWidth() - GetDoorWidth()) * GetFixedHeight() > 4.5f ? 100 : 0),
            4 => (GetFixedWidth() * GetFixedHeight() > 4.5f ? 100 : 0)
                 + (GetDoorWidth() * GetDoorHeight() > 4.5f ? 100 : 0)
                 + (GetWidth() * GetHeight() > 4.5f ? 100 : 0),
            5 => DoorHeight is null ? (((GetFixedWidth() - GetDoorWidth()) / 2 * GetFixedHeight() > 4.5f ? 100 : 0) * 2 + (GetDoorWidth() * GetFixedHeight() > 4.5f ? 100 : 0)) : ((GetFixedWidth() - GetDoorWidth() - GetDoorHeight()) * GetFixedHeight() > 4.5f ? 100 : 0) + (GetDoorWidth() * GetFixedHeight() > 4.5f ? 100 : 0) + (GetDoorHeight() * GetFixedHeight() > 4.5f ? 100 : 0),
            6 => (GetFixedWidth() * GetFixedHeight() > 4.5f ? 100 : 0)
              + (GetDoorWidth() * GetDoorHeight() > 4.5f ? 100 : 0)
              + (GetWidth() * GetHeight() > 4.5f ? 100 : 0)
              + (GetExtraWidth() * GetExtraHeight() > 4.5f ? 100 : 0),
            7 => ((GetFixedWidth() - GetDoorWidth()) * GetFixedHeight() > 4.5f ? 100 : 0)
              + (GetDoorWidth() * GetFixedHeight() > 4.5f ? 100 : 0)
              + ((GetWidth() - GetHeight()) * GetDoorHeight() > 4.5f ? 100 : 0)
              + (GetHeight() * GetDoorHeight() > 4.5f ? 100 : 0),
            8 => ((GetFixedWidth() - GetDoorWidth()) / 2 * GetFixedHeight() > 4.5f ? 100 : 0)
              * 2 + (GetDoorWidth() * GetFixedHeight() > 4.5f ? 100 : 0),
            9 => (GetFixedWidth() * (GetFixedHeight() - GetDoorWidth()) > 4.5f ? 100 : 0)
              + ((GetFixedWidth() / 2 * GetDoorWidth()) > 4.5f ? 100 : 0),
            10 => (((GetFixedWidth() - GetDoorWidth()) / 2 * GetFixedHeight() > 4.5f ? 100 : 0) * 2)
               + ((GetDoorWidth() / 2 * GetFixedHeight() > 4.5f ? 100 : 0)),
            11 => ((GetFixedWidth() - GetDoorWidth()) / 2 * GetFixedHeight() > 4.5f ? 100 : 0) * 2
               + (GetDoorWidth() * (GetFixedHeight() - GetDoorHeight()) > 4.5f ? 100 : 0)
               + (GetDoorWidth() * GetDoorHeight() > 4.5f ? 100 : 0),
            12 => ((GetFixedWidth() - GetDoorWidth()) / 2 * GetFixedHeight() > 4.5f ? 100 : 0) * 2
               + (GetDoorWidth() * (GetFixedHeight() - GetDoorHeight()) > 4.5f ? 100 : 0)
               + (GetDoorWidth() / 2 * GetDoorHeight() > 4.5f ? 100 : 0),
            13 => (GetFixedWidth() * (GetFixedHeight() - GetDoorWidth()) > 4.5f ? 100 : 0)
                + (GetFixedWidth() * GetDoorWidth() > 4.5f ? 100 : 0),
            14 => ((GetFixedWidth() - GetDoorWidth()) / 2 * GetFixedHeight() * 2 > 4.5f ? 100 : 0)
               + (GetDoorWidth() * GetFixedHeight() > 4.5f ? 100 : 0),
            15 => ((GetFixedWidth() / 2 * GetFixedHeight() > 4.5f ? 100 : 0) * 2),
            16 => (((GetFixedWidth() - GetDoorWidth()) * GetFixedHeight() > 4.5f ? 100 : 0) * 2) + ((GetDoorWidth() * GetFixedHeight() > 4.5f ? 100 : 0) * 2)
               ,
            17 => ((GetFixedWidth() / 2 * GetFixedHeight() > 4.5f ? 100 : 0) * 2),
            18 => (GetFixedWidth() / 2 * (GetFixedHeight() - GetDoorWidth()) > 4.5f ? 100 : 0)
               + (GetFixedWidth() / 2 * GetDoorWidth() > 4.5f ? 100 : 0)
               + (GetFixedWidth() / 2 * GetFixedHeight() > 4.5f ? 100 : 0),
            19 => (GetFixedWidth() / 2 * (GetFixedHeight() - GetDoorWidth()) > 4.5f ? 100 : 0) +
            ((GetFixedWidth() / 4 * GetFixedHeight() > 4.5f ? 100 : 0) * 2) +
            ((GetFixedWidth() / 4 * GetDoorWidth() > 4.5f ? 100 : 0) * 2),
            _ => 0
        };

        // The surcharge is folded into the base, so any kit price assigned below discards both the
        // tempered cost and the surcharge.
        preciopie = preciopie + checkpreciopie2;

        #region Colores

        // Kit pricing for thickness Id 2 with glass type 1 or 11 and a fitting set. It changes
        // preciopie only for the listed fitting keys and system branches, and then replaces it
        // outright. The Libra block further down needs thickness Id 4, so at most one of the two
        // blocks applies.
        if ((GlassType.Id == 1 || GlassType.Id == 11) && GlassSpecs?.Thickness.Id == 2 && GlassFitting != null)
        {
            // A null SystemModel, or a Type with no case, leaves preciopie unchanged.
            switch (SystemModel?.Type)
            {
                case SystemType.RioBravo:
                    {
                        // Vertical prices come from the fixed span and horizontal prices from the
                        // door span. The 04 variables take Glass1 from a row whose Height1 reaches
                        // the height. The 05 variables take Glass2 from a row where the height is
                        // above Height1 and at most Height2.
                        float? pvcTorinoVertical04 = null;
                        float? pvcTorinoVertical05 = null;
                        float? pvcTorinoHorizontal04 = null;
                        float? pvcTorinoHorizontal05 = null;
                        switch (GlassFitting.Key)
                        {
                            // Any fitting key not listed here leaves preciopie at its area-based
                            // value.
                            case "130200200SB":
                            case "130200200NE":
                            case "130200200CR":
                            case "130200200CH":
                            case "130200200BL":
                            case "130200150CR":
                            case "130185180SB":
                            case "130185180NE":
                            case "130185180CR":
                            case "130185180CH":
                            case "130185180BL":
                            case "130185150SB":
                            case "130185150NE":
                            case "130185150CR":
                            case "130185150CH":
                            case "130185150BL":
                            {
                                // Gap sales match FixedWidth between Width1 and Width2 inclusive,
                                // using the raw stored values rather than the metre getters.
                                if (SaleConcept == SaleConcept.GapMeasure)
                                {
                                    pvcTorinoVertical04 = priceWithKitsList.FirstOrDefault(i => i.SystemType == 0 &&
                                        i.Width1 <= FixedWidth && i.Width2 >= FixedWidth &&
                                        i.Height1 >= FixedHeight)?.Glass1;
                                    pvcTorinoVertical05 = priceWithKitsList.FirstOrDefault(i => i.SystemType == 0 &&
                                        i.Width1 <= FixedWidth && i.Width2 >= FixedWidth &&
                                        i.Height2 >= FixedHeight && i.Height1 < FixedHeight)?.Glass2;

                                    // Model 41 also prices a door span; every other model prices
                                    // the fixed span only.
                                    if (SystemModel.Uid == 41)
                                    {
                                        pvcTorinoHorizontal04 = priceWithKitsList.FirstOrDefault(i => i.SystemType == 0 &&
                                            i.Width1 <= DoorWidth && i.Width2 >= DoorWidth &&
                                            i.Height1 >= DoorHeight)?.Glass1;
                                        pvcTorinoHorizontal05 = priceWithKitsList.FirstOrDefault(i => i.SystemType == 0 &&
                                            i.Width1 <= DoorWidth && i.Width2 >= DoorWidth &&
                                            i.Height2 >= DoorHeight && i.Height1 < DoorHeight)?.Glass2;
                                    }
                                }
                                else
                                {

                                    // Non-gap sales price the combined fixed and door width
                                    // against the taller of the two heights. A null on either side
                                    // of the height comparison selects DoorHeight, and a null in a
                                    // width sum makes every range test false.
                                    var mayorHeightFixed = FixedHeight > DoorHeight ? FixedHeight : DoorHeight;
                                    // The same choice for the second span, from Height and
                                    // ExtraHeight; it is used only for model 41.
                                    var mayorHeightDoor = Height > ExtraHeight ? Height : ExtraHeight;

                                    pvcTorinoVertical04 = priceWithKitsList.FirstOrDefault(i => i.SystemType == 0 &&
                                        i.Width1 <= FixedWidth + DoorWidth && i.Width2 >= FixedWidth + DoorWidth &&
                                        i.Height1 >= mayorHeightFixed)?.Glass1;
                                    pvcTorinoVertical05 = priceWithKitsList.FirstOrDefault(i => i.SystemType == 0 &&
                                        i.Width1 <= FixedWidth + DoorWidth && i.Width2 >= FixedWidth + DoorWidth &&
                                        i.Height2 >= mayorHeightFixed && i.Height1 < mayorHeightFixed)?.Glass2;

                                    if (SystemModel.Uid == 41)
                                    {
                                        pvcTorinoHorizontal04 = priceWithKitsList.FirstOrDefault(i => i.SystemType == 0 &&
                                            i.Width1 <= Width + ExtraWidth && i.Width2 >= Width + ExtraWidth &&
                                            i.Height1 >= mayorHeightDoor)?.Glass1;
                                        pvcTorinoHorizontal05 = priceWithKitsList.FirstOrDefault(i => i.SystemType == 0 &&
                                            i.Width1 <= Width + ExtraWidth && i.Width2 >= Width + ExtraWidth &&
                                            i.Height2 >= mayorHeightDoor && i.Height1 < mayorHeightDoor)?.Glass2;
                                    }
                                }

                                // When both the 04 and 05 lookups for one span find a row, the
                                // result is 0. A single horizontal price is added to the vertical
                                // one; because + binds tighter than ??, the sum is null and
                                // becomes 0 when no vertical price was found. Example: vertical
                                // 1200 and horizontal 900 give 2100.
                                if (pvcTorinoVertical04 != null && pvcTorinoVertical05 != null)
                                    preciopie = 0;
                                else if (pvcTorinoHorizontal04 != null && pvcTorinoHorizontal05 != null)
                                    preciopie = 0;
                                else if (pvcTorinoHorizontal04 != null)
                                    preciopie = (pvcTorinoVertical04 ?? pvcTorinoVertical05) + pvcTorinoHorizontal04 ?? 0;
                                else if (pvcTorinoHorizontal05 != null)
                                    preciopie = (pvcTorinoVertical04 ?? pvcTorinoVertical05) + pvcTorinoHorizontal05 ?? 0;
                                else
                                    preciopie = pvcTorinoVertical04 ?? pvcTorinoVertical05 ?? 0;
                                break;
                            }
                        }
                        break;
                    }
                // Acuario applies only to glass type 1, so glass type 11 matches no case here and
                // keeps the area price.
                case SystemType.Acuario when GlassType.Id == 1:
                {
                    float? pvcAcuario04 = null;
                    float? pvcAcuario05 = null;

                    // Only these fitting keys get a kit price; others keep the area price.
                    switch (GlassFitting.Key)
                    {
                        case "150X200NM":
                        case "A150x200NEM":
                        case "A150x200NB":
                        case "A150xx200IS":
                        case "A150x200CHI":
                        case "A150x200B":
                        case "A200X200NR":
                        case "A200x200NO":
                        case "A200x200NM":
                        case "A200x200NEM":
                        case "A200x200IS":
                        case "A200x200CH":
                        case "A200x200CHI":
                        case "A200x200BB":
                        {
                            // Model 43 uses rows with SystemType 2 and TorinoType 5, and models 42
                            // and 44 use TorinoType 3 or 4. Any other Uid keeps the area price.
                            if (SystemModel.Uid == 43)
                            {
                                if (SaleConcept == SaleConcept.GapMeasure)
                                {
                                    // Gap sales for model 43 still price fixed plus door width
                                    // against the taller height, with Glass1 preferred over
                                    // Glass2.
                                    var mayorHeightFixed = (FixedHeight > DoorHeight) ? FixedHeight : DoorHeight;

                                    pvcAcuario04 = priceWithKitsList.FirstOrDefault(i =>
                                        i.SystemType == 2 && i.TorinoType == 5 && i.Width1 <= FixedWidth + DoorWidth && i.Width2 >= FixedWidth + DoorWidth && i.Height1 >= mayorHeightFixed)?.Glass1;
                                    pvcAcuario05 = priceWithKitsList.FirstOrDefault(i =>
                                        i.SystemType == 2 && i.TorinoType == 5 && i.Width1 <= FixedWidth + DoorWidth && i.Width2 >= FixedWidth + DoorWidth && i.Height2 >= mayorHeightFixed && i.Height1 < mayorHeightFixed)?.Glass2;

                                    // The first row that matches gives the price; with none it is 0.
                                    preciopie = pvcAcuario04 ?? pvcAcuario05 ?? 0;
                                }
                                else
                                {
                                    // Non-gap width is the sum of all four widths. If any of them
                                    // is null the sum is null, no row can match, and the price
                                    // becomes 0.
                                    var mayorvalue = FixedWidth + DoorWidth + Width + ExtraWidth;
                                    var mayorHeightFixed = (FixedHeight > DoorHeight) ? FixedHeight : DoorHeight;

                                    pvcAcuario04 = priceWithKitsList.FirstOrDefault(
                                        i => i.SystemType == 2 && i.TorinoType == 5
                                        && i.Width1 <= mayorvalue && i.Width2 >= mayorvalue
                                        && i.Height1 >= mayorHeightFixed)?.Glass1;
                                    pvcAcuario05 = priceWithKitsList.FirstOrDefault(
                                        i => i.SystemType == 2 && i.TorinoType == 5
                                        && i.Width1 <= mayorvalue && i.Width2 >= mayorvalue
                                        && i.Height2 >= mayorHeightFixed && i.Height1 < mayorHeightFixed)?.Glass2;

                                    // Exactly one match gives that price; both matches or none
                                    // give 0. Example: only Glass2 found at 1500 gives 1500.
                                    if (pvcAcuario04 != null && pvcAcuario05 != null)
                                        preciopie = 0;
                                    else if (pvcAcuario04 != null && pvcAcuario05 == null)
                                        preciopie = (float)pvcAcuario04;
                                    else if (pvcAcuario04 == null && pvcAcuario05 != null)
                                        preciopie = (float)pvcAcuario05;
                                    else
                                        preciopie = 0;
                                }
                            }
                            else if (SystemModel.Uid is 42 or 44)
                            {
                                float? pvcLibra04 = null;
                                float? pvcLibra05 = null;

                                // Gap sales use the fixed panel alone; other sales use fixed plus
                                // door width against the taller height.
                                if (SaleConcept == SaleConcept.GapMeasure)
                                {
                                    pvcLibra04 = priceWithKitsList.FirstOrDefault(i =>
                                        i.SystemType == 2 && i.TorinoType is 3 or 4 &&
                                        i.Width1 <= FixedWidth && i.Width2 >= FixedWidth &&
                                        i.Height1 >= FixedHeight)?.Glass1;
                                    pvcLibra05 = priceWithKitsList.FirstOrDefault(i =>
                                        i.SystemType == 2 && i.TorinoType is 3 or 4 &&
                                        i.Width1 <= FixedWidth && i.Width2 >= FixedWidth &&
                                        i.Height2 >= FixedHeight && i.Height1 < FixedHeight)?.Glass2;
                                }
                                else
                                {
                                    var mayorHeightFixed = FixedHeight > DoorHeight ? FixedHeight : DoorHeight;

                                    pvcLibra04 = priceWithKitsList.FirstOrDefault(i =>
                                        i.SystemType == 2 && i.TorinoType is 3 or 4 &&
                                        i.Width1 <= (FixedWidth + DoorWidth) && i.Width2 >= (FixedWidth + DoorWidth) &&
                                        i.Height1 >= mayorHeightFixed)?.Glass1;
                                    pvcLibra05 = priceWithKitsList.FirstOrDefault(i =>
                                        i.SystemType == 2 && i.TorinoType is 3 or 4 &&
                                        i.Width1 <= (FixedWidth + DoorWidth) && i.Width2 >= (FixedWidth + DoorWidth) &&
                                        i.Height2 >= mayorHeightFixed && i.Height1 < mayorHeightFixed)?.Glass2;
                                }

                                // Glass1 wins over Glass2, and finding neither gives 0, which
                                // drops the area price.
                                preciopie = pvcLibra04 ?? pvcLibra05 ?? 0;
                            }
                            break;
                        }

                    }

                    break;
                }
            }
        }

        // Libra kit pricing needs glass type 1, thickness Id 4, a fitting and a Libra system.
        // SystemModel must be non-null to reach the Type test.
        if (GlassType.Id == 1 && GlassSpecs?.Thickness.Id == 4 && GlassFitting != null &&
            SystemModel.Type == SystemType.Libra)
        {
            // Same vertical and horizontal naming as in the thickness 2 branch.
            float? pvcTorinoVertical04 = null;
            float? pvcTorinoHorizontal04 = null;
            float? pvcTorinoVertical05 = null;
            float? pvcTorinoHorizontal05 = null;

            // Only these fitting keys combined with models 45, 46 or 47 get a kit price; anything
            // else keeps preciopie.
            switch (GlassFitting.Key)
            {
                case "A200X200NR":
                case "L200X200NO":
                case "L200x200NB":
                case "L200x200IS":
                case "L200x200H":
                case "L200x200B":
                case "L200x200N":
                {
                    switch (SystemModel.Uid)
                    {
                        // For models 45 and 47, gap sales use the fixed panel alone, and other
                        // sales use fixed plus door width. If no row matches, the price is 0.
                        case 45:
                        case 47:
                        {
                            if (SaleConcept == SaleConcept.GapMeasure)
                            {
                                pvcTorinoVertical04 = priceWithKitsList.FirstOrDefault(i =>
                                    i.SystemType == 1 && i.TorinoType == 2 && i.Width1 <= FixedWidth &&
                                    i.Width2 >= FixedWidth && i.Height1 >= FixedHeight)?.Glass1;
                                pvcTorinoVertical05 = priceWithKitsList.FirstOrDefault(i =>
                                    i.SystemType == 1 && i.TorinoType == 2 && i.Width1 <= FixedWidth &&
                                    i.Width2 >= FixedWidth && i.Height2 >= FixedHeight && i.Height1 < FixedHeight)?.Glass2;
                            }
                            else
                            {

                                var mayorHeightFixed = (FixedHeight > DoorHeight) ? FixedHeight : DoorHeight;

                                pvcTorinoVertical04 = priceWithKitsList.FirstOrDefault(i =>
                                    i.SystemType == 1 && i.TorinoType == 2 && i.Width1 <= FixedWidth + DoorWidth &&
                                    i.Width2 >= FixedWidth + DoorWidth && i.Height1 >= mayorHeightFixed)?.Glass1;
                                pvcTorinoVertical05 = priceWithKitsList.FirstOrDefault(i =>
                                    i.SystemType == 1 && i.TorinoType == 2 && i.Width1 <= FixedWidth + DoorWidth &&
                                    i.Width2 >= FixedWidth + DoorWidth && i.Height2 >= mayorHeightFixed && i.Height1 < mayorHeightFixed)?.Glass2;
                            }

                            preciopie = pvcTorinoVertical04 ?? pvcTorinoVertical05 ?? 0;
                            break;
                        }
                        // Model 46 gap sales price fixed plus door width against the taller
                        // height. Other sales also price a second span, Width plus ExtraWidth
                        // against the taller of Height and ExtraHeight, and combine the two with
                        // the same rules as the SystemType.RioBravo branch.
                        case 46:
                            {
                                if (SaleConcept == SaleConcept.GapMeasure)
                                {
                                    var mayorHeightFixed = FixedHeight > DoorHeight ? FixedHeight : DoorHeight;

                                    pvcTorinoVertical04 = priceWithKitsList.FirstOrDefault(i =>
                                        i.SystemType == 1 && i.TorinoType == 2 && i.Width1 <= FixedWidth + DoorWidth &&
                                        i.Width2 >= FixedWidth + DoorWidth && i.Height1 >= mayorHeightFixed)?.Glass1;
                                    pvcTorinoVertical05 = priceWithKitsList.FirstOrDefault(i =>
                                        i.SystemType == 1 && i.TorinoType == 2 &&
                                        i.Width1 <= FixedWidth + DoorWidth && i.Width2 >= FixedWidth + DoorWidth && i.Height2 >= mayorHeightFixed && i.Height1 < mayorHeightFixed)?.Glass2;

                                    preciopie = pvcTorinoVertical04 ?? pvcTorinoVertical05 ?? 0;
                                }
                                else
                                {
                                    var mayorHeightFixed1 = FixedHeight > DoorHeight ? FixedHeight : DoorHeight;
                                    var mayorHeightDoor = Height > ExtraHeight ? Height : ExtraHeight;
                                    pvcTorinoVertical04 = priceWithKitsList.FirstOrDefault(i =>
                                        i.SystemType == 1 && i.TorinoType == 2 && i.Width1 <= FixedWidth + DoorWidth &&
                                        i.Width2 >= FixedWidth + DoorWidth && i.Height1 >=
                                        mayorHeightFixed1)?.Glass1;
                                    pvcTorinoVertical05 = priceWithKitsList.FirstOrDefault(i =>
                                        i.SystemType == 1 && i.TorinoType == 2 && i.Width1 <= FixedWidth + DoorWidth &&
                                        i.Width2 >= FixedWidth + DoorWidth && i.Height2 >= mayorHeightFixed1 && i.Height1 < mayorHeightFixed1)?.Glass2;
                                    pvcTorinoHorizontal04 = priceWithKitsList.FirstOrDefault(i =>
                                            i.SystemType == 1 && i.TorinoType == 2
                                            && i.Width1 <= Width + ExtraWidth
                                            && i.Width2 >= Width + ExtraWidth
                                            && i.Height1 >= mayorHeightDoor)?.Glass1;
                                    pvcTorinoHorizontal05 = priceWithKitsList.FirstOrDefault(i =>
                                            i.SystemType == 1 && i.TorinoType == 2
                                                && i.Width1 <= Width + ExtraWidth
                                                && i.Width2 >= Width + ExtraWidth
                                                && i.Height2 >= mayorHeightDoor
                                                && i.Height1 < mayorHeightDoor)?.Glass2;

                                    if (pvcTorinoVertical04 != null && pvcTorinoVertical05 != null)
                                        preciopie = 0;
                                    else if (pvcTorinoHorizontal04 != null && pvcTorinoHorizontal05 != null)
                                        preciopie = 0;
                                    else if (pvcTorinoHorizontal04 != null)
                                        preciopie = (pvcTorinoVertical04 ?? pvcTorinoVertical05) + pvcTorinoHorizontal04 ?? 0;
                                    else if (pvcTorinoHorizontal05 != null)
                                        preciopie = (pvcTorinoVertical04 ?? pvcTorinoVertical05) + pvcTorinoHorizontal05 ?? 0;
                                    else
                                        preciopie = pvcTorinoVertical04 ?? pvcTorinoVertical05 ?? 0;
                                }
                                break;
                            }
                    }
                    break;
                }
            }
        }
        #endregion

        // Frosting cost. It stays 0 unless both frosting fields are set and the model Uid belongs
        // to one of the groups below.
        float numeroPrecio = 0;

        if (FrostedGlassType != null && FrostedGlassSide != null)
        {
            // An unknown frosting type yields a rate of 0, so every formula below then gives 0.
            var _priceList = listService.FrostedGlasses.FirstOrDefault(i => i.Id == FrostedGlassType)?.Price;
            float _price = _priceList ?? 0;

            // Gap and non-gap sales share the first group's rule. In the other groups, non-gap
            // sales also add the door panel and, for some models, the Width × Height and extra
            // panels.
            if (SaleConcept == SaleConcept.GapMeasure)
            {
                switch (SystemModel.Uid)
                {
                    case 6:
                    case 7:
                    case 8:
                    case 21:
                    case 22:
                    case 23:
                    case 32:
                    case 38:
                    case 39:
                    case 54:
                    case 57:
                    case 59:
                    case 60:
                    case 61:
                    case 65:
                    case 66:
                        {
                            // Frosts one panel sized by whichever of door or fixed is strictly
                            // larger in each raw dimension; break leaves the switch as soon as a
                            // rule matches. Example: FixedWidth 100, FixedHeight 190, DoorWidth 80
                            // and DoorHeight 200 give GetFixedWidth() × 2.0 × rate.
                            if (FixedWidth > DoorWidth && FixedHeight > DoorHeight)
                            {
                                numeroPrecio = GetFixedWidth() * GetFixedHeight() * _price;
                                break;
                            }

                            if (FixedWidth > DoorWidth && DoorHeight > FixedHeight)
                            {
                                numeroPrecio = GetFixedWidth() * GetDoorHeight() * _price;
                                break;
                            }

                            if (DoorWidth > FixedWidth && FixedHeight > DoorHeight)
                            {
                                numeroPrecio = GetDoorWidth() * GetFixedHeight() * _price;
                                break;
                            }

                            if (DoorWidth > FixedWidth && DoorHeight > FixedHeight)
                            {
                                numeroPrecio = GetDoorWidth() * GetDoorHeight() * _price;
                                break;
                            }

                            numeroPrecio = GetFixedWidth() * GetFixedHeight() * _price;
                            break;
                        }
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                    case 16:
                    case 17:
                    case 24:
                    case 25:
                    case 26:
                    case 27:
                    case 28:
                    case 29:
                    case 30:
                    case 31:
                    case 33:
                    case 34:
                    case 35:
                    case 36:
                    case 37:
                    case 40:
                    case 42:
                    case 44:
                    case 45:
                    case 47:
                    case 48:
                    case 51:
                    case 52:
                    case 53:
                    case 55:
                    case 58:
                    case 62:
                    case 63:
                    case 64:
                        {
                            numeroPrecio = GetFixedWidth() * GetFixedHeight() * _price;
                            break;
                        }
                    case 18:
                    case 19:
                    case 50:
                    case 56:
                        {
                            // Prices the fixed and door widths side by side at the fixed height.
                            numeroPrecio = (GetFixedWidth() + GetDoorWidth()) * GetFixedHeight() * _price;
                            break;
                        }
                    case 20:
                    case 41:
                    case 43:
                    case 46:
                    case 49:
                        {
                            // Without a door height the fixed area is counted twice; with one, the
                            // Width × Height panel is added instead.
                            numeroPrecio = DoorHeight is null ? GetFixedWidth() * GetFixedHeight() * _price * 2 : GetFixedWidth() * GetFixedHeight() * _price + GetWidth() * GetHeight() * _price;
                            break;
                        }
                }
            }
            else
            {
                // Group membership differs from the gap case as well as the formulas, and a Uid
                // missing from every group leaves numeroPrecio at 0.
                switch (SystemModel.Uid)
                {
                    case 6:
                    case 7:
                    case 8:
                    case 21:
                    case 22:
                    case 23:
                    case 32:
                    case 38:
                    case 39:
                    case 54:
                    case 57:
                    case 59:
                    case 60:
                    case 61:
                    case 65:
                    case 66:
                    {
                        if (FixedWidth > DoorWidth && FixedHeight > DoorHeight)
                        {
                            numeroPrecio = GetFixedWidth() * GetFixedHeight() * _price;
                            break;
                        }

                        if (FixedWidth > DoorWidth && DoorHeight > FixedHeight)
                        {
                            numeroPrecio = GetFixedWidth() * GetDoorHeight() * _price;
                            break;
                        }

                        if (DoorWidth > FixedWidth && FixedHeight > DoorHeight)
                        {
                            numeroPrecio = GetDoorWidth() * GetFixedHeight() * _price;
                            break;
                        }

                        if (DoorWidth > FixedWidth && DoorHeight > FixedHeight)
                        {
                            numeroPrecio = GetDoorWidth() * GetDoorHeight() * _price;
                            break;
                        }

                        numeroPrecio = GetFixedWidth() * GetFixedHeight() * _price;
                        break;
                    }
                    case 9:
                    case 10:
                    case 11:
                    case 24:
                    case 25:
                    case 28:
                    case 29:
                    case 30:
                    case 31:
                    case 34:
                    case 36:
                    case 37:
                    case 40:
                    case 42:
                    case 44:
                    case 45:
                    case 47:
                    case 48:
                    case 51:
                    case 52:
                    case 53:
                    case 55:
                    case 58:
                    case 63:
                    {
                        // Fixed panel plus door panel, each at its own width and height.
                        numeroPrecio = GetFixedWidth() * GetFixedHeight() * _price + GetDoorWidth() * GetDoorHeight() * _price;
                        break;
                    }
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                    case 16:
                    case 17:
                    case 18:
                    case 19:
                    case 26:
                    case 27:
                    case 33:
                    case 35:
                    case 50:
                    case 56:
                    case 62:
                    case 64:
                    {
                        // Adds a third panel from Width and Height.
                        numeroPrecio = GetFixedWidth() * GetFixedHeight() * _price + GetDoorWidth() * GetDoorHeight() * _price + GetWidth() * GetHeight() * _price;
                        break;
                    }
                    case 20:
                    case 41:
                    case 43:
                    case 46:
                    case 49:
                    {
                        // Adds a fourth panel from ExtraWidth and ExtraHeight.
                        numeroPrecio = GetFixedWidth() * GetFixedHeight() * _price + GetDoorWidth() * GetDoorHeight() * _price + GetWidth() * GetHeight() * _price + GetExtraWidth() * GetExtraHeight() * _price;
                        break;
                    }
                }
            }
        }

        float precio2, precio3;
        // When both design prices are set MeterDesignPrice wins, when only TotalDesignPrice is set
        // it is used, and when neither is set the amount is 0.
        precio2 = MeterDesignPrice is not null || TotalDesignPrice is not null ?
                MeterDesignPrice is null && TotalDesignPrice is not null ?
                    TotalDesignPrice.GetValueOrDefault()
                    : MeterDesignPrice.GetValueOrDefault()
                : 0;


        // Drilling type 2, or an unset type or count, skips the recalculation and leaves
        // DrillingPrice as it was; a null value counts as 0 in the sum below.
        if (DrillingType is not null && DrillingNumber is not null && DrillingType != 2)
        {
            // No ExtraPrice row for the type, or a null DrillingPrice on that row, gives a unit
            // price of 0.
            var drillingPrice = (listService.ExtraPrices.FirstOrDefault(i => i.DrillingType == DrillingType)
                                 ?? new ExtraPrice()
                                 {
                                     DrillingPrice = 0
                                 }).DrillingPrice
                                ?? 0;

            // Stored back on the model; for example, 3 holes at 25 each give 75.
            DrillingPrice = drillingPrice * (DrillingNumber ?? default);
        }



        precio3 = PerforationPrice ?? 0;

        // All parts are summed and rounded up to a whole number before the step to multiples of 5.
        var precioRedondeado = (float)Math.Ceiling(numeroPrecio + precio2 + (DrillingPrice ?? 0) + precio3 + preciopie);
        // Rounds up to the next multiple of 5: a remainder r from 1 to 5 adds 5 − r, a remainder
        // from 6 to 9 adds 10 − r, and 0 adds nothing. Examples: 1231 becomes 1235, 1235 stays
        // 1235, and 1237 becomes 1240.
        var residuo = precioRedondeado % 10f;
        Price = precioRedondeado + (residuo == 0
                                      ? 0
                                      : residuo <= 5
                                          ? 5
                                          : 10) - residuo;

        // Per-unit Price times Quantity; a null Quantity gives 0.
        Subtotal = Price * (Quantity ?? 0);

        // Total is Subtotal plus Adjustments, with null adjustments counted as 0.
        Total = Subtotal + (Adjustments ?? 0);
    }
}
