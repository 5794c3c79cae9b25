/*
 * Turns the four kinds of order item (cut-to-size, glass fitting, glass sheet and measure) into
 * localized text: an ID, concept, dimensions, glass specs, status marks and a specification block.
 * Each specification helper returns one fragment, or an empty string when its data is absent. Each
 * fragment can be wrapped as an HTML list item, as plain text, or as ZPL label fields, chosen by
 * onHtml and lineBreak. SpecificationsList collects the fragments under fixed keys, and
 * Specifications joins them into one MarkupString. In ZPL mode, Perforation advances the order's
 * Initial counter, so every call moves that item's next label row down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Data;
using Data.Models;
using Data.Models.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using WebApp.Localization.Di;
using WebApp.Services.List;
using WebApp.Support.Components.Settings;
using WebApp.Support.Enums;

namespace WebApp.Support.Extensions;

public static partial class Extensions
{
    /// <summary>
    /// Converts any value to text and HTML-encodes it only when the output is HTML. The result ends
    /// up in a MarkupString, which Blazor renders without escaping, so order data shown in HTML
    /// goes through here. A null value gives null text, which interpolation renders as nothing.
    /// </summary>
    private static string? HtmlText(object? value, bool onHtml)
    {
        string? text = value?.ToString();
        return onHtml ? WebUtility.HtmlEncode(text) : text;
    }

    /// <summary>
    /// Builds the perforation line for cut-to-size and measure items. It yields an empty string
    /// when PerforationNumber is null, and it throws for any other order type. In ZPL mode the
    /// field is placed at x=30 with a ^FO…^FD…^FS field. The y position comes from Initial, which
    /// is post-incremented on the order itself, so the next ZPL row lands lower. Cut-to-size rows
    /// sit 40 dots further down than measure rows. A missing PerforationType is shown as the
    /// localized "Not_Applicable".
    /// </summary>
    private static string Perforation(this IOrderModel value,
        ILocalizer localizer, LineBreak lineBreak = LineBreak.Empty, bool onHtml = true)
    {
        // The null from a missing perforation number is folded into string.Empty by the trailing
        // ?? operator. Callers test only for empty strings.
        return value switch
        {
            OrderCutToSize orderCutToSize => orderCutToSize.PerforationNumber is not null
                ? $"{(onHtml ? "<div class=\"list-group-item\">" : string.Empty)}{(lineBreak == LineBreak.Zpl ? "" : BoldMarkerStart)}{(lineBreak == LineBreak.Zpl ? $"^FO30,{orderCutToSize.Initial++ * RatioY + InitialSpecsY + 40}^FD" : string.Empty)}{localizer.Modal["Perforation_Title"]}: {(lineBreak == LineBreak.Zpl ? string.Empty : BoldMarkerEnd)}{HtmlText(orderCutToSize.PerforationType ?? localizer.Shared["Not_Applicable"], onHtml)}{Separator}{HtmlText(orderCutToSize.PerforationNumber, onHtml)}{Value(lineBreak)}{(lineBreak == LineBreak.Zpl ? "^FS" : string.Empty)}{(onHtml ? "</div>" : string.Empty)}"
                : null,
            OrderMeasure orderMeasure => orderMeasure.PerforationNumber is not null
                ? $"{(onHtml ? "<div class=\"list-group-item\">" : string.Empty)}{(lineBreak == LineBreak.Zpl ? "" : BoldMarkerStart)}{(lineBreak == LineBreak.Zpl ? $"^FO30,{orderMeasure.Initial++ * RatioY + InitialSpecsY}^FD" : string.Empty)}{localizer.Modal["Perforation_Title"]}: {(lineBreak == LineBreak.Zpl ? string.Empty : BoldMarkerEnd)}{HtmlText(orderMeasure.PerforationType ?? localizer.Shared["Not_Applicable"], onHtml)}{Separator}{HtmlText(orderMeasure.PerforationNumber, onHtml)}{Value(lineBreak)}{(lineBreak == LineBreak.Zpl ? "^FS" : string.Empty)}{(onHtml ? "</div>" : string.Empty)}"
                : null,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        } ?? string.Empty;
    }

    /// <summary>
    /// Separation exists only on cut-to-size items, so any other order type throws. A null
    /// Separation yields an empty string. Unlike Perforation, no ZPL field position is emitted.
    /// </summary>
    private static string Separation(this IOrderModel value,
        ILocalizer localizer, LineBreak lineBreak, bool onHtml = true)
    {
        return value switch
        {
            OrderCutToSize orderCutToSize => orderCutToSize.Separation != null
                ? $"{(onHtml ? "<div class=\"list-group-item\">" : string.Empty)}{(lineBreak == LineBreak.Zpl ? "" : BoldMarkerStart)}{localizer.Grid["Header_Separation"]}: {(lineBreak == LineBreak.Zpl ? string.Empty : BoldMarkerEnd)}{HtmlText(orderCutToSize.Separation, onHtml)}{Value(lineBreak)}{(onHtml ? "</div>" : string.Empty)}"
                : null,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        } ?? string.Empty;
    }

    /// <summary>
    /// Gas is a flag, so when it is true the line shows the localized "Applicable" text rather than
    /// a stored value. When it is false the result is an empty string.
    /// </summary>
    private static string Gas(this IOrderModel value,
        ILocalizer localizer, LineBreak lineBreak, bool onHtml = true)
    {
        return value switch
        {
            OrderCutToSize orderCutToSize => orderCutToSize.Gas
                ? $"{(onHtml ? "<div class=\"list-group-item\">" : string.Empty)}{(lineBreak == LineBreak.Zpl ? "" : BoldMarkerStart)}{localizer.Grid["Header_Gas"]}: {(lineBreak == LineBreak.Zpl ? string.Empty : BoldMarkerEnd)}{localizer.Shared["Applicable"]}{Value(lineBreak)}{(onHtml ? "</div>" : string.Empty)}"
                : null,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        } ?? string.Empty;
    }

    /// <summary>
    /// Pieces are placed in the right-hand ZPL column (x=500) at y = Initial*20 + 460. Initial is
    /// read but not incremented here, so the row depends on how many Perforation calls ran before
    /// it. For example, Initial 1 gives y=480.
    /// </summary>
    private static string Pieces(this IOrderModel value,
        ILocalizer localizer, LineBreak lineBreak, bool onHtml = true)
    {
        return value switch
        {
            OrderCutToSize orderCutToSize => orderCutToSize.Pieces is not null
                ? $"{(onHtml ? "<div class=\"list-group-item\">" : string.Empty)}{(lineBreak == LineBreak.Zpl ? "" : BoldMarkerStart)}{(lineBreak == LineBreak.Zpl ? $"^FO500,{orderCutToSize.Initial * 20 + 460}^FD" : string.Empty)}{localizer.Grid["Header_Pieces"]}: {(lineBreak == LineBreak.Zpl ? string.Empty : BoldMarkerEnd)}{HtmlText(orderCutToSize.Pieces, onHtml)}{Value(lineBreak)}{(lineBreak == LineBreak.Zpl ? "^FS" : string.Empty)}{(onHtml ? "</div>" : string.Empty)}"
                : null,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        } ?? string.Empty;
    }
    
    /// <summary>
    /// Returns the measurement, raised by 0.3 of its unit when isOrderList is true and the sale
    /// concept calls for it. For CutToSize and TemplateNotTempered, only a flat edge triggers the
    /// raise. For TemplateTempered, a flat edge or processing triggers it. FlatEdgeTempered and
    /// ProcessTempered are always raised, and any other concept is left as is. The arithmetic runs
    /// in decimal and converts back to float at the end. For example, a width of 50 on a CutToSize
    /// item with FlatEdge and isOrderList true gives 50.3.
    /// </summary>
    private static float AddIf(this OrderCutToSize value, bool isOrderList, float? sourceValue)
    {
        decimal v = sourceValue.Decimal();
        if (isOrderList)
        {
            switch (value.Concept.To<SaleConcept>())
            {
                case SaleConcept.CutToSize or SaleConcept.TemplateNotTempered:
                    if (value.FlatEdge)
                    {
                        v += 0.3m;
                    }
                    break;
                case SaleConcept.TemplateTempered:
                    if (value.FlatEdge || value.Processed)
                    {
                        v += 0.3m;
                    }
                    break;
                case SaleConcept.FlatEdgeTempered or SaleConcept.ProcessTempered:
                    v += 0.3m;
                    break;
            }
        }
        return v.Float();
    }

    /// <summary>
    /// Gives the localized sale concept. For a glass fitting it appends the fitting key in
    /// parentheses. In PDF output, the separator and fitting name also go inside those parentheses.
    /// Unknown order types throw.
    /// </summary>
    private static string Concept(this IOrderModel value, ILocalizer localizer, bool isPdf)
    {
        return value switch
        {
            OrderCutToSize orderCutToSize => orderCutToSize.Concept.To<SaleConcept>().ToString(localizer),
            OrderGlassFitting orderGlassFitting => SaleConcept.GlassFitting.ToString(localizer, true, $" ({orderGlassFitting.GlassFitting?.Key}{(isPdf ? Separator + orderGlassFitting.GlassFitting?.Name : string.Empty)})"),
            OrderGlassSheet => SaleConcept.GlassSheet.ToString(localizer),
            OrderMeasure orderMeasure => orderMeasure.Concept.To<SaleConcept>().ToString(localizer),
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }

    /// <summary>
    /// Builds "width × height" text. Cut-to-size items are shown in centimetres, with AddIf applied
    /// and addMm passed as its isOrderList flag. Glass sheets use their sheet's dimensions in
    /// metres. The result is null when either side is missing, and always null for fittings and
    /// measures.
    /// </summary>
    private static string Dimensions(this IOrderModel value, ILocalizer localizer, bool addMm = false)
    {
        return value switch
        {
            OrderCutToSize orderCutToSize => orderCutToSize.Width.HasValue && orderCutToSize.Height.HasValue ? $"{LinearMeasure.CM.FromValue(localizer, orderCutToSize.AddIf(addMm, orderCutToSize.Width))}{Multiplication}{LinearMeasure.CM.FromValue(localizer, orderCutToSize.AddIf(addMm, orderCutToSize.Height))}" : null,
            OrderGlassFitting => null,
            OrderGlassSheet orderGlassSheet => orderGlassSheet.GlassSheet?.Width != null && orderGlassSheet.GlassSheet.Height != null ? $"{LinearMeasure.M.FromValue(localizer, orderGlassSheet.GlassSheet.Width)}{Multiplication}{LinearMeasure.M.FromValue(localizer, orderGlassSheet.GlassSheet.Height)}" : null,
            OrderMeasure => null,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }

    /// <summary>
    /// Prefixes the item Id with a letter per order type, so a cut-to-size item with Id 15 becomes
    /// "A-15". Glass sheets use "B", measures "C" and fittings "D".
    /// </summary>
    private static string OrderId(this IOrderModel value)
    {
        return $"{value switch {
            OrderCutToSize => "A",
            OrderGlassFitting => "D",
            OrderGlassSheet => "B",
            OrderMeasure => "C",
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        }}-{value.Id}";
    }

    /// <summary>
    /// Joins the glass type name and the thickness in millimetres with the separator. Each part
    /// goes through WrapIn together with the property name, its Id and the PDF flag. Glass sheets
    /// take both values from their GlassSheet, the other types from GlassType and GlassSpecs, and
    /// fittings give null.
    /// </summary>
    private static string Specs(this IOrderModel value, ILocalizer localizer, bool isPdf)
    {
        return value switch
        {
            OrderCutToSize orderCutToSize => $"{(orderCutToSize.GlassType?.Name).WrapIn(nameof(orderCutToSize.GlassType), orderCutToSize.GlassType?.Id, isPdf)}{Separator}{LinearMeasure.MM.FromValue(localizer, orderCutToSize.GlassSpecs?.Thickness?.Value).WrapIn(nameof(orderCutToSize.GlassSpecs.Thickness), orderCutToSize.GlassSpecs?.Thickness?.Id, isPdf)}",
            OrderGlassFitting => null,
            OrderGlassSheet orderGlassSheet => $"{(orderGlassSheet.GlassSheet?.GlassType?.Name).WrapIn(nameof(orderGlassSheet.GlassSheet.GlassType), orderGlassSheet.GlassSheet?.GlassType?.Id, isPdf)}{Separator}{LinearMeasure.MM.FromValue(localizer, orderGlassSheet.GlassSheet?.Thickness?.Value).WrapIn(nameof(orderGlassSheet.GlassSheet.Thickness), orderGlassSheet.GlassSheet?.Thickness?.Id, isPdf)}",
            OrderMeasure orderMeasure => $"{(orderMeasure.GlassType?.Name).WrapIn(nameof(orderMeasure.GlassType), orderMeasure.GlassType?.Id, isPdf)}{Separator}{LinearMeasure.MM.FromValue(localizer, orderMeasure.GlassSpecs?.Thickness?.Value).WrapIn(nameof(orderMeasure.GlassSpecs.Thickness), orderMeasure.GlassSpecs?.Thickness?.Id, isPdf)}",
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }
    
    /// <summary>
    /// The public overload without the PDF flag gives the concept in lower case. For fittings it
    /// adds no key or name suffix.
    /// </summary>
    public static string Concept(this IOrderModel value, ILocalizer localizer)
    {
        return (value switch
        {
            OrderCutToSize orderCutToSize => orderCutToSize.Concept.To<SaleConcept>().ToString(localizer),
            OrderGlassFitting => SaleConcept.GlassFitting.ToString(localizer, true, string.Empty),
            OrderGlassSheet => SaleConcept.GlassSheet.ToString(localizer),
            OrderMeasure orderMeasure => orderMeasure.Concept.To<SaleConcept>().ToString(localizer),
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        }).ToLower();
    }

    /// <summary>
    /// True only for active items whose status is Added, Modified or Deleted. An inactive item is
    /// never reported as modified.
    /// </summary>
    public static bool Modified(this IOrderModel value)
    {
        return value.ItemStatus.To<ItemStatus>() is ItemStatus.Added or ItemStatus.Modified or ItemStatus.Deleted && value.IsActive;
    }

    /// <summary>
    /// Returns the "Mark" marker only in Minimal display mode, for active items whose status is
    /// Empty, Modified or Deleted. A null settings object or Full mode yields an empty string. Any
    /// other display mode throws.
    /// </summary>
    public static string OnlyMark(this IOrderModel value, ComponentSettings? settings)
    {
        return settings?.DisplayMode switch
        {
            null => string.Empty,
            ComponentDisplayMode.Full => string.Empty,
            ComponentDisplayMode.Minimal => value.ItemStatus.To<ItemStatus>() is ItemStatus.Empty or ItemStatus.Modified or ItemStatus.Deleted && value.IsActive ? $"Mark" : string.Empty,
            _ => throw new ArgumentOutOfRangeException(nameof(settings.DisplayMode), settings.DisplayMode, null)
        };
    }

    /// <summary>
    /// Returns the non-empty specification fragments keyed by a fixed position from 1 to 12.
    /// Measures reuse the same keys as cut-to-size items for the specs they share (5, 6, 8 and 9),
    /// so a spec has one key across both types. Fittings, sheets and any other type produce an
    /// empty list instead of throwing.
    /// </summary>
    public static IEnumerable<KeyValuePair<int, string>> SpecificationsList(this IOrderModel value,
        ILocalizer localizer, IListService listService, bool onHtml = true, LineBreak lineBreak = LineBreak.Empty)
    {
        // Null lookup lists from the service are replaced by empty lists, so the frosted-glass and
        // rounded-corner formatters always get a collection.
        List<FrostedGlass> frostedGlasses = (listService.FrostedGlasses ?? Array.Empty<FrostedGlass>()).ToList();
        List<RoundedCorner> roundedCorners = (listService.RoundedCorners ?? Array.Empty<RoundedCorner>()).ToList();

        List<KeyValuePair<int, string>> specifications = new();
        switch (value)
        {
            case OrderCutToSize orderCutToSize:
            {
                string? seamedEdgeItem = orderCutToSize.SeamedEdge(localizer, lineBreak, onHtml);
                if (!String.IsNullOrEmpty(seamedEdgeItem))
                {
                    specifications.Add(new(1, seamedEdgeItem));
                }
                
                string? processItem = orderCutToSize.Process(localizer, lineBreak, onHtml);
                if (!String.IsNullOrEmpty(processItem))
                {
                    specifications.Add(new(2, processItem));
                }
                
                string? flatEdgeItem = orderCutToSize.FlatEdge(localizer, lineBreak, onHtml);
                if (!String.IsNullOrEmpty(flatEdgeItem))
                {
                    specifications.Add(new(3, flatEdgeItem));
                }
                
                string? bevelEdgeItem = orderCutToSize.BevelEdge(localizer, lineBreak, onHtml);
                if (!String.IsNullOrEmpty(bevelEdgeItem))
                {
                    specifications.Add(new(4, bevelEdgeItem));
                }
                
                string? frostedGlassItem = orderCutToSize.FrostedGlass(localizer, frostedGlasses, lineBreak, onHtml);
                if (!String.IsNullOrEmpty(frostedGlassItem))
                {
                    specifications.Add(new(5, frostedGlassItem));
                }
                
                string? glassDesignItem = orderCutToSize.GlassDesign(localizer, lineBreak, onHtml);
                if (!String.IsNullOrEmpty(glassDesignItem))
                {
                    specifications.Add(new(6, glassDesignItem));
                }
                
                string? roundedCornersItem = orderCutToSize.RoundedCorners(localizer, roundedCorners, lineBreak, onHtml);
                if (!String.IsNullOrEmpty(roundedCornersItem))
                {
                    specifications.Add(new(7, roundedCornersItem));
                }
                
                string? drillingItem = orderCutToSize.Drilling(localizer, lineBreak, onHtml);
                if (!String.IsNullOrEmpty(drillingItem))
                {
                    specifications.Add(new(8, drillingItem));
                }
                
                // In ZPL mode this call increments Initial on the item. Calling this method and
                // Specifications on the same item therefore shifts the later call's rows.
                string? perforationItem = orderCutToSize.Perforation(localizer, lineBreak, onHtml);
                if (!String.IsNullOrEmpty(perforationItem))
                {
                    specifications.Add(new(9, perforationItem));
                }
                
                string? separationItem = orderCutToSize.Separation(localizer, lineBreak, onHtml);
                if (!String.IsNullOrEmpty(separationItem))
                {
                    specifications.Add(new(10, separationItem));
                }
                
                string? gasItem = orderCutToSize.Gas(localizer, lineBreak, onHtml);
                if (!String.IsNullOrEmpty(gasItem))
                {
                    specifications.Add(new(11, gasItem));
                }
                
                // Pieces runs after Perforation, so its ZPL row uses the already advanced Initial.
                string? piecesItem = orderCutToSize.Pieces(localizer, lineBreak, onHtml);
                if (!String.IsNullOrEmpty(piecesItem))
                {
                    specifications.Add(new(12, piecesItem));
                }
                
                break;
            }
            // Measures have no edge, process, corner, separation, gas or pieces data here, so only
            // four specs are gathered.
            case OrderMeasure orderMeasure:
            {
                string? frostedGlassItem = orderMeasure.FrostedGlass(localizer, frostedGlasses, lineBreak, onHtml);
                if (!String.IsNullOrEmpty(frostedGlassItem))
                {
                    specifications.Add(new(5, frostedGlassItem));
                }
                
                string? glassDesignItem = orderMeasure.GlassDesign(localizer, lineBreak, onHtml);
                if (!String.IsNullOrEmpty(glassDesignItem))
                {
                    specifications.Add(new(6, glassDesignItem));
                }
                
                string? drillingItem = orderMeasure.Drilling(localizer, lineBreak, onHtml);
                if (!String.IsNullOrEmpty(drillingItem))
                {
                    specifications.Add(new(8, drillingItem));
                }
                
                string? perforationItem = orderMeasure.Perforation(localizer, lineBreak, onHtml);
                if (!String.IsNullOrEmpty(perforationItem))
                {
                    specifications.Add(new(9, perforationItem));
                }
                
                break;
            }
        }
        return specifications;
    }
    
    /// <summary>
    /// Concatenates the same fragments as SpecificationsList, in the same order, into one block.
    /// Fittings and sheets show a dash (wrapped in a paragraph for HTML). When nothing was
    /// produced, the localized "Not_Applicable" is shown instead. With onHtml the block is wrapped
    /// in a flush list-group container.
    /// </summary>
    public static MarkupString Specifications(this IOrderModel value,
        ILocalizer localizer, IListService listService, bool onHtml = true, LineBreak lineBreak = LineBreak.Empty)
    {
        List<FrostedGlass> frostedGlasses = (listService.FrostedGlasses ?? Array.Empty<FrostedGlass>()).ToList();
        List<RoundedCorner> roundedCorners = (listService.RoundedCorners ?? Array.Empty<RoundedCorner>()).ToList();
        // An unknown order type throws here, while SpecificationsList simply returns an empty list
        // for it.
        string? specs = value switch
        {
            OrderCutToSize orderCutToSize => $"{orderCutToSize.SeamedEdge(localizer, lineBreak, onHtml)}{orderCutToSize.Process(localizer, lineBreak, onHtml)}{orderCutToSize.FlatEdge(localizer, lineBreak, onHtml)}{orderCutToSize.BevelEdge(localizer, lineBreak, onHtml)}{orderCutToSize.FrostedGlass(localizer, frostedGlasses, lineBreak, onHtml)}{orderCutToSize.GlassDesign(localizer, lineBreak, onHtml)}{orderCutToSize.RoundedCorners(localizer, roundedCorners, lineBreak, onHtml)}{orderCutToSize.Drilling(localizer, lineBreak, onHtml)}{orderCutToSize.Perforation(localizer, lineBreak, onHtml)}{orderCutToSize.Separation(localizer, lineBreak, onHtml)}{orderCutToSize.Gas(localizer, lineBreak, onHtml)}{orderCutToSize.Pieces(localizer, lineBreak, onHtml)}",
            OrderGlassFitting => $"{(onHtml ? "<p>" : string.Empty)}—{(onHtml ? "</p>" : string.Empty)}",
            OrderGlassSheet => $"{(onHtml ? "<p>" : string.Empty)}—{(onHtml ? "</p>" : string.Empty)}",
            OrderMeasure orderMeasure => $"{orderMeasure.FrostedGlass(localizer, frostedGlasses, lineBreak, onHtml)}{orderMeasure.GlassDesign(localizer, lineBreak, onHtml)}{orderMeasure.Drilling(localizer, lineBreak, onHtml)}{orderMeasure.Perforation(localizer, lineBreak, onHtml)}",
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };

        // The cast to MarkupString makes Blazor render the markup as HTML, which is why data
        // values were encoded earlier through HtmlText.
        return (MarkupString)$"{(onHtml ? "<div class=\"list-group list-group-flush\">" : string.Empty)}{(String.IsNullOrEmpty(specs) ? localizer.Shared["Not_Applicable"] : specs)}{(onHtml ? "</div>" : string.Empty)}";
    }
}
