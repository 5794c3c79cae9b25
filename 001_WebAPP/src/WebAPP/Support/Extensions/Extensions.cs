/*
 * Extension methods that turn enum values, claims, dates and numbers into display data. They
 * produce canvas sizes, rgba style strings, palette colours, localized titles and articles,
 * per-role storage key strings, business-day dates and enum conversions. Most localized helpers
 * build a resource key from an enum member name via GetName and pass it to one of the localizer's
 * indexers, so renaming a member changes the key that must exist in the resources. The
 * culture-aware variants compare the current culture with en-US and lower-case the text for any
 * other culture. Enum conversions run the private null and type checks first, then the framework
 * parse or cast.
 */
using FluentValidation.Internal;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using Microsoft.Extensions.Localization;
using System.Globalization;
using System.Security.Claims;
using WebApp.Localization.Di;
using WebApp.Support.Enums;
using Color = System.Drawing.Color;

namespace WebApp.Support.Extensions
{
    public static partial class Extensions
    {
        public const string Multiplication = " × ";
        public const string Separator = " — ";
        private const string BoldMarkerStart = "<b>";
        private const string BoldMarkerEnd = "</b>";

        private const string BulletPoint = "•";

        private const int InitialSpecsY = 400;
        private const int RatioY = 30;

        // CanvasContext
        public static int ToInt(this CanvasContext canvasContext) => (int)canvasContext;

        /// <summary>
        /// Maps each canvas context to a fixed (width, height) pair; the Bar contexts and Container
        /// yield (0, 0), and any value not listed throws ArgumentOutOfRangeException, so a new
        /// CanvasContext member needs an arm here before it can be sized.
        /// </summary>
        public static (int width, int height) Dimensions(this CanvasContext canvasContext) => canvasContext switch {
            CanvasContext.Container => (0, 0),
            CanvasContext.BaseRegular => (516, 1016),
            CanvasContext.BaseSmall => (300, 815),
            CanvasContext.BaseLeft => (300, 815),
            CanvasContext.BaseRight => (300, 815),
            CanvasContext.BaseSmallShort => (300, 615),
            CanvasContext.BaseSmallTopSingle => (300, 200),
            CanvasContext.BaseSmallTopDouble => (600, 200),
            CanvasContext.BaseRegularShort => (516, 816),
            CanvasContext.BaseRegularTopSingle => (516, 200),
            CanvasContext.BaseRegularTopDouble => (1032, 200),
            CanvasContext.BaseRegularRotated => (1016, 516),
            CanvasContext.BaseRegularSquare => (516, 516),
            CanvasContext.Clip => (60, 52),
            CanvasContext.ClipRotated => (60, 63),
            CanvasContext.ClipTop => (52, 60),
            CanvasContext.ClipBottom => (52, 60),
            CanvasContext.ClipTopRotated => (52, 71),
            CanvasContext.ClipBottomRotated => (52, 71),
            CanvasContext.ClipV => (40, 52),
            CanvasContext.ClipVRotated => (40, 52),
            CanvasContext.Handle => (40, 40),
            CanvasContext.HandleHole => (45, 45),
            CanvasContext.Hinge => (82, 107),
            CanvasContext.HingeTopBivel => (107, 83),
            CanvasContext.HingeBottomBivel => (107, 83),
            CanvasContext.HingeRotated => (83, 120),
            CanvasContext.HingeRotatedInverse => (83, 120),
            CanvasContext.HydraulicPivot1Top => (65, 65),
            CanvasContext.HydraulicPivot1Bottom => (65, 65),
            CanvasContext.HydraulicPivot1Extra => (100, 206),
            CanvasContext.HydraulicPivot2Bottom => (122, 75),
            CanvasContext.Perforation => (35, 35),
            CanvasContext.TrolleyChetumal => (58, 66),
            CanvasContext.TrolleyHuatulco1 => (110, 72),
            CanvasContext.TrolleyHuatulco2 => (58, 78),
            CanvasContext.HandleButterfly => (62, 72),
            CanvasContext.BarRegularH => (0, 0),
            CanvasContext.BarRegularV => (0, 0),
            CanvasContext.BarSmallH => (0, 0),
            CanvasContext.BarSmallV => (0, 0),
            CanvasContext.BarSmallL => (0, 0),
            CanvasContext.BarSmallR => (0, 0),
            CanvasContext.BarSmallShortV => (0, 0),
            CanvasContext.BarSmallShortT => (0, 0),
            CanvasContext.BarRegularDouble => (0, 0),
            CanvasContext.BarSmallRRotated => (0, 0),
            CanvasContext.BarSmallTDouble => (0, 0),
            _ => throw new ArgumentOutOfRangeException(nameof(canvasContext), canvasContext, null)
        };

        // CanvasStyle
        public static string Value(this CanvasStyle canvasStyle, float alpha = 1) => canvasStyle switch {
            CanvasStyle.Black => $"rgba(0, 0, 0, {alpha})",
            CanvasStyle.DarkGray => $"rgba(53, 53, 53, {alpha})",
            CanvasStyle.White => $"rgba(255, 255, 255, {alpha})",
            CanvasStyle.TuftsBlue => $"rgba(65, 125, 193, {alpha})",
            _ => $"rgba(0, 0, 0, {alpha})"
        };

        // ClaimsPrincipal
        public static UserRole GetRole(this ClaimsPrincipal user) {
            // An absent identity and an unauthenticated one both fall back to Unknown instead of
            // throwing.
            if (user.Identity == null) { return UserRole.Unknown; }
            if (user.Identity.IsAuthenticated == false) { return UserRole.Unknown; }

            // Only the first role claim is read; further role claims on the same principal are
            // ignored.
            var role = user.FindFirst(ClaimTypes.Role);
            if (role == null) { return UserRole.Unknown; }

            // Enum.Parse is case-sensitive and throws ArgumentException when the claim text is
            // neither a member name nor a number, so an unrecognized role value raises an
            // exception rather than returning Unknown.
            return role.Value.To<UserRole>();
        }

        /// <summary>
        /// When Identity or Name is null the interpolation gives an empty string; otherwise the
        /// name is upper-cased with the current culture.
        /// </summary>
        public static string DisplayInfo(this ClaimsPrincipal user, ILocalizer localizer) => $"{user.Identity?.Name?.ToUpper()}";

        // Color
        private static Color GetBaseColor(this int value, bool isGlassType) {
            // Two palettes: twelve colours for glass types and six for others, looked up by key. A
            // key with no entry makes FirstOrDefault return a default pair, whose Color has zero
            // components. For example, 3 with isGlassType true gives (50, 166, 49), while 7 with
            // isGlassType false falls outside 1–6 and so renders black.
            return isGlassType ? new List<KeyValuePair<int, Color>>() {
                new(1, Color.FromArgb(222, 56, 161)),
                new(2, Color.FromArgb(255, 89, 56)),
                new(3, Color.FromArgb(50, 166, 49)),
                new(4, Color.FromArgb(32, 177, 144)),
                new(5, Color.FromArgb(50, 162, 193)),
                new(6, Color.FromArgb(17, 61, 209)),
                new(7, Color.FromArgb(102, 39, 173)),
                new(8, Color.FromArgb(193, 55, 55)),
                new(9, Color.FromArgb(1, 22, 91)),
                new(10, Color.FromArgb(88, 24, 69)),
                new(11, Color.FromArgb(255, 195, 0)),
                new(12, Color.FromArgb(193, 55, 153))
            }.FirstOrDefault(i => i.Key == value).Value :
            new List<KeyValuePair<int, Color>>() {
                new(1, Color.FromArgb(52, 152, 219)),
                new(2, Color.FromArgb(142, 68, 173)),
                new(3, Color.FromArgb(241, 196, 15)),
                new(4, Color.FromArgb(39, 174, 96)),
                new(5, Color.FromArgb(211, 84, 0)),
                new(6, Color.FromArgb(231, 76, 60))
            }.FirstOrDefault(i => i.Key == value).Value;
        }

        /// <summary>
        /// Wraps the palette colour in an iText DeviceRgb, so PDF output and the hex strings below
        /// draw from the same palette.
        /// </summary>
        public static iText.Kernel.Colors.Color ToColor(this int value, bool isGlassType) {
            var color = value.GetBaseColor(isGlassType);
            return new DeviceRgb(color);
        }

        public static string ToColorAsHex(this int value, bool isGlassType) {
            var color = value.GetBaseColor(isGlassType);
            // Alpha is dropped and each channel becomes two upper-case hex digits; for example,
            // glass type 3, which is (50, 166, 49), becomes "#32A631".
            return $"#{color.R:X2}{color.G:X2}{color.B:X2}";
        }

        // Component
        public static bool IsFeminine(this Component value) =>
            value switch {
                Component.GlassFittingBrands or Component.GlassFittingOrdersAll or
                    Component.GlassFittingOrdersDetails or Component.GlassSheets or
                    Component.MissingGlassFittings or Component.PayrollDetails or
                    Component.PayrollPeriods or Component.Sales or Component.SaleNote => true,
                _ => false
            };

        /// <summary>
        /// Reads the "&lt;Name&gt;_Plural" entry of the Component resources; lower-casing goes
        /// through the LocalizedString's Value, otherwise the localized string is returned as it
        /// is.
        /// </summary>
        public static string Plural(this Component value, ILocalizer localizer, bool toLower = false) {
            return !toLower
                ? localizer.Component[value.GetName() + "_Plural"]
                : localizer.Component[value.GetName() + "_Plural"].Value.ToLower();
        }

        /// <summary>
        /// Any culture other than en-US, en-GB included, gets the lower-cased plural; en-US keeps
        /// the resource casing.
        /// </summary>
        public static string PluralFromCulture(this Component value, ILocalizer localizer) =>
            Plural(value, localizer, !Equals(CultureInfo.CurrentCulture, new CultureInfo("en-US")));

        public static string PluralToLowerFromCulture(this Component value, ILocalizer localizer) =>
            !Equals(CultureInfo.CurrentCulture, new CultureInfo("en-US"))
                ? Plural(value, localizer, true)
                : Plural(value, localizer);

        public static string Singular(this Component value, ILocalizer localizer, bool toLower = false) {
            return !toLower
                ? localizer.Component[value.GetName() + "_Singular"]
                : localizer.Component[value.GetName() + "_Singular"].Value.ToLower();
        }

        public static string SingularFromCulture(this Component value, ILocalizer localizer) =>
            Singular(value, localizer, !Equals(CultureInfo.CurrentCulture, new CultureInfo("en-US")));

        public static string SingularToLowerFromCulture(this Component value, ILocalizer localizer) =>
            !Equals(CultureInfo.CurrentCulture, new CultureInfo("en-US"))
                ? Singular(value, localizer, true)
                : Singular(value, localizer);

        /// <summary>
        /// Picks the noun form by culture: outside en-US the lower-cased plural, in en-US the
        /// singular with resource casing. PageTitle feeds this into its title format.
        /// </summary>
        public static string PluralOrSingularFromCulture(this Component value, ILocalizer localizer) =>
            !Equals(CultureInfo.CurrentCulture, new CultureInfo("en-US"))
                ? Plural(value, localizer, true)
                : Singular(value, localizer);

        /// <summary>
        /// Chooses "Article" or "Article-Fem" from IsFeminine; unlike Plural and Singular, toLower
        /// defaults to true here and in the two methods that follow.
        /// </summary>
        public static string Article(this Component value, ILocalizer localizer, bool toLower = true) {
            var article = localizer.Shared["Article" + (value.IsFeminine() ? "-Fem" : string.Empty)];
            return !toLower ? article : article.ToString().ToLower();
        }

        public static string DefiniteArticle(this Component value, ILocalizer localizer, bool toLower = true) {
            var definiteArticle = localizer.Shared["DefiniteArticle" + (value.IsFeminine() ? "-Fem" : string.Empty)];
            return !toLower ? definiteArticle : definiteArticle.ToString().ToLower();
        }

        public static string Preposition(this Component value, ILocalizer localizer, bool toLower = true) {
            var preposition = localizer.Shared["Preposition" + (value.IsFeminine() ? "-Fem" : string.Empty)];
            return !toLower ? preposition : preposition.ToString().ToLower();
        }

        public static bool IsATab(this Component value) {
            return value switch {
                Component.GlassFittingOrdersAll or Component.GlassFittingOrdersDetails or Component.PayrollDetails or
                    Component.PayrollPeriods or Component.CutToSize or Component.SaleNote or Component.Systems or
                    Component.Measure or Component.IncomeStatementDate or Component.IncomeStatementAll or
                    Component.IncomeStatementDetails => true,
                _ => false,
            };
        }

        /// <summary>
        /// Most filter types belong to one or two specific components. Status is offered to every
        /// component except the four listed, and only in Full display mode. For example, Sales with
        /// Period is true, Sales with Status is false outside Full mode, and filter types with no
        /// arm are false.
        /// </summary>
        public static bool HasFilter(
            this Component value,
            FilterType filterType,
            ComponentDisplayMode displayMode = ComponentDisplayMode.Full) =>
            filterType switch {
                FilterType.DeliveryStatus => value == Component.GlassFittingOrdersAll,
                FilterType.DeliveryType => value == Component.GlassFittingOrdersAll,
                FilterType.Period => value == Component.Sales || value == Component.GlassFittingReport,
                FilterType.PriceType => value == Component.GlassFittingReport,
                FilterType.PriorityType => value == Component.ProcessOrders,
                FilterType.Process => value == Component.ProcessOrders,
                FilterType.SaleConcept => value == Component.ProcessOrders,
                FilterType.Status =>
                    value is not (Component.MissingGlassFittings or Component.ProcessOrders
                              or Component.ProcessFab or Component.ProcessAssm) &&
                    displayMode == ComponentDisplayMode.Full,
                _ => false
            };

        /// <summary>
        /// Chooses which Grid resource key formats the page title; the three report components
        /// share "ReportTitle", and anything unlisted uses "Title".
        /// </summary>
        private static string BasedTitle(this Component value) {
            return value switch {
                Component.CustomerReport or Component.GlassFittingReport or
                    Component.ProcessErrorReport => "ReportTitle",
                Component.GlassFittingOrders => "GlassFittingOrdersTitle",
                Component.Statement => "IncomeStatementTitle",
                Component.Payrolls => "PayrollTitle",
                Component.SalesControl => "SalesControlTitle",
                _ => "Title",
            };
        }

        /// <summary>
        /// The chosen title key is formatted with the culture-dependent noun as its argument, so
        /// Sales outside en-US gets the lower-cased plural and in en-US the singular.
        /// </summary>
        public static string PageTitle(this Component value, ILocalizer localizer) =>
            localizer.Grid[value.BasedTitle(), value.PluralOrSingularFromCulture(localizer)];

        /// <summary>
        /// Formats "&lt;ModalType&gt;_Title" with three arguments in a fixed order. The first is
        /// the definite article for Add and the preposition for any other type, the second is the
        /// lower-cased "New" or "New-Fem", and the third is the lower-cased singular. The resource
        /// text decides which placeholders appear.
        /// </summary>
        public static string ModalTitle(this Component value, ModalType type, ILocalizer localizer) =>
            localizer.Modal[type.GetName() + "_Title",
                type == ModalType.Add
                    ? value.DefiniteArticle(localizer)
                    : value.Preposition(localizer),
                localizer.Shared["New" + (value.IsFeminine() ? "-Fem" : string.Empty)].Value.ToLower(),
                value.Singular(localizer, true)];

        public static string PdfFilename(this Component value, ILocalizer localizer) =>
            localizer.Component[value.GetName() + "_PdfFilename"];

        public static string PdfTitle(this Component value, ILocalizer localizer) =>
            localizer.Component[value.GetName() + "_PdfTitle"];

        /// <summary>
        /// Builds a lower-case storage key that includes the role, so each role keeps its own
        /// setting; for example, Sales with UserRole.Unknown gives "sales_items_per_page_unknown".
        /// GridState and GridFilters follow the same pattern.
        /// </summary>
        public static string ItemsPerPage(this Component value, UserRole userRole) =>
            $"{value.GetName().ToLower()}_items_per_page_{userRole.GetName().ToLower()}";

        public static string GridState(this Component value, UserRole userRole) =>
            $"{value.GetName().ToLower()}_grid_state_{userRole.GetName().ToLower()}";

        public static string GridFilters(this Component value, UserRole userRole) =>
            $"{value.GetName().ToLower()}_grid_filters_{userRole.GetName().ToLower()}";

        // CultureInfo
        public static string GetName(this CultureInfo cultureInfo, ILocalizer localizer) =>
            localizer.Shared[$"CultureName_{cultureInfo.LCID}"];

        // DateTime
        public static DateTime AddBusinessDays(this DateTime current, int days) {
            // Steps one calendar day at a time in the direction of the sign and repeats a step
            // whenever it lands on Sunday (DayOfWeek 0); Saturdays count as business days. For
            // example, Saturday plus 1 skips Sunday and returns Monday. A count of zero returns
            // the input unchanged, even when it is a Sunday.
            var sign = Math.Sign(days);
            var workingDays = Math.Abs(days);
            for (var i = 0; i < workingDays; i++) {
                do {
                    current = current.AddDays(sign);
                } while ((int)current.DayOfWeek == 0);
            }

            return current;
        }

        /// <summary>
        /// u is the number of days since the culture's first day of the week, wrapped into 0–6. For
        /// example, with Monday (1) as the first day, a Sunday (0) gives -1, which becomes 6, so
        /// the result is the previous Monday at midnight.
        /// </summary>
        public static DateTime FirstDayOfPeriod(this DateTime current) {
            var culture = Thread.CurrentThread.CurrentCulture;
            var u = (int)current.DayOfWeek - (int)culture.DateTimeFormat.FirstDayOfWeek;
            if (u < 0) { u += 7; }
            return current.AddDays(-u).Date;
        }

        /// <summary>
        /// Adds 14 days to the period start, so the range from a Monday runs to the Monday two
        /// weeks later; both ends are at midnight, spanning fifteen calendar dates.
        /// </summary>
        public static DateTime LastDayOfPeriod(this DateTime current) =>
            current.FirstDayOfPeriod().AddDays(14);

        // DateTimeRange
        public static string ToShortString(this Havit.DateTimeRange value) {
            // With both ends missing the result is empty; with only one end set, that date fills
            // both sides, so a start date alone gives "d_d" in the current culture's short date
            // format.
            if (value.StartDate == null && value.EndDate == null) { return string.Empty; }

            return $"{(value.StartDate ?? value.EndDate)?.ToShortDateString()}_{(value.EndDate ?? value.StartDate)?.ToShortDateString()}";
        }

        // Enum
        private static void EnumValueCheck<TEnum>(this TEnum value) where TEnum : Enum {
            // The value can only be null when TEnum is System.Enum itself, since concrete enum
            // types are value types.
            if (value == null) { throw new InvalidOperationException("The supplied value is null."); }
        }

        /// <summary>
        /// GetType would throw on null, which is why GetName and ToString call EnumValueCheck
        /// before this check.
        /// </summary>
        private static void EnumTypeCheck<TEnum>(this TEnum value) where TEnum : Enum {
            var enumType = value.GetType();
            if (enumType.IsEnum == false) { throw new InvalidOperationException("The supplied value is not an enum."); }
        }

        /// <summary>
        /// Rejects only a null string; whether the text names a member is decided later by
        /// Enum.Parse or Enum.ToObject.
        /// </summary>
        private static void EnumDefinedCheck<TEnum>(this string value) where TEnum : Enum {
            if (value == null) { throw new InvalidOperationException("The supplied value is null."); }
        }

        public static string GetName<TEnum>(this TEnum value, bool localization = false, bool toLower = false) where TEnum : Enum {
            value.EnumValueCheck();
            value.EnumTypeCheck();

            // With localization on, the type name is prefixed, so UserRole.Unknown becomes
            // "UserRole_Unknown". A value with no member makes Enum.GetName return null, leaving
            // only the prefix or an empty string.
            var name = $"{(localization ? value.GetType().Name + "_" : string.Empty)}{Enum.GetName(typeof(TEnum), value)}";

            return !toLower ? name : name.ToLower();
        }

        /// <summary>
        /// Convert.ToInt32 throws OverflowException for enums whose underlying value does not fit
        /// in an int.
        /// </summary>
        public static int ToInt<TEnum>(this TEnum value) where TEnum : Enum => Convert.ToInt32(value);

        public static string ToString<TEnum>(this TEnum value, ILocalizer localizer, bool asEnum = true, params object[] arguments)
            where TEnum : Enum {
            value.EnumValueCheck();
            value.EnumTypeCheck();

            // The default path reads the Enum resources under "<Type>_<Member>" and formats them
            // with the given arguments.
            if (asEnum) {
                return localizer.Enum[value.GetName(true), arguments];
            }

            // TabType values can also be read from the Tab resources by bare member name; any
            // other enum with asEnum false throws.
            if (typeof(TEnum) == typeof(TabType)) {
                return localizer.Tab[value.GetName(), arguments];
            }

            throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }

        public static TEnum To<TEnum>(this string value) where TEnum : struct, Enum {
            value.EnumDefinedCheck<TEnum>();
            // Enum.Parse accepts member names and numeric strings; numeric text is converted even
            // when no member has that value.
            return Enum.Parse<TEnum>(value ?? string.Empty);
        }

        public static TEnum To<TEnum>(this int value) where TEnum : Enum {
            $"{value}".EnumDefinedCheck<TEnum>();
            // Routes through the nullable overload so both integer conversions share one cast
            // path.
            return ((int?)value).To<TEnum>();
        }

        public static TEnum To<TEnum>(this int? value) where TEnum : Enum {
            $"{value}".EnumDefinedCheck<TEnum>();
            // Enum.ToObject does not check that the number is defined, so 99 becomes (TEnum)99
            // when no member has that value, and null becomes -1.
            return (TEnum)Enum.ToObject(typeof(TEnum), value ?? -1);
        }

        /// <summary>
        /// For UserRole, both numeric text and member names resolve to the member name; for other
        /// types, Enum.GetName is used, and an undefined value or null, looked up as -1, gives an
        /// empty string.
        /// </summary>
        private static string EnumValue(this Type type, object value) =>
            type == typeof(UserRole)
                ? int.TryParse($"{value}", out var i) ? i.To<UserRole>().GetName() : $"{value}".To<UserRole>().GetName()
                : Enum.GetName(type, value ?? -1) ?? string.Empty;

        /// <summary>
        /// Builds the same "&lt;Type&gt;_&lt;Member&gt;" key as ToString, but from a runtime Type
        /// instead of a generic argument.
        /// </summary>
        private static string EnumToString(this Type type, object value, ILocalizer localizer, params object[] arguments) =>
            localizer.Enum[$"{type.Name}_{type.EnumValue(value)}", arguments];

        /// <summary>
        /// Passing string.Empty to the params array formats the resource with a single empty-string
        /// argument.
        /// </summary>
        private static KeyValuePair<int, string> ToKeyValuePair<TEnum>(this TEnum value, ILocalizer localizer)
            where TEnum : Enum =>
            new(value.ToInt(), value.ToString(localizer, arguments: string.Empty));

        /// <summary>
        /// Pairs the member name with its localized text, for lists keyed by name instead of
        /// number.
        /// </summary>
        private static KeyValuePair<string, string> ToStringKeyValuePair<TEnum>(this TEnum value, ILocalizer localizer)
            where TEnum : Enum =>
            new(value.GetName(), value.ToString(localizer));

        /// <summary>
        /// Each value from GetValues&lt;TEnum&gt;() becomes an (int, localized text) pair; ToList
        /// builds the list immediately, using the culture current at the time of the call.
        /// </summary>
        public static IEnumerable<KeyValuePair<int, string>> ToCollection<TEnum>(this ILocalizer localizer) where TEnum : Enum =>
            GetValues<TEnum>().Cast<object>()
                .Select(o => ToKeyValuePair((TEnum)o, localizer))
                .ToList();
    }
}
