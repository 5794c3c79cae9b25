/*
 * Declares the contract for fetching and sending the app's data: single-item and paged Get
 * overloads for reads, and Post, Put and Delete for writes, plus server date, logo and Firebase
 * token lookups. The auth token and database name come in through void setters rather than with
 * each request, so they are state the implementation keeps between calls. CheckToken returns a
 * nullable bool, so callers must handle null as well as true and false.
 */
using Data.Utilities;
using Havit.Blazor.Components.Web.Bootstrap;
using WebApp.Support.Extensions;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using System.Text.Json;
using Havit.Blazor.Components.Web;
using Blazored.LocalStorage;
using BlazorDownloadFile;
using Data.Models;
using Google.Cloud.Firestore;
using iText.IO.Image;
using iText.Layout.Element;
using Newtonsoft.Json;
using Polly;
using Polly.Retry;
using WebApp.Localization;
using WebApp.Services.Notification;
using WebApp.Support;
using WebApp.Support.Enums;

namespace WebApp.Services;

#region IDataService

/// <summary>
/// Paged reads come three ways: from an HxGrid data provider request, from an orderBy with a page
/// number (page 1 and 10 per page by default), or with separate view and result types; each takes
/// an optional start/end pair and an extra query string.
/// </summary>
public interface IDataService
{
    #region Methods

    /// <summary>
    /// CheckToken.
    /// </summary>
    Task<bool?> CheckToken();

    #region Request

    /// <summary>
    /// Get.
    /// </summary>
    Task<DateTime> GetDate(bool forceRefresh = false);

    /// <summary>
    /// LocalDate.
    /// </summary>
    DateTime GetLocalDate();

    /// <summary>
    /// GetLogo.
    /// </summary>
    Task<Image> GetLogo();

    Task<string> GetFirebaseToken();

    /// <summary>
    /// Get.
    /// </summary>
    Task<TItem> Get<TItem>(int? id = null, string query = null);

    /// <summary>
    /// Get.
    /// </summary>
    Task<PagedResult<TView>> Get<TView>(GridDataProviderRequest<TView> request, int pageSize = 10, (string Start, string End)? query = null, string extraQuery = null);

    /// <summary>
    /// Get.
    /// </summary>
    Task<PagedResult<TView>> Get<TView>(string orderBy, int pageSize = 10, int page = 1, (string Start, string End)? query = null, string extraQuery = null);

    /// <summary>
    /// Get.
    /// </summary>
    Task<PagedResult<TResult>> Get<TResult, TView>(string orderBy, int pageSize = 10, int page = 1, (string Start, string End)? query = null, string extraQuery = null);

    #endregion

    #region Command

    /// <summary>
    /// Post.
    /// </summary>
    Task<TItem1> Post<TItem1, TItem2>(TItem2 item);

    /// <summary>
    /// Post.
    /// </summary>
    Task<TItem> Post<TItem>(TItem item);

    /// <summary>
    /// Put.
    /// </summary>
    Task<bool> Put<TItem>(TItem item, string query = null);

    /// <summary>
    /// Delete.
    /// </summary>
    Task<bool> Delete<TItem>(int? id);

    #endregion

    /// <summary>
    /// ClearAuthToken.
    /// </summary>
    void ClearAuthToken();

    /// <summary>
    /// AddAuthToken.
    /// </summary>
    void AddAuthToken(string token);

    /// <summary>
    /// SetDatabase
    /// </summary>
    void SetDatabase(string dbName);

    #endregion
}
#endregion
