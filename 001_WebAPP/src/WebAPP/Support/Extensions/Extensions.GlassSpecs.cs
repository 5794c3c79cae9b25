/*
 * Builds the text lines of a glass order's specification as HTML list items, plain text or ZPL
 * label fields, depending on LineBreak and onHtml. Each private helper pattern-matches the order
 * as OrderCutToSize or OrderMeasure and emits one labelled line only when its feature is set,
 * returning an empty string otherwise. In ZPL mode the helpers share the order's Initial counter
 * as a row index. Each emitted line uses its current value for the y position and then increments
 * it, so the order in which callers run the helpers fixes the order of rows on the label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Data.Models;
using Data.Models.Base;
using WebApp.Localization.Di;
using WebApp.Support.Enums;

namespace WebApp.Support.Extensions;

public static partial class Extensions
{
        #region Glass Specs

    /// <summary>
    /// Emits the process row only for a cut-to-size order whose Processed flag is true, and the
    /// value shown is the localized "Applicable" text. The pieces are joined in a fixed order:
    /// optional div opener, bold start outside ZPL, ZPL field origin, header label, bold end,
    /// value, the line ending from Value(lineBreak), the ZPL field separator ^FS, then the optional
    /// div closer.
    /// </summary>
    private static string Process(this IOrderModel value, ILocalizer localizer, LineBreak lineBreak, bool onHtml = true)
    {
        // The ^FO30,y origin reads Initial before incrementing it. With Initial at 2 the row goes
        // to x 30, y 2 * RatioY + InitialSpecsY + 40, and Initial becomes 3, so the next emitted
        // row lands one RatioY lower. Skipped rows leave Initial untouched, so no gap appears. The
        // null arms fall through ?? to string.Empty, so callers can concatenate the results
        // without checks.
        return value switch
        {
            OrderCutToSize cooked when cooked.Processed => 
                $"{(onHtml ? "<div class=\"list-group-item\">" : string.Empty)}"
                + $"{(lineBreak == LineBreak.Zpl ? "" : BoldMarkerStart)}"
                + $"{(lineBreak == LineBreak.Zpl ? $"^FO30,{cooked.Initial++ * RatioY + InitialSpecsY + 40}^FD" : string.Empty)}"
                + $"{localizer.Grid["Header_Process"]}: "
                + $"{(lineBreak == LineBreak.Zpl ? string.Empty : BoldMarkerEnd)}"
                + $"{localizer.Shared["Applicable"]}"
                + $"{Value(lineBreak)}"
                + $"{(lineBreak == LineBreak.Zpl ? "^FS" : string.Empty)}"
                + $"{(onHtml ? "</div>" : string.Empty)}",
            OrderCutToSize => null,
            OrderMeasure => null,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        } ?? string.Empty;
    }

    /// <summary>
    /// Unlike Process, there is no OrderMeasure arm here. A measured order reaches the discard arm
    /// and throws ArgumentOutOfRangeException, so callers need to keep measured orders away from
    /// this helper.
    /// </summary>
    private static string FlatEdge(this IOrderModel value, ILocalizer localizer, LineBreak lineBreak, bool onHtml = true)
    {
        return value switch
        {
            OrderCutToSize cooked when cooked.FlatEdge => 
                $"{(onHtml ? "<div class=\"list-group-item\">" : string.Empty)}"
                + $"{(lineBreak == LineBreak.Zpl ? "" : BoldMarkerStart)}"
                + $"{(lineBreak == LineBreak.Zpl ? $"^FO30,{cooked.Initial++ * RatioY + InitialSpecsY + 40}^FD" : string.Empty)}"
                + $"{localizer.Grid["Header_FlatEdge"]}: "
                + $"{(lineBreak == LineBreak.Zpl ? string.Empty : BoldMarkerEnd)}"
                + $"{localizer.Shared["Flat_Edge"]}"
                + $"{Value(lineBreak)}"
                + $"{(lineBreak == LineBreak.Zpl ? "^FS" : string.Empty)}"
                + $"{(onHtml ? "</div>" : string.Empty)}",
            OrderCutToSize => null,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        } ?? string.Empty;
    }

    /// <summary>
    /// Prints the bevel process and the bevel type joined by Separator, each converted with
    /// To&lt;...&gt;() to its enum and then localized. The arm is chosen on BevelEdgeType alone,
    /// yet BevelEdgeProcess is also dereferenced, so the row relies on both fields being set
    /// together.
    /// </summary>
    private static string BevelEdge(this IOrderModel value, ILocalizer localizer, LineBreak lineBreak, bool onHtml = true)
    {
        // A measured order has no arm here and throws, as in FlatEdge and RoundedCorners.
        return value switch
        {
            OrderCutToSize cooked when cooked.BevelEdgeType is not null => 
                $"{(onHtml ? "<div class=\"list-group-item\">" : string.Empty)}"
                + $"{(lineBreak == LineBreak.Zpl ? "" : BoldMarkerStart)}"
                + $"{(lineBreak == LineBreak.Zpl ? $"^FO30,{cooked.Initial++ * RatioY + InitialSpecsY + 40}^FD" : string.Empty)}"
                + $"{localizer.Grid["Header_BevelEdge"]}: "
                + $"{(lineBreak == LineBreak.Zpl ? string.Empty : BoldMarkerEnd)}"
                + $"{cooked.BevelEdgeProcess!.To<MaquilaProcessType>().ToString(localizer)}"
                + $"{Separator}"
                + $"{cooked.BevelEdgeType!.To<BevelType>().ToString(localizer)}"
                + $"{Value(lineBreak)}"
                + $"{(lineBreak == LineBreak.Zpl ? "^FS" : string.Empty)}"
                + $"{(onHtml ? "</div>" : string.Empty)}",
            OrderCutToSize => null,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        } ?? string.Empty;
    }

    /// <summary>
    /// Handles both order kinds. The displayed name comes from the supplied list, matched by Id
    /// against FrostedGlassType. The list has to contain that id, because FirstOrDefault otherwise
    /// yields null and reading Name throws. The side is converted from FrostedGlassSide and
    /// localized.
    /// </summary>
    private static string FrostedGlass(this IOrderModel value, ILocalizer localizer, IEnumerable<Data.Models.FrostedGlass> list, LineBreak lineBreak = LineBreak.Empty, bool onHtml = true)
    {
        // Measured orders place their ZPL rows without the extra 40 that cut-to-size rows add. For
        // the same Initial value, a row on a measure label therefore sits 40 dots higher.
        return value switch
        {
            OrderCutToSize cooked when cooked.FrostedGlassType is not null => 
                $"{(onHtml ? "<div class=\"list-group-item\">" : string.Empty)}"
                + $"{(lineBreak == LineBreak.Zpl ? "" : BoldMarkerStart)}"
                + $"{(lineBreak == LineBreak.Zpl ? $"^FO30,{cooked.Initial++ * RatioY + InitialSpecsY + 40}^FD" : string.Empty)}"
                + $"{localizer.Grid["Header_FrostedGlass"]}: "
                + $"{(lineBreak == LineBreak.Zpl ? string.Empty : BoldMarkerEnd)}"
                + $"{list.FirstOrDefault(item => item.Id.Equals(cooked.FrostedGlassType))!.Name}"
                + $"{Separator}"
                + $"{cooked.FrostedGlassSide!.To<FrostedGlassSide>().ToString(localizer)}"
                + $"{Value(lineBreak)}"
                + $"{(lineBreak == LineBreak.Zpl ? "^FS" : string.Empty)}"
                + $"{(onHtml ? "</div>" : string.Empty)}",
            OrderCutToSize => null,
            OrderMeasure measure when measure.FrostedGlassType is not null => 
                $"{(onHtml ? "<div class=\"list-group-item\">" : string.Empty)}"
                + $"{(lineBreak == LineBreak.Zpl ? "" : BoldMarkerStart)}"
                + $"{(lineBreak == LineBreak.Zpl ? $"^FO30,{measure.Initial++ * RatioY + InitialSpecsY}^FD" : string.Empty)}"
                + $"{localizer.Grid["Header_FrostedGlass"]}: "
                + $"{(lineBreak == LineBreak.Zpl ? string.Empty : BoldMarkerEnd)}"
                + $"{list.FirstOrDefault(item => item.Id.Equals(measure.FrostedGlassType))!.Name}"
                + $"{Separator}"
                + $"{measure.FrostedGlassSide!.To<FrostedGlassSide>().ToString(localizer)}"
                + $"{Value(lineBreak)}"
                + $"{(lineBreak == LineBreak.Zpl ? "^FS" : string.Empty)}"
                + $"{(onHtml ? "</div>" : string.Empty)}",
            OrderMeasure => null,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        } ?? string.Empty;
    }

    /// <summary>
    /// A design row appears when either the per-meter or the total design price is set. Only one
    /// row with "Applicable" is emitted, even when both prices are present, and neither price is
    /// printed.
    /// </summary>
    private static string GlassDesign(this IOrderModel value, ILocalizer localizer, LineBreak lineBreak = LineBreak.Empty, bool onHtml = true)
    {
        // The title comes from the Modal resource set rather than Grid, unlike the process, edge
        // and frosted rows.
        return value switch
        {
            OrderCutToSize cooked when cooked.MeterDesignPrice is not null || cooked.TotalDesignPrice is not null => 
                $"{(onHtml ? "<div class=\"list-group-item\">" : string.Empty)}"
                + $"{(lineBreak == LineBreak.Zpl ? "" : BoldMarkerStart)}"
                + $"{(lineBreak == LineBreak.Zpl ? $"^FO30,{cooked.Initial++ * RatioY + InitialSpecsY + 40}^FD" : string.Empty)}"
                + $"{localizer.Modal["GlassDesign_Title"]}: "
                + $"{(lineBreak == LineBreak.Zpl ? string.Empty : BoldMarkerEnd)}"
                + $"{localizer.Shared["Applicable"]}"
                + $"{Value(lineBreak)}"
                + $"{(lineBreak == LineBreak.Zpl ? "^FS" : string.Empty)}"
                + $"{(onHtml ? "</div>" : string.Empty)}",
            OrderCutToSize => null,
            OrderMeasure measure when measure.MeterDesignPrice is not null || measure.TotalDesignPrice is not null => 
                $"{(onHtml ? "<div class=\"list-group-item\">" : string.Empty)}"
                + $"{(lineBreak == LineBreak.Zpl ? "" : BoldMarkerStart)}"
                + $"{(lineBreak == LineBreak.Zpl ? $"^FO30,{measure.Initial++ * RatioY + InitialSpecsY}^FD" : string.Empty)}"
                + $"{localizer.Modal["GlassDesign_Title"]}: "
                + $"{(lineBreak == LineBreak.Zpl ? string.Empty : BoldMarkerEnd)}"
                + $"{localizer.Shared["Applicable"]}"
                + $"{Value(lineBreak)}"
                + $"{(lineBreak == LineBreak.Zpl ? "^FS" : string.Empty)}"
                + $"{(onHtml ? "</div>" : string.Empty)}",
            OrderMeasure => null,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        } ?? string.Empty;
    }

    /// <summary>
    /// Only cut-to-size orders can carry rounded corners here, and a measured order throws. The row
    /// shows the corner name looked up in the list by RoundedCornerType, then Separator and
    /// RoundedCornerTotal. As with FrostedGlass, a missing id in the list makes reading Name throw.
    /// </summary>
    private static string RoundedCorners(this IOrderModel value, ILocalizer localizer,
        IEnumerable<Data.Models.RoundedCorner> list, LineBreak lineBreak, bool onHtml = true)
    {
        return value switch
        {
            OrderCutToSize cooked when cooked.RoundedCornerType is not null => 
                $"{(onHtml ? "<div class=\"list-group-item\">" : string.Empty)}"
                + $"{(lineBreak == LineBreak.Zpl ? "" : BoldMarkerStart)}"
                + $"{(lineBreak == LineBreak.Zpl ? $"^FO30,{cooked.Initial++ * RatioY + InitialSpecsY + 40}^FD" : string.Empty)}"
                + $"{localizer.Modal["RoundedCorners_Title"]}: "
                + $"{(lineBreak == LineBreak.Zpl ? string.Empty : BoldMarkerEnd)}"
                + $"{list.FirstOrDefault(item => item.Id.Equals(cooked.RoundedCornerType))!.Name}"
                + $"{Separator}"
                + $"{cooked.RoundedCornerTotal}"
                + $"{Value(lineBreak)}"
                + $"{(lineBreak == LineBreak.Zpl ? "^FS" : string.Empty)}"
                + $"{(onHtml ? "</div>" : string.Empty)}",
            OrderCutToSize => null,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        } ?? string.Empty;
    }

    /// <summary>
    /// Shows the localized drilling type followed by Separator and DrillingNumber, for either order
    /// kind. The row is skipped when DrillingType is null.
    /// </summary>
    private static string Drilling(this IOrderModel value, ILocalizer localizer, LineBreak lineBreak = LineBreak.Empty, bool onHtml = true)
    {
        // Both arms follow the same layout and differ only in the ZPL y offset of 40, which keeps
        // drilling rows aligned with the other rows of the same order kind.
        return value switch
        {
            OrderCutToSize cooked when cooked.DrillingType is not null => 
                $"{(onHtml ? "<div class=\"list-group-item\">" : string.Empty)}"
                + $"{(lineBreak == LineBreak.Zpl ? "" : BoldMarkerStart)}"
                + $"{(lineBreak == LineBreak.Zpl ? $"^FO30,{cooked.Initial++ * RatioY + InitialSpecsY + 40}^FD" : string.Empty)}"
                + $"{localizer.Modal["Drilling_Title"]}: "
                + $"{(lineBreak == LineBreak.Zpl ? string.Empty : BoldMarkerEnd)}"
                + $"{cooked.DrillingType!.To<DrillingType>().ToString(localizer)}"
                + $"{Separator}"
                + $"{cooked.DrillingNumber}"
                + $"{Value(lineBreak)}"
                + $"{(lineBreak == LineBreak.Zpl ? "^FS" : string.Empty)}"
                + $"{(onHtml ? "</div>" : string.Empty)}",
            OrderCutToSize => null,
            OrderMeasure measure when measure.DrillingType is not null => 
                $"{(onHtml ? "<div class=\"list-group-item\">" : string.Empty)}"
                + $"{(lineBreak == LineBreak.Zpl ? "" : BoldMarkerStart)}"
                + $"{(lineBreak == LineBreak.Zpl ? $"^FO30,{measure.Initial++ * RatioY + InitialSpecsY}^FD" : string.Empty)}"
                + $"{localizer.Modal["Drilling_Title"]}: "
                + $"{(lineBreak == LineBreak.Zpl ? string.Empty : BoldMarkerEnd)}"
                + $"{measure.DrillingType!.To<DrillingType>().ToString(localizer)}"
                + $"{Separator}"
                + $"{measure.DrillingNumber}"
                + $"{Value(lineBreak)}"
                + $"{(lineBreak == LineBreak.Zpl ? "^FS" : string.Empty)}"
                + $"{(onHtml ? "</div>" : string.Empty)}",
            OrderMeasure => null,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        } ?? string.Empty;
    }
        
    #endregion
}
