// Stand-in for BlazorDownloadFile: IBlazorDownloadFileService.DownloadFile and AddBlazorDownloadFile.
// The bytes go to the browser through the module wwwroot/download.js, which saves them as a file.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;

namespace BlazorDownloadFile
{
    public interface IBlazorDownloadFileService
    {
        Task DownloadFile(string fileName, byte[] bytes, string contentType = "application/octet-stream");
    }

    internal sealed class BlazorDownloadFileService(IJSRuntime js) : IBlazorDownloadFileService
    {
        public async Task DownloadFile(string fileName, byte[] bytes, string contentType = "application/octet-stream")
        {
            await using var module = await js.InvokeAsync<IJSObjectReference>("import", "./_content/BlazorDownloadFile/download.js");
            using var data = new DotNetStreamReference(new MemoryStream(bytes));
            await module.InvokeVoidAsync("downloadFile", fileName, contentType, data);
        }
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class BlazorDownloadFileExtensions
    {
        public static IServiceCollection AddBlazorDownloadFile(this IServiceCollection services, ServiceLifetime lifetime = ServiceLifetime.Scoped)
        {
            services.Add(new ServiceDescriptor(typeof(BlazorDownloadFile.IBlazorDownloadFileService), typeof(BlazorDownloadFile.BlazorDownloadFileService), lifetime));
            return services;
        }
    }
}
