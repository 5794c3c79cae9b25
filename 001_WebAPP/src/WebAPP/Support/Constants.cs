using Havit.Blazor.Components.Web.Bootstrap;
using WebApp.Support.Enums;

namespace WebApp.Support;

/// <summary>
/// Values shared by the whole app: button looks, page sizes and the cultures offered.
/// </summary>
public static class Constants
{
    /// <summary>
    /// Page sizes offered by the grids; the first one is the default.
    /// </summary>
    public static readonly int[] ItemsPerPage = [10, 25, 50, 100];

    /// <summary>
    /// Cultures offered by the language switch; es-MX is the default.
    /// </summary>
    public static readonly string[] SupportedCultures = ["es-MX", "en-US"];

    /// <summary>
    /// Makes a button show a value without reacting to clicks.
    /// </summary>
    public static readonly Dictionary<string, object> ReadonlyAttributes = new() { ["disabled"] = true, ["style"] = "opacity: 1" };

    public static readonly Dictionary<ButtonType, ButtonSettings> ButtonSettingsMap = new()
    {
        [ButtonType.Barcode] = new() { Color = ThemeColor.Dark, Icon = BootstrapIcon.Search },
        [ButtonType.Cancel] = new() { Color = ThemeColor.Secondary, Icon = BootstrapIcon.X },
        [ButtonType.Clear] = new() { Color = ThemeColor.Warning, Icon = BootstrapIcon.ArrowRepeat },
        [ButtonType.Clone] = new() { Color = ThemeColor.Info, Icon = BootstrapIcon.CardChecklist },
        [ButtonType.Customers] = new() { Color = ThemeColor.Primary, Icon = BootstrapIcon.Person },
        [ButtonType.Delete] = new() { Color = ThemeColor.Danger, Icon = BootstrapIcon.XCircleFill },
        [ButtonType.Employees] = new() { Color = ThemeColor.Primary, Icon = BootstrapIcon.PersonSquare },
        [ButtonType.Filters] = new() { Color = ThemeColor.Secondary, Icon = BootstrapIcon.ListColumns },
        [ButtonType.Help] = new() { Color = ThemeColor.Info, Icon = BootstrapIcon.InfoSquare },
        [ButtonType.Invisible] = new() { Color = ThemeColor.Link, CssClass = "invisible" },
        [ButtonType.Extras] = new() { Color = ThemeColor.Secondary, Icon = BootstrapIcon.Gear },
        [ButtonType.Print] = new() { Color = ThemeColor.Secondary, Icon = BootstrapIcon.Book },
        [ButtonType.Restore] = new() { Color = ThemeColor.Success, Icon = BootstrapIcon.ArrowRepeat },
        [ButtonType.SaleOption] = new() { Color = ThemeColor.Primary, Outline = true },
        [ButtonType.Submit] = new() { Color = ThemeColor.Primary, Icon = BootstrapIcon.CheckCircleFill },
        [ButtonType.Update] = new() { Color = ThemeColor.Warning, Icon = BootstrapIcon.Pencil },
        [ButtonType.SavePrice] = new() { Color = ThemeColor.Success, Icon = BootstrapIcon.CurrencyDollar }
    };
}
