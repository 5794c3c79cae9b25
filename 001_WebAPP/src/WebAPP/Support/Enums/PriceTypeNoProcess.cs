namespace WebApp.Support.Enums;

#region PriceTypeNoProcess

/// <summary>
/// Contains a list of the different price types.
/// </summary>
public enum PriceTypeNoProcess
{
    /// <summary>
    /// This is a separate enum from PriceType, with its own set of price kinds.
    /// </summary>
    Factory,
    Public,
    Foreign
}
#endregion
