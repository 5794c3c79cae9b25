// Stands in for the Havit Blazor library's enums, settings, icons and small types that the glass-shop app names.
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace Havit
{
    /// <summary>A date range; either end may be open.</summary>
    public struct DateTimeRange
    {
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}

namespace Havit.Collections
{
    public enum SortDirection { Ascending, Descending }
}

namespace Havit.Linq
{
    public static class EnumerableExtensions
    {
        /// <summary>Filters by the predicate only when the condition holds.</summary>
        public static IEnumerable<T> WhereIf<T>(this IEnumerable<T> source, bool condition, Func<T, bool> predicate)
            => condition ? source.Where(predicate) : source;
    }
}

namespace Havit.Blazor.Components.Web
{
    /// <summary>
    /// The library's AddHxServices adds its own services to the collection; this stub returns the
    /// collection unchanged.
    /// </summary>
    public static class HxServiceCollectionExtensions
    {
        /// <summary>The stand-in keeps its state in the components, so there is nothing to register.</summary>
        public static IServiceCollection AddHxServices(this IServiceCollection services) => services;
    }
}

namespace Havit.Blazor.Components.Web.Bootstrap
{
    public enum ThemeColor { None, Primary, Secondary, Success, Danger, Warning, Info, Light, Dark, Link }
    public enum ModalSize { Regular, Small, Large, ExtraLarge, X2Large }
    public enum ModalFullscreen { Disabled, ExtraLargeDown }
    public enum ModalBackdrop { True, False, Static }
    public enum OffcanvasSize { Regular, Small, Large }
    public enum OffcanvasRenderMode { OpenOnly, Always }
    public enum ButtonSize { Regular, Small, Large }
    public enum InputSize { Regular, Small, Large }
    public enum InputType { Text, Password }
    public enum SpinnerType { Border, Grow }
    public enum BadgeType { Regular, RoundedPill }
    public enum CardImagePlacement { Top, Bottom }
    public enum ListGroupHorizontal { Never, Always, XxlUp }
    public enum TabPanelRenderMode { AllTabs, ActiveTabOnly, Lazy }
    public enum TabPanelVariant { Standard, Card, Pills }
    public enum ValidationMessageMode { Regular, None }
    public enum ColorMode { Auto, Light, Dark }

    internal static class Css
    {
        public static string Join(params string?[] parts) => string.Join(" ", parts.Where(p => !string.IsNullOrWhiteSpace(p)));
        /// <summary>The class the caller passed among the unmatched attributes, merged into the component's own.</summary>
        public static string? Class(this Dictionary<string, object>? attributes) => attributes != null && attributes.TryGetValue("class", out var c) ? c?.ToString() : null;
        public static string Name(this ThemeColor color) => color.ToString().ToLowerInvariant();
        public static string? Suffix(this ButtonSize? size, string prefix) => size switch { ButtonSize.Small => prefix + "-sm", ButtonSize.Large => prefix + "-lg", _ => null };
        public static string? Suffix(this InputSize? size, string prefix) => size switch { InputSize.Small => prefix + "-sm", InputSize.Large => prefix + "-lg", _ => null };
    }

    /// <summary>An icon rendered as an &lt;i&gt; element with its CSS class.</summary>
    public abstract class IconBase
    {
        public abstract string CssClass { get; }
    }

    /// <summary>Bootstrap Icons (the "bootstrap-icons" font): the property name in kebab case is the icon name.</summary>
    public class BootstrapIcon : IconBase
    {
        private readonly string _name;
        private BootstrapIcon([CallerMemberName] string name = "") => _name = Regex.Replace(name, "(?<!^)([A-Z])", "-$1").ToLowerInvariant();
        public override string CssClass => "bi bi-" + _name;

        public static BootstrapIcon ArrowLeft => new(); public static BootstrapIcon ArrowRepeat => new(); public static BootstrapIcon ArrowRight => new();
        public static BootstrapIcon ArrowRightShort => new(); public static BootstrapIcon BarChartLine => new(); public static BootstrapIcon Book => new();
        public static BootstrapIcon Calendar => new(); public static BootstrapIcon Calendar2Week => new(); public static BootstrapIcon CardChecklist => new();
        public static BootstrapIcon CashCoin => new(); public static BootstrapIcon CheckAll => new(); public static BootstrapIcon CheckCircleFill => new();
        public static BootstrapIcon CircleFill => new(); public static BootstrapIcon CurrencyDollar => new(); public static BootstrapIcon CurrencyEuro => new();
        public static BootstrapIcon DatabaseFill => new(); public static BootstrapIcon Dot => new(); public static BootstrapIcon ExclamationCircle => new();
        public static BootstrapIcon ExclamationCircleFill => new(); public static BootstrapIcon Eye => new(); public static BootstrapIcon EyeFill => new();
        public static BootstrapIcon EyeSlashFill => new(); public static BootstrapIcon Flag => new(); public static BootstrapIcon Gear => new();
        public static BootstrapIcon GraphUp => new(); public static BootstrapIcon GraphUpArrow => new(); public static BootstrapIcon HandThumbsDown => new();
        public static BootstrapIcon HandThumbsUp => new(); public static BootstrapIcon Inbox => new(); public static BootstrapIcon InfoCircle => new();
        public static BootstrapIcon InfoSquare => new(); public static BootstrapIcon Justify => new(); public static BootstrapIcon KeyFill => new();
        public static BootstrapIcon List => new(); public static BootstrapIcon ListColumns => new(); public static BootstrapIcon Map => new();
        public static BootstrapIcon Pencil => new(); public static BootstrapIcon Person => new(); public static BootstrapIcon PersonCircle => new();
        public static BootstrapIcon PersonPlusFill => new(); public static BootstrapIcon PersonSquare => new(); public static BootstrapIcon PersonVideo3 => new();
        public static BootstrapIcon Rulers => new(); public static BootstrapIcon Search => new(); public static BootstrapIcon ShieldX => new();
        public static BootstrapIcon Tag => new(); public static BootstrapIcon Truck => new(); public static BootstrapIcon UiChecksGrid => new();
        public static BootstrapIcon Wallet => new(); public static BootstrapIcon Wallet2 => new(); public static BootstrapIcon WindowX => new();
        public static BootstrapIcon X => new(); public static BootstrapIcon XCircleFill => new(); public static BootstrapIcon XLg => new();
    }

    public class ButtonSettings
    {
        public ThemeColor? Color { get; set; }
        public bool? Outline { get; set; }
        public IconBase? Icon { get; set; }
        public string? CssClass { get; set; }
    }

    public class CardSettings
    {
        public string? BodyCssClass { get; set; }
    }

    public class GridSettings
    {
        public bool Responsive { get; set; }
        public string? TableCssClass { get; set; }
    }

    public class ModalSettings
    {
        public ModalBackdrop Backdrop { get; set; } = ModalBackdrop.True;
        public bool CloseOnEscape { get; set; } = true;
        public string? BodyCssClass { get; set; }
        public string? FooterCssClass { get; set; }
    }

    public class InputSettings
    {
        public ValidationMessageMode ValidationMessageMode { get; set; } = ValidationMessageMode.Regular;
    }

    public class InputDateRangeSettings
    {
        public bool ShowClearButton { get; set; } = true;
    }

    public class ProgressIndicatorSettings
    {
        public int Delay { get; set; } = 300;
    }

    /// <summary>Holds the app-wide defaults of the grids.</summary>
    public static class HxGrid
    {
        public static GridSettings Defaults { get; } = new();
    }

    /// <summary>Holds the app-wide defaults of the inputs.</summary>
    public static class HxInputBase
    {
        public static InputSettings Defaults { get; } = new();
    }

    /// <summary>Holds the progress indicator defaults (the app only sets them).</summary>
    public static class HxProgressIndicator
    {
        public static ProgressIndicatorSettings Defaults { get; } = new();
    }

    /// <summary>Whether a dialog was confirmed; DialogResult&lt;TValue&gt; adds the value it returned.</summary>
    public class DialogResult
    {
        public bool Successful { get; init; }
    }

    public class DialogResult<TValue> : DialogResult
    {
        public TValue Value { get; init; } = default!;
    }

    public class CalendarDateCustomizationRequest
    {
        public DateTime Date { get; init; }
    }

    public class CalendarDateCustomizationResult
    {
        public bool Enabled { get; set; } = true;
        public string? CssClass { get; set; }
    }

    public class InputDateRangePredefinedRangesItem
    {
        public string Label { get; set; } = "";
        public Havit.DateTimeRange DateRange { get; set; }
    }

    /// <summary>A chip of the filter form: shows a filled filter value and removes it.</summary>
    public class ChipItem
    {
        public RenderFragment ChipTemplate { get; init; } = null!;
        internal Action Remove { get; init; } = null!;
    }

    public class SidebarFooterTemplateContext
    {
    }
}
