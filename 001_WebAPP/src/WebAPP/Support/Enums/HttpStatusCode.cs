/*
 * Three statuses with Spanish labels; it shares its name with System.Net.HttpStatusCode, so files
 * importing both must qualify it.
 */
using System.Net;

namespace WebApp.Support.Enums;

#region HttpStatusCode

/// <summary>
/// HttpStatusCode.
/// </summary>
public enum HttpStatusCode
{
    [StringValue("Ok")]
    Ok,

    [StringValue("No autorizado")]
    Unauthorized,

    [StringValue("No identificado")]
    Unknown
}
#endregion
