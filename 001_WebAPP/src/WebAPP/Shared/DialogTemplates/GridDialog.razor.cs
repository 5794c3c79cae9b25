/*
 * Builds the localized title and HTML body of a dialog about one grid item and closes with an int
 * result. Both texts come from Localizer.Dialog keys formed from the name of the dialog type. The
 * body chooses its key and arguments by the runtime type of Item. Item values are HTML-encoded
 * before they go into markup that is rendered unescaped.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using System.Globalization;
using System.Net;
using WebApp.Localization.Di;
using WebApp.Support.Components.Settings;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using ExtensionsInside = WebApp.Support.Extensions.Extensions;
using Models = Data.Models;

namespace WebApp.Shared.DialogTemplates;
public partial class GridDialog<TItem> : HxDialogBase<int>
{
    #region Variables
    /// <summary>
    /// CSS class passed as a format argument to the generic content template.
    /// </summary>
    private readonly string _style = "text-primary";
    #endregion

    #region Injections
    [Inject] public ILocalizer Localizer { get; set; }
    [Parameter, EditorRequired] public TItem Item { get; set; }
    [Parameter, EditorRequired] public GridDialogType Type { get; set; }
    [Parameter, EditorRequired] public ComponentSettings Settings { get; set; }
    #endregion

    #region Properties
    private string Title
    {
        // Article and singular noun of the component fill the title template. Without settings,
        // empty strings are passed instead.
        get => Localizer.Dialog[$"{Type.GetName()}_Title", Settings?.Component.Article(Localizer) ?? string.Empty, Settings?.Component.Singular(Localizer) ?? string.Empty];
    }
    private MarkupString Content
    {
        get
        {
            // Each order type uses a key suffixed with its OnlyMark result and passes its encoded
            // concept wrapped in strong tags.
            if (Item is Data.Models.OrderCutToSize ctsOrder) return (MarkupString)(string)Localizer.Dialog[$"{Type.GetName()}_Content-Order{ctsOrder.OnlyMark(Settings)}", Encode(ctsOrder.Concept(Localizer)).WrapIn("strong")];
            else if (Item is Data.Models.OrderGlassFitting ghfOrder) return (MarkupString)(string)Localizer.Dialog[$"{Type.GetName()}_Content-Order{ghfOrder.OnlyMark(Settings)}", Encode(ghfOrder.Concept(Localizer)).WrapIn("strong")];
            else if (Item is Data.Models.OrderGlassSheet ghsOrder) return (MarkupString)(string)Localizer.Dialog[$"{Type.GetName()}_Content-Order{ghsOrder.OnlyMark(Settings)}", Encode(ghsOrder.Concept(Localizer)).WrapIn("strong")];
            else if (Item is Data.Models.OrderMeasure meaOrder) return (MarkupString)(string)Localizer.Dialog[$"{Type.GetName()}_Content-Order{meaOrder.OnlyMark(Settings)}", Encode(meaOrder.Concept(Localizer)).WrapIn("strong")];
            else if (Item is int || Item is null) return (MarkupString)(string)Localizer.Dialog[$"{Type.GetName()}_Content"];
            else return (MarkupString)Localizer.Dialog[$"{Type.GetName()}{Extra}_Content", Settings?.Component.Preposition(Localizer) ?? string.Empty, Settings?.Component.SingularFromCulture(Localizer) ?? string.Empty, _style, Encode(Type.ToGridOption().PropertyName(Item, Localizer)), Encode(Type.ToGridOption().PropertyValue(Item, Localizer))].ToString();
        }
    }
    /// <summary>
    /// HTML-encodes the culture-formatted text. A null value ends as an empty string, so templates
    /// never receive null.
    /// </summary>
    private static string Encode(object value) => WebUtility.HtmlEncode(Convert.ToString(value, CultureInfo.CurrentCulture)) ?? string.Empty;
    private string Extra
    {
        get
        {
            string extra = string.Empty;
            // For example, editing an inactive item selects the key ending in Forever_Content.
            // Every other case keeps the plain key.
            if (Type == GridDialogType.Edit && !Item.IsActive()) extra = "Forever";
            return extra;
        }
    }
    #endregion
}
