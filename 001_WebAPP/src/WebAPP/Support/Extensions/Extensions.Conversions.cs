/*
 * Extension methods that turn domain values into display strings, routes, numbers and enum values
 * for the web app. Entity helpers clear foreign keys whose related record is inactive or missing.
 * String helpers format floats and currency in the current culture, and numeric helpers cut
 * decimals to two places or round half-fractions up. The order helpers all read through the first
 * entry of a ProcessOrder's Orders list, so that list must be non-empty before any of them is
 * called. Sale-concept predicates decide which options apply to each kind of sale, and the canvas
 * helper picks a drawing context from a component's type, position and base plus the system's type
 * and subtype.
 */
using System.Collections;
using System.Globalization;
using Data.Models;
using Data.Models.Base;
using Data.Support.Enums;
using Data.Support.Systems;
using Havit.Blazor.Components.Web.Bootstrap;
using WebApp.Localization.Di;
using WebApp.Models;
using WebApp.Services.List;
using WebApp.Support.Enums;
using FrostedGlass = Data.Models.FrostedGlass;
using LineBreak = WebApp.Support.Enums.LineBreak;
using SaleConcept = WebApp.Support.Enums.SaleConcept;
using ServiceType = WebApp.Support.Enums.ServiceType;
using ProcessOrder = WebApp.Models.ProcessOrder;

namespace WebApp.Support.Extensions;

public static partial class Extensions
{
    #region null

    /// <summary>
    /// Mutates the passed entity in place and returns it. For each listed entity type, every
    /// foreign-key id whose navigation property is null or not active is set back to its default.
    /// Because a null navigation also clears the id, the navigations must be loaded before the
    /// call, or the ids are reset even when the related record is active.
    /// </summary>
    public static TItem InactiveForeignKey<TItem>(this TItem value)
    {
        switch (value)
        {
            case GlassFitting glassFitting:
                // The `?.IsActive != true` test holds both when the brand is inactive and when
                // GlassFittingBrand is null.
                if (glassFitting.GlassFittingBrand?.IsActive != true) glassFitting.GlassFittingBrandId = default;

                return (TItem)Convert.ChangeType(glassFitting, typeof(TItem));
            case GlassFittingPrice glassFittingPrice:
                if (glassFittingPrice.GlassFitting?.IsActive != true) glassFittingPrice.GlassFittingId = default;
                if (glassFittingPrice.Supplier?.IsActive != true) glassFittingPrice.SupplierId = default;

                return (TItem)Convert.ChangeType(glassFittingPrice, typeof(TItem));
            case GlassSheet glassSheet:
                if (glassSheet.GlassType?.IsActive != true) glassSheet.GlassTypeId = default;
                if (glassSheet.Thickness?.IsActive != true) glassSheet.ThicknessId = default;

                return (TItem)Convert.ChangeType(glassSheet, typeof(TItem));
            case Payroll payroll:
                if (payroll.Employee?.IsActive != true) payroll.EmployeeId = default;
                if (payroll.PayrollPeriod?.IsActive != true) payroll.PayrollPeriodId = default;

                return (TItem)Convert.ChangeType(payroll, typeof(TItem));
            case TemperedPrice temperedPrice:
                if (temperedPrice.GlassSpecs?.IsActive != true) temperedPrice.GlassSpecsId = default;
                // The thickness id lives on the nested GlassSpecs, so it is reset only when
                // GlassSpecs itself is present. A missing GlassSpecs is already covered by the
                // GlassSpecsId reset above.
                if (temperedPrice.GlassSpecs is not null && temperedPrice.GlassSpecs.Thickness?.IsActive != true) temperedPrice.GlassSpecs.ThicknessId = default;

                return (TItem)Convert.ChangeType(temperedPrice, typeof(TItem));
            // Any type not listed is returned as given, with no change.
            default:
                return value;
        }
    }

    #endregion

    #region string

    public static string ToUrl(this NavigationPath navigationPath, string? redirect = null)
    {
        // Maps each navigation target to its app-relative route under "/v/". Only AuthSignIn uses
        // redirect, appending it as a redirectUri query value exactly as passed, with no escaping
        // here. A value with no arm throws ArgumentOutOfRangeException.
        return navigationPath switch
        {
            NavigationPath.Root => "/v/",
            NavigationPath.AuthSignIn => "/v/auth/sign-in" + (redirect is not null ? $"?redirectUri={redirect}" : string.Empty),
            NavigationPath.DirectoryCustomers => "/v/directory/customers",
            NavigationPath.DirectoryEmployees => "/v/directory/employees",
            NavigationPath.DirectorySuppliers => "/v/directory/suppliers",
            NavigationPath.DirectoryUsers => "/v/directory/users",
            NavigationPath.Discount => "/v/price/discount",
            NavigationPath.InventoryGlassFittings => "/v/inventory/glass-fittings",
            NavigationPath.InventoryGlassFittingBrands => "/v/inventory/glass-fitting-brands",
            NavigationPath.InventoryGlassSheets => "/v/inventory/glass-sheets",
            NavigationPath.InventoryMissingGlassFittings => "/v/inventory/missing-glass-fittings",
            NavigationPath.MeasuresDisaggregated => "/v/measure/disaggregated",
            NavigationPath.OrderGlassFittings => "/v/order/glass-fittings",
            NavigationPath.OrderProcess => "/v/order/process",
            NavigationPath.Payroll => "/v/payroll",
            NavigationPath.PriceCutToSize => "/v/price/cut-to-size",
            NavigationPath.PriceFinishes => "/v/price/finishes",
            NavigationPath.PriceFrostedGlasses => "/v/price/frosted-glasses",
            NavigationPath.PriceGlassFitting => "/v/price/glass-fittings",
            NavigationPath.PriceTempered => "/v/price/tempered",
            NavigationPath.ReportCustomers => "/v/report/customers",
            NavigationPath.ReportGlassFittings => "/v/report/glass-fittings",
            NavigationPath.ReportProcessErrors => "/v/report/process-errors",
            NavigationPath.SaleAll => "/v/sale/all",
            NavigationPath.SaleControl => "/v/sale/control",
            NavigationPath.SaleViewer => "/v/sale/viewer",
            NavigationPath.Statement => "/v/statement",
            NavigationPath.StatementIncomeStatement => "/v/statement/income-statement",
            _ => throw new ArgumentOutOfRangeException(nameof(navigationPath), navigationPath, null)
        };
    }

    #endregion

    #region Fractionary

    /// <summary>
    /// Null becomes an empty string; otherwise the float overload decides the format.
    /// </summary>
    public static string Formatted(this float? value) => value is not null ? value.Value.Formatted() : "";

    public static string Formatted(this float value)
    {
        // Whole numbers print with no decimals and anything else with two, in the current culture:
        // 3f gives "3" and 3.5f gives "3.50". The threshold is far below the smallest nonzero
        // float, so in effect only an exact zero remainder counts as whole. The remainder keeps
        // the sign of value, hence Math.Abs.
        return Math.Abs(value % 1) <= 4.94e-322 ? $"{value:0}" : $"{value:0.00}";
    }

    #endregion Fractionary

    #region Currency

    /// <summary>
    /// With a localizer, null prints the shared "Not_Applicable" text; without one, it prints a
    /// zero amount in currency format. canBeNegative is forwarded as the non-null overload's
    /// hasNegative flag.
    /// </summary>
    public static string ToCurrency(this float? value, ILocalizer? localizer = null, bool canBeNegative = false)
    {
        return value is not null ? value.Value.ToCurrency(localizer, canBeNegative) : localizer is not null ? localizer.Shared["Not_Applicable"] : ((float)0).ToCurrency();
    }

    public static string ToCurrency(this float value, ILocalizer? localizer = null, bool hasNegative = false)
    {
        // Zero and positive amounts always use the current culture's "C" format. A negative amount
        // is also formatted when hasNegative is true. When the flag is false, a negative becomes
        // "Not_Applicable" if a localizer is given and is still formatted without one, so hiding
        // negatives needs both a false flag and a localizer. Example: -5 with hasNegative false
        // and a localizer gives the localized text.
        return value >= 0 ? value.ToString("C", CultureInfo.CurrentCulture) : hasNegative ? value.ToString("C", CultureInfo.CurrentCulture) : localizer is not null ? localizer.Shared["Not_Applicable"] : value.ToString("C", CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// Same null handling as the float version; the zero fallback goes through the float overload,
    /// which gives the same text for zero.
    /// </summary>
    public static string ToCurrency(this decimal? value, ILocalizer? localizer = null, bool canBeNegative = false)
    {
        return value is not null ? value.Value.ToCurrency(localizer, canBeNegative) : localizer is not null ? localizer.Shared["Not_Applicable"] : ((float)0).ToCurrency();
    }

    /// <summary>
    /// Mirrors the float overload rule for rule on decimal values, so decimal amounts are formatted
    /// without a float conversion.
    /// </summary>
    public static string ToCurrency(this decimal value, ILocalizer? localizer = null, bool hasNegative = false)
    {
        return value >= 0 ? value.ToString("C", CultureInfo.CurrentCulture) : hasNegative ? value.ToString("C", CultureInfo.CurrentCulture) : localizer is not null ? localizer.Shared["Not_Applicable"] : value.ToString("C", CultureInfo.CurrentCulture);
    }

    #endregion Currency

    #region Truncate

    /// <summary>
    /// Lower-cases with the current culture's rules only when apply is true; otherwise the string
    /// is returned untouched, so callers can switch casing with a flag.
    /// </summary>
    public static string ToLower(this string value, bool apply)
    {
        return !apply ? value : value.ToLower();
    }

    public static float Truncate(this float value)
    {
        return value;
    }

    #endregion Truncate

    #region Decimal

    /// <summary>
    /// A null float gives 0, not null, so after conversion a missing value can no longer be told
    /// apart from a real zero.
    /// </summary>
    public static decimal Decimal(this float? value)
    {
        return value is not null ? value.Value.Decimal() : 0;
    }

    public static decimal Decimal(this float value)
    {
        return Convert.ToDecimal(value);
    }

    #endregion Decimal

    #region Float

    /// <summary>
    /// Cuts toward zero at two decimals on the exact decimal before casting. For example, 12.349m
    /// becomes 1234.9, is truncated to 1234 and ends as 12.34f, while -1.239m gives -1.23. The
    /// final float may not hold the two-place value exactly.
    /// </summary>
    public static float Float(this decimal value)
    {
        return (float)(float)Math.Truncate(100 * value) / 100;
    }

    #endregion

    #region Truncate

    /// <summary>
    /// Same two-place cut toward zero, but kept as a decimal so the result is exact: 7.899m gives
    /// 7.89 and -7.899m gives -7.89. No rounding ever happens.
    /// </summary>
    public static decimal Truncate(this decimal value)
    {
        return Math.Truncate(100 * value) / 100;
    }

    #endregion Truncate

    #region NewSize

    /// <summary>
    /// Rounds a size up to the next whole number when its fractional part is at least one half;
    /// otherwise it returns the value unchanged, fraction included.
    /// </summary>
    public static decimal NewSize(this decimal value)
    {
        // decimal.Remainder keeps the sign of value, so a negative value gives a d1 that is never
        // at least one half; negative sizes therefore always come back unchanged.
        decimal d1 = decimal.Remainder(value, 1);
        // The constructed decimal has digit 5 and scale 1, i.e. 0.5. For 2.7, d1 is 0.7, so d2 is
        // 3.7.
        decimal d2 = value + (d1 >= new decimal(5, 0, 0, false, 1) ? 1 : 0);
        // In that example, 3.7 minus 0.7 gives 3.0. For 2.3, d1 is 0.3 and the original 2.3 is
        // returned; exactly 2.5 gives 3.0.
        return d1 < new decimal(5, 0, 0, false, 1) ? d2 : d2 - d1;
    }

    #endregion NewSize

    #region FrostedGlass?

    /// <summary>
    /// Returns the display text for one field of the order's first entry, chosen by a fixed
    /// selector key. A null order gives an empty string, and an unknown key throws
    /// ArgumentOutOfRangeException. An order with a null or empty Orders list throws
    /// InvalidOperationException through FirstOrder.
    /// </summary>
    public static string Selector(this ProcessOrder? value, string selector, ILocalizer localizer, ListService? listService = null)
    {
        if (value is null) return string.Empty;

        // Without a list service, the frosted-glass lookup searches an empty list.
        string? result = selector switch
        {
            "quantity" => value.FirstOrder().Quantity.ToString(),
            "seamed-edge" => value.FirstOrder().SeamedEdge(localizer),
            "frosted-glass" => value.FirstOrder().FrostedGlass(localizer, listService?.FrostedGlasses ?? Array.Empty<FrostedGlass>()),
            "glass-design" => value.FirstOrder().GlassDesign(localizer),
            "drilling" => value.FirstOrder().Drilling(localizer),
            "perforation" => value.FirstOrder().Perforation(localizer),
            _ => throw new ArgumentOutOfRangeException(nameof(selector), selector, null)
        };

        // Both a null and an empty field value fall back to the localized "Not_Applicable", so a
        // present order never shows a blank.
        return string.IsNullOrEmpty(result) ? localizer.Shared["Not_Applicable"] : result;
    }

    /// <summary>
    /// Expects a non-null value: the null-forgiving operator only silences the compiler, so a null
    /// order raises NullReferenceException. A null or empty Orders list throws
    /// InvalidOperationException instead of returning null.
    /// </summary>
    public static IOrderModel FirstOrder(this ProcessOrder? value)
    {
        return value!.Orders?.FirstOrDefault() ?? throw new InvalidOperationException("Order list is not initialized");
    }

    /// <summary>
    /// Gives null when the first entry is not an OrderMeasure, but still throws when there is no
    /// first entry.
    /// </summary>
    public static OrderMeasure? FirstMeasureOrder(this ProcessOrder? value)
    {
        return value.FirstOrder() as OrderMeasure;
    }

    /// <summary>
    /// Turns both a null order and a first entry that is not a measure into
    /// InvalidOperationException, so the result is never null.
    /// </summary>
    public static OrderMeasure ToMeasureModel(this ProcessOrder? value)
    {
        if (value is null) throw new InvalidOperationException();
        return value.FirstMeasureOrder() ?? throw new InvalidOperationException();
    }

    /// <summary>
    /// Reads the concept of the first measure entry and converts it through To, with the same
    /// exceptions as ToMeasureModel.
    /// </summary>
    public static SaleConcept ToSaleConcept(this ProcessOrder? value)
    {
        if (value is null) throw new InvalidOperationException();
        return (value.FirstMeasureOrder() ?? throw new InvalidOperationException()).Concept.To<SaleConcept>();
    }

    /// <summary>
    /// Despite the nullable return type, the result is always true or false, because ToSaleConcept
    /// throws rather than yielding nothing.
    /// </summary>
    public static bool? IsFinishedMeasure(this ProcessOrder? value)
    {
        return value.ToSaleConcept() == SaleConcept.FinishedMeasure;
    }

    /// <summary>
    /// Pairs each of the eight measure fields with a fixed key from 0 to 7, in the order fixed,
    /// door, main, extra, with width before height. Consumers can find a field by its key, and null
    /// fields are kept as null values rather than dropped.
    /// </summary>
    public static IEnumerable<KeyValuePair<int, float?>> OrderMeasures(this ProcessOrder? value)
    {
        OrderMeasure measure = value.FirstMeasureOrder() ?? throw new InvalidOperationException();

        return new List<KeyValuePair<int, float?>>
        {
            new(0, measure.FixedWidth),
            new(1, measure.FixedHeight),
            new(2, measure.DoorWidth),
            new(3, measure.DoorHeight),
            new(4, measure.Width),
            new(5, measure.Height),
            new(6, measure.ExtraWidth),
            new(7, measure.ExtraHeight)
        };
    }

    /// <summary>
    /// Builds a short code from a one-letter group and the id: every glass-cutting concept maps to
    /// "A", glass sheets to "B", both measure concepts to "C" and glass fittings to "D".
    /// GlassFitting with id 12 gives "D-12". Any concept outside the list throws.
    /// </summary>
    private static string ToBaseConcept(this SaleConcept value, int id)
    {
        string concept = value switch
        {
            SaleConcept.CutToSize => "A",
            SaleConcept.FlatEdgeTempered => "A",
            SaleConcept.SeamedEdgeTempered => "A",
            SaleConcept.TemplateTempered => "A",
            SaleConcept.TemplateNotTempered => "A",
            SaleConcept.LaminateTempered => "A",
            SaleConcept.LaminateNotTempered => "A",
            SaleConcept.LaminateArmored => "A",
            SaleConcept.DuoventTempered => "A",
            SaleConcept.DuoventNotTempered => "A",
            SaleConcept.ProcessTempered => "A",
            SaleConcept.GlassFitting => "D",
            SaleConcept.GlassSheet => "B",
            SaleConcept.FinishedMeasure => "C",
            SaleConcept.GapMeasure => "C",
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };

        return $"{concept}-{id}";
    }

    /// <summary>
    /// True only for the six tempered concepts. The not-tempered ones, LaminateArmored and every
    /// remaining concept (fittings, sheets, measures) fall to false.
    /// </summary>
    public static bool RequiresTemperedPrices(this SaleConcept value)
    {
        return value switch
        {
            SaleConcept.FlatEdgeTempered => true,
            SaleConcept.SeamedEdgeTempered => true,
            SaleConcept.TemplateTempered => true,
            SaleConcept.LaminateTempered => true,
            SaleConcept.DuoventTempered => true,
            SaleConcept.ProcessTempered => true,
            SaleConcept.CutToSize => false,
            SaleConcept.TemplateNotTempered => false,
            SaleConcept.LaminateNotTempered => false,
            SaleConcept.LaminateArmored => false,
            SaleConcept.DuoventNotTempered => false,
            _ => false
        };
    }

    /// <summary>
    /// Only the tempered template and tempered laminate concepts allow the processed option.
    /// </summary>
    public static bool ProcessedIsApplicable(this SaleConcept value)
    {
        return value == SaleConcept.TemplateTempered || value == SaleConcept.LaminateTempered;
    }

    /// <summary>
    /// Seamed edge applies to cut-to-size, both template concepts and all three laminate concepts.
    /// The flat-edge and seamed-edge tempered concepts and both Duovent concepts are excluded.
    /// </summary>
    public static bool SeamedEdgeIsApplicable(this SaleConcept value)
    {
        return value 
            is SaleConcept.CutToSize 
            or SaleConcept.TemplateTempered
            or SaleConcept.TemplateNotTempered
            or SaleConcept.LaminateTempered
            or SaleConcept.LaminateNotTempered
            or SaleConcept.LaminateArmored;
    }

    /// <summary>
    /// Repeats the same six concepts as SeamedEdgeIsApplicable as a separate list, so a change to
    /// one does not carry over to the other.
    /// </summary>
    public static bool FlatEdgeIsApplicable(this SaleConcept value)
    {
        return value 
            is SaleConcept.CutToSize 
            or SaleConcept.TemplateTempered
            or SaleConcept.TemplateNotTempered
            or SaleConcept.LaminateTempered
            or SaleConcept.LaminateNotTempered
            or SaleConcept.LaminateArmored;
    }

    /// <summary>
    /// The flat-edge list plus FlatEdgeTempered; SeamedEdgeTempered, ProcessTempered and both
    /// Duovent concepts are left out.
    /// </summary>
    public static bool BevelEdgeIsApplicable(this SaleConcept value)
    {
        return value 
            is SaleConcept.CutToSize 
            or SaleConcept.FlatEdgeTempered
            or SaleConcept.TemplateTempered
            or SaleConcept.TemplateNotTempered
            or SaleConcept.LaminateTempered
            or SaleConcept.LaminateNotTempered
            or SaleConcept.LaminateArmored;
    }

    /// <summary>
    /// Covers every glass-cutting concept except the two Duovent ones; the fitting, sheet and
    /// measure concepts give false.
    /// </summary>
    public static bool FrostedGlassIsApplicable(this SaleConcept value)
    {
        return value 
            is SaleConcept.CutToSize 
            or SaleConcept.FlatEdgeTempered
            or SaleConcept.SeamedEdgeTempered
            or SaleConcept.TemplateTempered
            or SaleConcept.TemplateNotTempered
            or SaleConcept.LaminateTempered
            or SaleConcept.LaminateNotTempered
            or SaleConcept.LaminateArmored
            or SaleConcept.ProcessTempered;
    }

    /// <summary>
    /// Same nine concepts as FrostedGlassIsApplicable, kept as a separate list.
    /// </summary>
    public static bool ExtrasIsApplicable(this SaleConcept value)
    {
        return value 
            is SaleConcept.CutToSize 
            or SaleConcept.FlatEdgeTempered
            or SaleConcept.SeamedEdgeTempered
            or SaleConcept.TemplateTempered
            or SaleConcept.TemplateNotTempered
            or SaleConcept.LaminateTempered
            or SaleConcept.LaminateNotTempered
            or SaleConcept.LaminateArmored
            or SaleConcept.ProcessTempered;
    }

    /// <summary>
    /// Pieces apply to the tempered template concept alone.
    /// </summary>
    public static bool PiecesIsApplicable(this SaleConcept value)
    {
        return value is SaleConcept.TemplateTempered;
    }

    /// <summary>
    /// Separation and gas (next method) are true for the same two measure concepts and for no
    /// others.
    /// </summary>
    public static bool SeparationIsApplicable(this SaleConcept value)
    {
        return value is SaleConcept.GapMeasure or SaleConcept.FinishedMeasure;
    }

    public static bool GasIsApplicable(this SaleConcept value)
    {
        return value is SaleConcept.GapMeasure or SaleConcept.FinishedMeasure;
    }

    /// <summary>
    /// Gives a tab for each of the eleven glass-cutting concepts. Glass fittings, glass sheets and
    /// both measure concepts have no tab and throw ArgumentOutOfRangeException.
    /// </summary>
    public static TabType ToTabType(this SaleConcept value)
    {
        return value switch
        {
            SaleConcept.CutToSize => TabType.CutToSize,
            SaleConcept.FlatEdgeTempered => TabType.FlatEdge,
            SaleConcept.SeamedEdgeTempered => TabType.SeamedEdge,
            SaleConcept.TemplateTempered => TabType.TemperedTemplates,
            SaleConcept.TemplateNotTempered => TabType.TemplateWithoutTempered,
            SaleConcept.LaminateTempered => TabType.LaminateTempered,
            SaleConcept.LaminateNotTempered => TabType.LaminateNotTempered,
            SaleConcept.LaminateArmored => TabType.LaminateArmored,
            SaleConcept.DuoventTempered => TabType.DuoventTempered,
            SaleConcept.DuoventNotTempered => TabType.DuoventNotTempered,
            SaleConcept.ProcessTempered => TabType.ProcessTempered,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }

    /// <summary>
    /// Maps each kind of service call to its notification message, with Post shown as Add and Put
    /// as Update; any other value throws.
    /// </summary>
    public static NotificationMessage ToNotificationMessage(this ServiceType value)
    {
        return value switch
        {
            ServiceType.Delete => NotificationMessage.Delete,
            ServiceType.Get => NotificationMessage.Get,
            ServiceType.Post => NotificationMessage.Add,
            ServiceType.Put => NotificationMessage.Update,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }

    #endregion FrostedGlass

    #region SystemComponent

    /// <summary>
    /// Thin wrappers from a stored int to an enum through To; how out-of-range numbers behave
    /// depends on To.
    /// </summary>
    public static SystemComponentBase ToSystemComponentBase(this int value)
    {
        return value.To<SystemComponentBase>();
    }

    public static SystemComponentPosition ToSystemComponentPosition(this int value)
    {
        return value.To<SystemComponentPosition>();
    }

    public static SystemComponentPositionPercent ToSystemComponentPositionPercent(this int value)
    {
        return value.To<SystemComponentPositionPercent>();
    }

    public static SystemComponentType ToSystemComponentType(this int value)
    {
        return value.To<SystemComponentType>();
    }

    /// <summary>
    /// Chooses how a system component is drawn. The component type picks the family; for glass and
    /// hinges, the position and base together with the system's subtype then pick a plain or
    /// rotated variant. Only trolleys look at systemType, and an unknown component type throws.
    /// </summary>
    public static CanvasContext CanvasCtx(this SystemComponentC systemComponent, SystemType systemType, SystemSubType systemSubType)
    {
        switch (systemComponent.Type)
        {
            case SystemComponentType.Glass:
                switch (systemComponent.Position)
                {
                    case SystemComponentPosition.Center:
                    case SystemComponentPosition.Left:
                        // On a Right subtype, a center or left glass is rotated unless it sits on
                        // the bottom base. On either template-bottom subtype, only a right base
                        // rotates it.
                        if (systemSubType == SystemSubType.Right && systemComponent.Base != SystemComponentBase.Bottom) return CanvasContext.ClipRotated;
                        if ((systemSubType == SystemSubType.TemplateBottomHeader || systemSubType == SystemSubType.TemplateBottomFooter) && systemComponent.Base == SystemComponentBase.Right) return CanvasContext.ClipRotated;

                        return CanvasContext.Clip;
                    case SystemComponentPosition.Top:
                        // Top glass is rotated only for the Right subtype, whatever its base.
                        if (systemSubType != SystemSubType.Right) return CanvasContext.ClipTop;
                        return CanvasContext.ClipTopRotated;
                    case SystemComponentPosition.Bottom:
                        // Bottom glass is rotated on Right unless its base is bottom, on
                        // TemplateBottomHeader only with a right base, and on TemplateBottomFooter
                        // for any base other than left. Every other case keeps ClipBottom.
                        return systemSubType switch
                        {
                            SystemSubType.Right when systemComponent.Base != SystemComponentBase.Bottom => CanvasContext.ClipBottomRotated,
                            SystemSubType.TemplateBottomHeader when systemComponent.Base == SystemComponentBase.Right => CanvasContext.ClipBottomRotated,
                            SystemSubType.TemplateBottomFooter when systemComponent.Base != SystemComponentBase.Left => CanvasContext.ClipBottomRotated,
                            _ => CanvasContext.ClipBottom
                        };
                    default:
                        return CanvasContext.Clip;
                }
            // A glass separator is rotated only on a TemplateBottomHeader subtype with a right
            // base.
            case SystemComponentType.GlassSeparator:
                if (systemSubType == SystemSubType.TemplateBottomHeader && systemComponent.Base == SystemComponentBase.Right) return CanvasContext.ClipVRotated;
                return CanvasContext.ClipV;
            case SystemComponentType.MiniVerticalHandle:
                return CanvasContext.Handle;
            case SystemComponentType.FullVerticalHandle:
                return CanvasContext.Handle;
            case SystemComponentType.OrbHole:
                return CanvasContext.HandleHole;
            case SystemComponentType.Hinge:
                switch (systemComponent.Position)
                {
                    case SystemComponentPosition.Center:
                    case SystemComponentPosition.Left:
                        // The pattern `is Left or Right` applies to the base alone, so on a Right
                        // subtype a center or left hinge is rotated only when its base is left or
                        // right.
                        if (systemSubType == SystemSubType.Right && systemComponent.Base is SystemComponentBase.Left or SystemComponentBase.Right) return CanvasContext.HingeRotated;
                        if (systemSubType == SystemSubType.TemplateBottomHeader && systemComponent.Base == SystemComponentBase.Right) return CanvasContext.HingeRotated;
                        // On a TemplateBottomFooter, a top base gives the inverse rotation and a
                        // right base the normal one; other bases keep the plain hinge.
                        if (systemSubType == SystemSubType.TemplateBottomFooter)
                            return systemComponent.Base switch
                            {
                                SystemComponentBase.Top => CanvasContext.HingeRotatedInverse,
                                SystemComponentBase.Right => CanvasContext.HingeRotated,
                                _ => CanvasContext.Hinge
                            };

                        return CanvasContext.Hinge;
                    case SystemComponentPosition.Top:
                        return CanvasContext.HingeTopBivel;
                    case SystemComponentPosition.Bottom:
                        return CanvasContext.HingeBottomBivel;
                    default:
                        return CanvasContext.Hinge;
                }
            case SystemComponentType.TopHydraulicPivot:
                // Any position other than Top, including Center, draws the bottom variant.
                return systemComponent.Position != SystemComponentPosition.Top ? CanvasContext.HydraulicPivot1Bottom : CanvasContext.HydraulicPivot1Top;
            case SystemComponentType.TopHydraulicPivotWithoutGlass:
                return CanvasContext.HydraulicPivot1Extra;
            case SystemComponentType.BottomHydraulicPivot:
                return CanvasContext.HydraulicPivot2Bottom;
            case SystemComponentType.OrbPerforation:
                return CanvasContext.Perforation;
            case SystemComponentType.MiniOrbPerforation:
                return CanvasContext.Perforation;
            case SystemComponentType.TrolleyForCeiling:
                // Ceiling trolleys are drawn one way for the ExtraFixedFixed system type and
                // another way for every other type.
                return systemType == SystemType.ExtraFixedFixed ? CanvasContext.TrolleyChetumal : CanvasContext.TrolleyHuatulco1;
            case SystemComponentType.TrolleyForFloor:
                return CanvasContext.TrolleyHuatulco2;
            case SystemComponentType.HandleButterfly:
                return CanvasContext.HandleButterfly;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Builds a label with the id padded to two digits in brackets before the localized system type
    /// name; id 7 gives "[07] " followed by the name. Ids of three or more digits are not
    /// shortened, and shortName leaves the bracketed id out. As an extension with extra parameters,
    /// it is reached only when a localizer is passed and never replaces object.ToString.
    /// </summary>
    public static string ToString(this SystemModelC systemModel, ILocalizer localizer, bool shortName = false)
    {
        return (shortName ? string.Empty : $"[{systemModel.Id.ToString().PadLeft(2, '0')}] ") + systemModel.Type.ToString<SystemType>(localizer, true);
    }

    /// <summary>
    /// Same int-to-enum conversion through To, here for remarks and, below, subtypes.
    /// </summary>
    public static SystemRemark ToSystemRemark(this int value)
    {
        return value.To<SystemRemark>();
    }

    public static SystemSubType ToSystemSubType(this int value)
    {
        return value.To<SystemSubType>();
    }

    #endregion
}
