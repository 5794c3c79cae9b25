/*
 * Configures and starts a Blazor WebAssembly client: it mounts the root components, registers
 * authentication, HTTP clients, validators, storage, the application's services and localization,
 * then builds the host. After the build, it reads a saved language from local storage and checks
 * it against the supported cultures. It then sets the default cultures before running the host, so
 * the UI renders in that language.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Blazored.FluentValidation;
using Blazored.LocalStorage;
using BlazorDownloadFile;
using Data.Models;
using FluentValidation;
using Google.Cloud.Firestore;
using Havit.Blazor.Components.Web;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.DependencyInjection;
using WebApp;
using WebApp.Localization.Di;
using WebApp.Providers;
using WebApp.Services;
using WebApp.Services.Entities;
using WebApp.Services.Firebase;
using WebApp.Services.Http;
using WebApp.Services.List;
using WebApp.Services.Notification;
using WebApp.Services.Pdf;
using WebApp.Services.Price;
using WebApp.Services.Theme;
using WebApp.Services.Utility;
using WebApp.Services.Zpl;
using WebApp.Support;
using WebApp.Support.Functions;
using WebApp.Support.Storage;
using HttpClient = System.Net.Http.HttpClient;
using Microsoft.AspNetCore.Components;
using ILocalStorage = WebApp.Support.Storage.ILocalStorage;
using LocalStorage = WebApp.Support.Storage.LocalStorage;
using TimeSpan = System.TimeSpan;
using WebApp.Localization;
using System.Globalization;
using Microsoft.Extensions.DependencyInjection.Extensions;

internal partial class Program
{
    private static async Task Main(string[] args)
    {
        WebAssemblyHostBuilder builder = WebAssemblyHostBuilder.CreateDefault(args);
        // The App component is mounted into the page element with id "app", and HeadOutlet is
        // appended after the head element.
        builder.RootComponents.Add<App>("#app");
        builder.RootComponents.Add<HeadOutlet>("head::after");

        builder.Services.AddAuthorizationCore();
        // Replaces the framework's authentication state source with the application's own
        // provider.
        builder.Services.AddScoped<Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider, WebApp.Providers.AuthenticationStateProvider>();

        // The base address is the app's own origin, so relative request URLs resolve against it.
        // Requests time out after 30 seconds.
        builder.Services.AddScoped(_ => new HttpClient
        {
            BaseAddress = new Uri(builder.HostEnvironment.BaseAddress),
            Timeout = TimeSpan.FromSeconds(30)
        });
        // The typed client is built through the HTTP client factory and is separate from the
        // scoped client registered above.
        builder.Services.AddHttpClient<WebApp.Services.Http.HttpClient>();
        builder.Services
            .AddDataProtection()
            .SetDefaultKeyLifetime(TimeSpan.FromDays(365));

        builder.Services.AddTransient<IValidator<PayrollPeriod>, Data.Utilities.Validation.PayrollPeriodValidator>();
        builder.Services.AddTransient<IValidator<Data.Models.Payroll>, Data.Utilities.Validation.PayrollValidator>();

        builder.Services.AddBlazoredLocalStorage();
        builder.Services.AddScoped<ILocalStorage, LocalStorage>();

        builder.Services.AddScoped<IDataService, DataService>();
        // This is the only singleton among the application services; one instance is shared for
        // the app's whole lifetime.
        builder.Services.AddSingleton<IListService, ListService>();
        builder.Services.AddScoped<IEntityService, EntityService>();
        builder.Services.AddScoped<IPriceService, PriceService>();
        builder.Services.AddScoped<IUtilityService, UtilityService>();
        builder.Services.AddScoped<IZplService, ZplService>();

        builder.Services.AddBlazorDownloadFile(ServiceLifetime.Scoped);

        builder.Services.AddScoped<IPdfService, PdfService>();
        builder.Services.AddScoped<IFirebaseService, FirebaseService>();
        builder.Services.AddScoped<INotificationService, NotificationService>();
        builder.Services.AddScoped<IThemeService, ThemeService>();

        builder.Services.AddLocalization(options => { options.ResourcesPath = "Resources"; });
        builder.Services.AddHxServices();
        builder.Services.AddScoped<ILocalizer, Localizer>();

        Functions.Havit.SetupDefaults();

        var host = builder.Build();

        // Storage can only be resolved from the built host, so the culture setup must come after
        // Build.
        var localStorage = host.Services.GetRequiredService<ILocalStorage>();
        var defaultLocale = localStorage.Get<string>("language", "es-MX");

        var culture = new CultureInfo("es-MX");
        // If the stored value is, for example, "fr-FR" and matches no supported culture, the code
        // keeps es-MX and writes it back to storage. A supported value is used as is.
        if (Constants.SupportedCultures.All(i => defaultLocale != i))
        {
            localStorage.Set("language", culture.Name);
        }
        else
        {
          culture = new CultureInfo(defaultLocale);
        }

        // Both defaults are set before RunAsync, so formatting and resource lookups use the chosen
        // culture from the first render.
        CultureInfo.DefaultThreadCurrentCulture = culture;
        CultureInfo.DefaultThreadCurrentUICulture = culture;

        await host.RunAsync();
    }
}
