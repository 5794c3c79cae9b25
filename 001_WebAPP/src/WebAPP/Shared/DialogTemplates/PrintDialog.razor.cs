/*
 * Code-behind for a generic dialog whose result is a PrintMode; it takes the item, dialog type and
 * component settings as parameters and builds a localized title from them.
 */
using System.ComponentModel.DataAnnotations;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using WebApp.Support.Components;
using WebApp.Support.Components.Settings;
using WebApp.Localization;
using WebApp.Localization.Di;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using PrintMode = WebApp.Support.Enums.PrintMode;

namespace WebApp.Shared.DialogTemplates;

public partial class PrintDialog<TItem> : HxDialogBase<PrintMode>
{
    [Inject] private ILocalizer Loc { get; set; } = null!;
    [Parameter, EditorRequired] public TItem Item { get; set; } = default!;
    [Parameter, EditorRequired] public GridDialogType Type { get; set; }
    [Parameter, EditorRequired] public ComponentSettings? Settings { get; set; }
    /// <summary>
    /// The key is the type's GetName result plus "_Title", filled with the component's article and
    /// singular; a null Settings passes two empty strings.
    /// </summary>
    private string? Title => Loc.Dialog[Type.GetName() + "_Title", Settings?.Component.Article(Loc) ?? string.Empty, Settings?.Component.Singular(Loc) ?? string.Empty];
    private readonly PrintModel _printModel = new PrintModel();

    public class PrintModel
    {
        /// <summary>
        /// Each dialog instance starts at 1.
        /// </summary>
        public int Value { get; set; } = 1;
    }
}
