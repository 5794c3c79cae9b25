
namespace WebApp.Support.Enums;

/// <summary>
/// Enum declares authorization status types for sign in.
/// </summary>
public enum AuthorizationStatus
{
	/// <summary>
	/// The string values are Spanish text meant for display.
	/// </summary>
	[StringValue("Validando")]
	Authorizing,

	[StringValue("No autorizado")]
	NotAuthorized
}
