/*
 * Filters a list can apply; each Description is nameof its member, so the text equals the name,
 * and several names match other enums here, such as PriceType and SaleConcept.
 */
using System.ComponentModel;

namespace WebApp.Support.Enums;

#region FilterType

/// <summary>
/// FilterType.
/// </summary>
public enum FilterType
{
    [Description(nameof(DeliveryStatus))]
    DeliveryStatus,
    [Description(nameof(DeliveryType))]
    DeliveryType,
    [Description(nameof(Period))]
    Period,
    [Description(nameof(PriceType))]
    PriceType,
    [Description(nameof(PriorityType))]
    PriorityType,
    [Description(nameof(Process))]
    Process,
    [Description(nameof(SaleConcept))]
    SaleConcept,
    [Description(nameof(Status))]
    Status,
    [Description(nameof(Year))]
    Year
}
#endregion
