/*
 * Declares an empty component class in the WebApp namespace. The using directives here are not
 * marked global, so by C# rules they apply only inside this file and do not reach the other files
 * of the program.
 */
using System.Security.Claims;
using Blazored.FluentValidation;
using Blazored.LocalStorage;
using BlazorDownloadFile;
using Firebase.Auth;
using Google.Cloud.Firestore;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using iText.Commons.Actions;
using iText.IO.Font.Constants;
using iText.IO.Image;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Pdf;
using iText.Kernel.Utils;
using iText.Layout;
using iText.Layout.Element;
using iText.Layout.Properties;
using iText.Licensing.Base;
using Microsoft.AspNetCore.Components;
using ObjectsComparer;
using Polly;
using WebApp.Models.FilterModel;
using WebApp.Models.GlassFittingModel;
using WebApp.Models.LogModel;
using WebApp.Models.NotificationModel;
using WebApp.Models.RemoteDatabaseModel;
using WebApp.Models.SalesModel;
using WebApp.Shared.Input;
using WebApp.Shared.Path;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Routing;
using WebApp.Validation.RemoteDatabaseModel;

namespace WebApp;

/// <summary>
/// With no members, it inherits every ComponentBase default, so it renders an empty tree wherever
/// it is placed.
/// </summary>
public class _Imports : ComponentBase
{
}
