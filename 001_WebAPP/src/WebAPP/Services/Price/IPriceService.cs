/*
 * Declares price calculation for cut-to-size and measure orders; each overload returns only a
 * Task, so no price comes back as a return value.
 */
using System.Linq.Expressions;
using Data.Models;
using Data.Support;
using Data.Support.Enums;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Notification;

namespace WebApp.Services.Price;

#region IPriceService

/// <summary>
/// IPriceService.
/// </summary>
public interface IPriceService
{
    #region Methods
    /// <summary>
    /// Get.
    /// </summary>
    Task GetPrice(OrderCutToSize model);
    Task GetPrice(OrderMeasure model);
    #endregion
}
#endregion
