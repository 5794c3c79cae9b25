/*
 * Acts as the landing page for signed-in users. It renders nothing itself and sends each user to a
 * start page chosen from their role claims. The authentication state arrives as the cascading
 * parameter that App sets up.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Routing;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Pages
{
    [Authorize]
    [Route("/")]
    public class Index : ComponentBase
    {
        [CascadingParameter]
        private Task<AuthenticationState> AuthenticationState { get; set; } = null!;

        protected override async Task OnInitializedAsync()
        {
            var authenticationState = await AuthenticationState;
            var claims = authenticationState.User.Claims;
            
            foreach (var claim in claims)
            {
                if (claim.Type != ClaimTypes.Role)
                {
                    continue;
                }
                
                // Navigation happens for each role claim in turn. A user with no role claim is not
                // redirected at all.
                NavigationManager.NavigateTo(Path(claim.Value.To<UserRole>()) ?? string.Empty, forceLoad: false);
            }
        }
        
        /// <summary>
        /// Administration and Accounting both go to the sale list, Sales to sales control,
        /// Operation to order processing and Warehouse to glass-fitting orders. Null or any other
        /// value falls to the sign-in path.
        /// </summary>
        private static string? Path(UserRole? role = null) =>
            role switch
            {
                (UserRole.Administration) => NavigationPath.SaleAll.ToUrl(),
                (UserRole.Accounting) => NavigationPath.SaleAll.ToUrl(),
                (UserRole.Sales) => NavigationPath.SaleControl.ToUrl(),
                (UserRole.Operation) => NavigationPath.OrderProcess.ToUrl(),
                (UserRole.Warehouse) => NavigationPath.OrderGlassFittings.ToUrl(),

                _ => NavigationPath.AuthSignIn.ToUrl(),
            };
        
        [Inject]
        private NavigationManager NavigationManager { get; set; } = null!;
    }
}
