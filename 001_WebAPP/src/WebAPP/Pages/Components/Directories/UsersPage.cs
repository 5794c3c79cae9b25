/*
 * Serves /directory/users by placing the Users component inside an HxCard. Only the Administration
 * role is listed, so users without it get the Authorization view from AuthorizeRouteView instead.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Components.Directory;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Pages.Components.Directories
{
    [Authorize(Roles = nameof(UserRole.Administration))]
    [Route("/directory/users")]
    public class UsersPage : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxCard>(0);
            // BodyTemplate carries the Users component as the card's body.
            builder.AddAttribute(1, "BodyTemplate", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.OpenComponent<Users>(2);
                bodyBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
