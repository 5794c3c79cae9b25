/*
 * Builds the Blazor authentication state from a JWT kept in local storage under a per-tenant key.
 * The token's payload becomes the identity's claims, and the token is attached to the data service
 * and checked there. A missing or rejected token yields an anonymous principal, and listeners are
 * notified on every call.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Components.Authorization;
using System.Security.Claims;
using System.Text.Json;
using System.Threading.Tasks;
using WebApp.Support.Storage;
using static WebApp.Support.Extensions.Extensions;
using WebApp.Services;
using System.Collections.Generic;
using WebApp.Services.Utility;

namespace WebApp.Providers
{
   public class AuthenticationStateProvider : Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider
   {
      #region Entities
      private readonly ILocalStorage    _localStorage;
      private readonly IDataService     _dataService;
      private readonly IUtilityService  _utilityService;
      #endregion

      #region Construtor
      public AuthenticationStateProvider(ILocalStorage localStorage, IDataService dataService, IUtilityService utilityService)
      {
         _localStorage = localStorage;
         _dataService = dataService;
         _utilityService = utilityService;
      }
      #endregion

      public override async Task<AuthenticationState> GetAuthenticationStateAsync()
      {
         // The key is "jwt_" plus the stored tenant_id, or the branch office number if none is
         // stored; tenant 3 gives "jwt_3".
         string key = $"jwt_{_localStorage.Get<int>("tenant_id", _utilityService.GetBranchOffice(false).ToInt())}";
         string jwt = _localStorage.Get(key, string.Empty);
         ClaimsIdentity identity = new();

         // Cleared first so a token from an earlier call does not stay attached when storage now
         // holds none.
         _dataService.ClearAuthToken();
         if (!string.IsNullOrEmpty(jwt))
         {
            identity = new(ParseClaims(jwt), "jwt");
            _dataService.AddAuthToken(jwt);
            // A null result from CheckToken counts as a failure, so the token is dropped and the
            // identity is reset to unauthenticated.
            if (!((await _dataService.CheckToken()) ?? false))
            {
               _dataService.ClearAuthToken();
               identity = new ClaimsIdentity();
            }
         }

         AuthenticationState state = new(new ClaimsPrincipal(identity));
         NotifyAuthenticationStateChanged(Task.FromResult(state));
         return state;
      }

      #region Methods

      private static IEnumerable<Claim> ParseClaims(string jwt)
      {
         // Decodes only the payload, the second dot-separated segment, and turns each top-level
         // entry into a claim holding its value's string form.
         return JsonSerializer.Deserialize<Dictionary<string, object>>(ParseBase64WithoutPadding(jwt.Split('.')[1]), (JsonSerializerOptions?)null).Select((KeyValuePair<string, object> i) => new Claim(i.Key, i.Value.ToString() ?? string.Empty));
      }

      private static byte[] ParseBase64WithoutPadding(string base64)
      {
         base64 = base64.Replace('-', '+').Replace('_', '/');
         // Base64url drops padding, so a remainder of 2 needs "==" and a remainder of 3 needs "=";
         // a 6-character segment becomes 8.
         switch (base64.Length % 4)
         {
            case 2: base64 += "=="; break;
            case 3: base64 += "="; break;
         }
         return Convert.FromBase64String(base64);
      }

      #endregion
   }
}
