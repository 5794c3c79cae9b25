namespace WebApp.Support.Configuration;

/// <summary>
/// Represents the configuration for the application, including role claim URI, picture not available URL, and path.
/// </summary>
public class Config : IConfig
{
    /// <summary>
    /// Retrieves the default picture.
    /// </summary>
    /// <returns>
    /// A string representing the URL of pictur not available.
    /// </returns>
    public string PictureNotAvailable()
    {
        return "https://firebasestorage.googleapis.com/v0/b/sample-project.appspot.com/o/glass-fittings%2FPictureNotAvailable.jpg?alt=media&token=<storage-token>";
    }

    /// <summary>
    /// Returns the URI for the role claim.
    /// </summary>
    /// <returns>
    /// The URI representing the role claim.
    /// </returns>
    public string RoleClaimUri()
    {
        // This is the standard role claim type URI, the same value as ClaimTypes.Role. Role claims
        // are looked up under this exact key.
        return "http://schemas.microsoft.com/ws/2008/06/identity/claims/role";
    }

    /// <summary>
    /// Represents a method that returns a string based on the specified user role.
    /// </summary>
    /// <param name="role">
    /// The user role for which the path needs to be determined. If null, the default path will be returned.
    /// </param>
    /// <returns>
    /// The path based on the specified user role.
    /// </returns>
    public string Path(UserRole? role = null)
    {
        // With no role, the bare sign-in URL is returned without the "v/" prefix.
        if (role is null)
        {
            return NavigationPath.AuthSignIn.ToUrl();
        }
        
        // A role outside this table still gets the "v/" prefix around the sign-in URL. This
        // differs from the null case.
        var path = role switch
        {
            UserRole.Administration => "sale/all",
            UserRole.Accounting => "sale/all",
            UserRole.Sales => "sale/control",
            UserRole.Operation => "order/process",
            UserRole.Warehouse => "order/glass-fittings",
            _ => NavigationPath.AuthSignIn.ToUrl()
        };

        // Every role path is placed under "v/". For Operation this gives "v/order/process".
        return $"v/{path}";
    }
}
