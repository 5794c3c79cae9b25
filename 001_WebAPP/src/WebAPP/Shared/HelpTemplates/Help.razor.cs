/*
 * Builds the localized status hint for a component as markup. It uses the feminine key variant
 * when the component calls for it, and replaces the <s0> and <s1> placeholders with inactive and
 * active badges.
 */
using WebApp.Localization.Di;
using Microsoft.AspNetCore.Components;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Shared.HelpTemplates;

public class Help : ComponentBase
{
    [Parameter, EditorRequired]
    public Component Component { get; set; }
    
    [Parameter]
    public bool ShowStatus { get; set; }

    [Inject]
    private ILocalizer Loc { get; set; } = null!;

    /// <summary>
    /// Gives a green pill for active and a red pill for inactive.
    /// </summary>
    private string Badge(bool isActive) => $"""
    <span class="badge rounded-pill {(isActive ? "bg-success" : "bg-danger")}">{(isActive ? Loc.Enum["Status_Active"] : Loc.Enum["Status_Inactive"])}</span>
    """;
    private MarkupString CollapseText()
    {
        return (MarkupString) Loc.Form["Hint_Status" + (Component.IsFeminine() ? "-Fem" : string.Empty), Component.GetName()]
            .Value.Replace("<s0>", Badge(false)).Replace("<s1>", Badge(true));
    }
}
