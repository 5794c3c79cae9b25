using WebApp.Support.Enums;

namespace WebApp.Support.Configuration;

/// <summary>
/// Application settings that Config supplies.
/// </summary>
public interface IConfig
{
    string PictureNotAvailable();

    string RoleClaimUri();

    string Path(UserRole? role = null);
}
