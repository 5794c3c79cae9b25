/*
 * Groups the app's localized text by UI area behind one interface: a caller picks an area
 * property, then indexes it by key, as PayrollPeriodDates does with
 * localizer.Form["Label_AutoPeriod"].
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace WebApp.Localization.Di;

public interface ILocalizer
{
    /// <summary>
    /// Each property is typed by its own marker class, and IStringLocalizer&lt;T&gt; looks up
    /// resources by T, so each area reads its own resource set.
    /// </summary>
    IStringLocalizer<AuthLocalizer> Auth { get; }
    IStringLocalizer<ComponentLocalizer> Component { get; }
    IStringLocalizer<DialogLocalizer> Dialog { get; }
    IStringLocalizer<EnumLocalizer> Enum { get; }
    IStringLocalizer<FilterLocalizer> Filter { get; }
    IStringLocalizer<FormLocalizer> Form { get; }
    IStringLocalizer<GridLocalizer> Grid { get; }
    IStringLocalizer<HeaderLocalizer> Header { get; }
    IStringLocalizer<ModalLocalizer> Modal { get; }
    IStringLocalizer<NavbarLocalizer> Navbar { get; }
    IStringLocalizer<NotificationLocalizer> Notification { get; }
    IStringLocalizer<SidebarLocalizer> Sidebar { get; }
    IStringLocalizer<SharedLocalizer> Shared { get; }
    IStringLocalizer<SystemLocalizer> System { get; }
    IStringLocalizer<TabLocalizer> Tab { get; }
    IStringLocalizer<ExtraLocalizer> Extra { get; }

}
