namespace WebApp.Support.Enums;

#region ServiceType

/// <summary>
/// HTTP verb of a data service call; picks the notification shown for its result.
/// </summary>
public enum ServiceType
{
    Get,
    Post,
    Put,
    Delete
}
#endregion
