/*
 * Gathers sixteen typed string localizers behind the ILocalizer interface, so a consumer can take
 * one dependency and reach each resource group through a named property such as Grid or Navbar.
 * Each localizer's generic argument is one of the empty marker classes in WebApp.Localization, and
 * that type is the only thing that tells the sixteen apart. All of them arrive through the
 * constructor and are stored as they are. Nothing here looks up or formats any string itself.
 */
using Microsoft.Extensions.Localization;
using WebApp.Localization;

namespace WebApp.Localization.Di;

public class Localizer : ILocalizer
{
    public IStringLocalizer<AuthLocalizer> Auth { get; set; }
    public IStringLocalizer<ComponentLocalizer> Component { get; set; }
    public IStringLocalizer<DialogLocalizer> Dialog { get; set; }
    public IStringLocalizer<EnumLocalizer> Enum { get; set; }
    public IStringLocalizer<FilterLocalizer> Filter { get; set; }
    public IStringLocalizer<FormLocalizer> Form { get; set; }
    public IStringLocalizer<GridLocalizer> Grid { get; set; }
    public IStringLocalizer<HeaderLocalizer> Header { get; set; }
    public IStringLocalizer<ModalLocalizer> Modal { get; set; }
    public IStringLocalizer<NavbarLocalizer> Navbar { get; set; }
    public IStringLocalizer<NotificationLocalizer> Notification { get; set; }
    public IStringLocalizer<SidebarLocalizer> Sidebar { get; set; }
    public IStringLocalizer<SharedLocalizer> Shared { get; set; }
    /// <summary>
    /// Inside this class an unqualified System resolves to this property, so namespace references
    /// here would need a global:: qualifier.
    /// </summary>
    public IStringLocalizer<SystemLocalizer> System { get; set; }
    public IStringLocalizer<TabLocalizer> Tab { get; set; }
    public IStringLocalizer<ExtraLocalizer> Extra { get; set; }

    public Localizer(IStringLocalizer<AuthLocalizer> auth, IStringLocalizer<ComponentLocalizer> component, IStringLocalizer<DialogLocalizer> dialog, IStringLocalizer<EnumLocalizer> @enum, IStringLocalizer<FilterLocalizer> filter, IStringLocalizer<FormLocalizer> form, IStringLocalizer<GridLocalizer> grid, IStringLocalizer<HeaderLocalizer> header, IStringLocalizer<ModalLocalizer> modal, IStringLocalizer<NavbarLocalizer> navbar, IStringLocalizer<NotificationLocalizer> notification, IStringLocalizer<SidebarLocalizer> sidebar, IStringLocalizer<SharedLocalizer> shared, IStringLocalizer<SystemLocalizer> system, IStringLocalizer<TabLocalizer> tab, IStringLocalizer<ExtraLocalizer> extra)
    {
        Auth = auth;
        Component = component;
        Dialog = dialog;
        Enum = @enum;
        Filter = filter;
        Form = form;
        Grid = grid;
        Header = header;
        Modal = modal;
        Navbar = navbar;
        Notification = notification;
        Sidebar = sidebar;
        Shared = shared;
        System = system;
        Tab = tab;
        Extra = extra;
    }
}
