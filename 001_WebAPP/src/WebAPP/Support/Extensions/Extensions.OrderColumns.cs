/*
 * Turns order and view models into display strings for grid and PDF output. Selector maps a column
 * name to a formatter, then either wraps the text in a strike-through span or falls back to the
 * localized "Not_Applicable" text. GetCss maps an item status to text colour classes. The private
 * helpers do four jobs: build spec markup from semicolon-packed "text;suffix" fields, join a
 * statement's sale concepts into a localized list, rename a requested property per view type, and
 * read a view value, optionally rendering it through an enum type.
 */
using System;
using System.Linq;
using System.Text;
using Data.Models.Base;
using Data.Views;
using WebApp.Localization.Di;
using WebApp.Support.Enums;

namespace WebApp.Support.Extensions
{
    public static partial class Extensions
    {
        /// <summary>
        /// Shorthand for the full overload, with no strike-through and non-PDF formatting.
        /// </summary>
        public static string Selector(this IOrderModel value, string propertyName, ILocalizer localizer)
            => Selector(value, propertyName, localizer, false, false);

        public static string Selector(this IOrderModel value, string propertyName, ILocalizer localizer, bool lineThrough, bool isPdf)
        {
            // Any name not listed throws ArgumentOutOfRangeException, so every column a caller
            // requests must appear here. "ItemStatus" deliberately yields empty text, which the
            // fallback below replaces. The indexer cases use "as", so a stored value of a
            // different type becomes null instead of throwing.
            var result = propertyName switch
            {
                "NoteId" => value.NoteId.ToString(),
                "Id" => OrderId(value),
                "ItemStatus" => string.Empty,
                "Price" => ToCurrency(value.Price, localizer),
                "Quantity" => value.Quantity.ToString(),
                "Total" => ToCurrency(value.Total, localizer),
                "Specs" => Specs(value, localizer, isPdf),
                "Dimensions" => Dimensions(value, localizer, false),
                "DimensionsExtra" => Dimensions(value, localizer, true),
                "Concept" => Concept(value, localizer, isPdf),
                "Adjustments" => ToCurrency(value["Adjustments"] as float?, localizer),
                "Pieces" => value["Pieces"]?.ToString(),
                "MeasureType" => ToString(To<MeasureType>(value["MeasureType"] as int?), localizer, true),
                "Subtotal" => ToCurrency(value["Subtotal"] as float?, localizer),
                _ => throw new ArgumentOutOfRangeException(nameof(propertyName), propertyName, null),
            };
            // Null or empty results become the localized "Not_Applicable" text and are never
            // struck through. For example, Quantity 3 with lineThrough set gives <span
            // class="text-decoration-line-through">3</span>.
            return string.IsNullOrEmpty(result) ? localizer.Shared["Not_Applicable"] : lineThrough ? $"<span class=\"text-decoration-line-through\">{result}</span>" : result;
        }

        /// <summary>
        /// Unchanged yields no class. Deleted with active false gives "text-danger-emphasis
        /// text-decoration-line-through", while active true leaves a trailing space after the
        /// class. Any other enum value throws.
        /// </summary>
        public static string GetCss(this ItemStatus value, bool active = true)
            => value switch
            {
                ItemStatus.Unchanged => string.Empty,
                ItemStatus.Added => "text-success-emphasis",
                ItemStatus.Modified => "text-info-emphasis",
                ItemStatus.Deleted => $"text-danger-emphasis {(active ? string.Empty : "text-decoration-line-through")}",
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
            };

        /// <summary>
        /// A null field throws InvalidOperationException rather than returning an empty array.
        /// Callers read indexes 0 and 1, so a value without ";" fails with an index error.
        /// </summary>
        private static string[] SplitSpec(string? value)
            => value?.Split(";") ?? throw new InvalidOperationException();

        /// <summary>
        /// All three view types produce identical markup. Each field holds "content;suffix", and
        /// the suffix is appended to the tag name, so GlassType "Clear;1" gives
        /// &lt;GlassType1&gt;Clear&lt;/GlassType1&gt;. The first part of Thickness must parse as an
        /// int, which is then formatted as millimetres.
        /// </summary>
        private static string GetSpecs(this Data.Views.Base.IViewModel value, ILocalizer localizer)
            => value switch
            {
                OrderCutToSizeDetailsView view => $"<GlassType{SplitSpec(view.GlassType)[1]}>{SplitSpec(view.GlassType)[0]}</GlassType>{Separator}<Thickness{SplitSpec(view.Thickness)[1]}>{FromValue(LinearMeasure.MM, localizer, int.Parse(SplitSpec(view.Thickness)[0]))}</Thickness>",
                OrderGlassSheetDetailsView view => $"<GlassType{SplitSpec(view.GlassType)[1]}>{SplitSpec(view.GlassType)[0]}</GlassType>{Separator}<Thickness{SplitSpec(view.Thickness)[1]}>{FromValue(LinearMeasure.MM, localizer, int.Parse(SplitSpec(view.Thickness)[0]))}</Thickness>",
                OrderMeasureDetailsView view => $"<GlassType{SplitSpec(view.GlassType)[1]}>{SplitSpec(view.GlassType)[0]}</GlassType>{Separator}<Thickness{SplitSpec(view.Thickness)[1]}>{FromValue(LinearMeasure.MM, localizer, int.Parse(SplitSpec(view.Thickness)[0]))}</Thickness>",
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
            };

        /// <summary>
        /// Gathers SaleConcept numbers from four sources into one comma-separated string, in fixed
        /// order, and then localizes each entry.
        /// </summary>
        private static string GetConcepts(this StatementAllView value, ILocalizer localizer)
        {
            var builder = new StringBuilder();
            if (!string.IsNullOrEmpty(value.CutToSizeConcepts))
            {
                builder.Append(value.CutToSizeConcepts);
            }
            // A null count counts as zero, and only a positive count adds the concept; the glass
            // sheet count below follows the same rule.
            if ((value.GlassFittingItems ?? 0F) > 0F)
            {
                // A comma goes in only after earlier content, so the list never starts with a
                // separator.
                if (builder.Length > 0)
                {
                    builder.Append(',');
                }
                builder.Append(SaleConcept.GlassFitting.ToInt());
            }
            if ((value.GlassSheetItems ?? 0F) > 0F)
            {
                if (builder.Length > 0)
                {
                    builder.Append(',');
                }
                builder.Append(SaleConcept.GlassSheet.ToInt());
            }
            if (!string.IsNullOrEmpty(value.MeasureConcepts))
            {
                if (builder.Length > 0)
                {
                    builder.Append(',');
                }
                builder.Append(value.MeasureConcepts);
            }
            // Empty segments parse as 0, which happens when no source contributed and the split
            // returns one empty string. Non-numeric text throws FormatException. For example,
            // CutToSizeConcepts "1,2" plus a positive GlassSheetItems gives three concepts.
            var array = builder.ToString().Split(',').Select(i => To<SaleConcept>(int.Parse(!string.IsNullOrEmpty(i) ? i : "0"))).ToArray();
            return string.Join(", ", array.Select(i => ToString(i, localizer, true, string.Empty)));
        }

        /// <summary>
        /// A null, zero or negative total renders nothing. A positive total renders one list row: a
        /// bold localized "Header_{key}" label and the amount formatted as currency with a null
        /// localizer.
        /// </summary>
        private static string SpecSelector(this float? value, ILocalizer localizer, string key)
            => !((value ?? 0F) > 0F)
                ? string.Empty
                : $"<div class=\"list-group-item\">{BoldMarkerStart}{localizer.Grid[$"Header_{key}"]}: {BoldMarkerEnd}{ToCurrency(value, null)}</div>";

        /// <summary>
        /// The wrapper div appears when any total is non-null, even if every total is zero, so it
        /// can render as an empty list group.
        /// </summary>
        private static string GetSpecs(this StatementAllView value, ILocalizer localizer)
            => value.BevelEdgeTotal is not null || value.FrostedGlassTotal is not null || value.DesignTotal is not null || value.DrillingTotal is not null
                ? $"<div class=\"list-group list-group-flush\">{SpecSelector(value.BevelEdgeTotal, localizer, "BevelEdge")}{SpecSelector(value.FrostedGlassTotal, localizer, "FrostedGlass")}{SpecSelector(value.DesignTotal, localizer, "Design")}{SpecSelector(value.DrillingTotal, localizer, "Drilling")}</div>"
                : string.Empty;

        /// <summary>
        /// The view's runtime type selects the rename table. View types without a table, and names
        /// without an entry, pass through unchanged.
        /// </summary>
        private static string MapProperty(this Data.Views.Base.IViewModel model, string propertyName)
            => model switch
            {
                CustomerView => propertyName switch
                {
                    "Type" => "PersonType",
                    _ => propertyName,
                },
                EmployeeView => propertyName switch
                {
                    "Role" => "UserRole",
                    _ => propertyName,
                },
                GlassFittingReportView => propertyName switch
                {
                    "PriceType" => "GlassFittingPriceType",
                    _ => propertyName,
                },
                ProcessErrorReportView => propertyName switch
                {
                    "Process" => "ProcessOrder",
                    _ => propertyName,
                },
                NoteView => propertyName switch
                {
                    "Process" => "ProcessOrder",
                    _ => propertyName,
                },
                OrderCutToSizeDetailsView => propertyName switch
                {
                    "Concept" => "SaleConcept",
                    "Priority" => "PriorityType",
                    _ => propertyName,
                },
                OrderGlassSheetDetailsView => propertyName switch
                {
                    "Concept" => "SaleConcept",
                    "Priority" => "PriorityType",
                    _ => propertyName,
                },
                OrderMeasureDetailsView => propertyName switch
                {
                    "Concept" => "SaleConcept",
                    "Priority" => "PriorityType",
                    _ => propertyName,
                },
                OrderProcessView => propertyName switch
                {
                    "Concept" => "SaleConcept",
                    "Priority" => "PriorityType",
                    _ => propertyName,
                },
                StatementView => propertyName switch
                {
                    "Concept" => "StatementConcept",
                    _ => propertyName,
                },
                SupplierView => propertyName switch
                {
                    "Type" => "PersonType",
                    _ => propertyName,
                },
                TemperedPriceView => propertyName switch
                {
                    "Process" => "TemperedProcess",
                    _ => propertyName,
                },
                UserView => propertyName switch
                {
                    "Role" => "UserRole",
                    _ => propertyName,
                },
                _ => propertyName,
            };

        /// <summary>
        /// When a type is given, the raw value, including null, goes to EnumToString. Otherwise the
        /// value is interpolated, and only null becomes "Not_Applicable", so an empty string stays
        /// empty.
        /// </summary>
        private static string GetPropertyValue(this Data.Views.Base.IViewModel value, string propertyName, ILocalizer localizer, Type? type)
            => type is not null ? EnumToString(type, value[propertyName], localizer) : $"{value[propertyName] ?? localizer.Shared["Not_Applicable"]}";
    }
}
