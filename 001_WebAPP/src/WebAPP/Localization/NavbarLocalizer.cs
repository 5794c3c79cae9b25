/*
 * Marker type for Localizer.Navbar; unlike its siblings it is not abstract.
 */
namespace WebApp.Localization;

public class NavbarLocalizer
{
}
