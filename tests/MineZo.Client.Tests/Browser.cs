using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MineZo.Client.Http;
using MineZo.Client.Initialization;
using RallaNorApi;

namespace MineZo.Client.Tests;

/// <summary>
/// One browser on the site: its localStorage survives page loads, and the backend stand-in runs in-process.
/// Each <see cref="Open"/> is a full page load: a fresh set of the site's services, as Program.cs joins them.
/// </summary>
public sealed class Browser : IDisposable
{
    private readonly WebApplicationFactory<BackendStore> _backend;
    private readonly string _wwwroot = FindWwwroot();

    public Dictionary<string, string> LocalStorage { get; } = new();
    public BunitContext Page { get; private set; } = null!;

    public Browser(Action<IWebHostBuilder>? configureBackend = null)
    {
        _backend = new WebApplicationFactory<BackendStore>().WithWebHostBuilder(builder => configureBackend?.Invoke(builder));
    }

    public BackendStore Backend => _backend.Services.GetRequiredService<BackendStore>();

    public NavigationManager Navigation => Page.Services.GetRequiredService<NavigationManager>();

    public IRenderedComponent<App> Open(string relativeUrl)
    {
        Page?.Dispose();
        Page = new BunitContext();
        Page.JSInterop.Mode = JSRuntimeMode.Loose;
        Page.JSInterop.AddInvocationHandler(new LocalStorageGetItem(LocalStorage));
        Page.JSInterop.SetupVoid("localStorage.setItem", call => SetItem(call.Arguments[0]!, call.Arguments[1])).SetVoidResult();
        Page.JSInterop.SetupVoid("localStorage.removeItem", call => LocalStorage.Remove((string)call.Arguments[0]!) || true).SetVoidResult();

        var configuration = new ConfigurationBuilder().AddJsonFile(Path.Combine(_wwwroot, "appsettings.json")).Build();
        Page.Services.RegisterServices();
        Program.AddSiteServices(Page.Services, configuration, "http://localhost/");
        foreach (string name in new[] { HttpClientNames.Default, HttpClientNames.RallaNorProxy })
            Page.Services.AddHttpClient(name).ConfigurePrimaryHttpMessageHandler(() => _backend.Server.CreateHandler());
        Page.Services.AddScoped(_ => new HttpClient(new SiteFiles(_wwwroot)) { BaseAddress = new Uri("http://localhost/") });

        Navigation.NavigateTo(relativeUrl);
        return Page.Render<App>();
    }

    private bool SetItem(object key, object? value)
    {
        LocalStorage[(string)key] = (string)value!;
        return true;
    }

    public void Dispose()
    {
        Page?.Dispose();
        _backend.Dispose();
    }

    private static string FindWwwroot()
    {
        var directory = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(directory.FullName, "002_MineZoClient", "wwwroot")))
            directory = directory.Parent!;
        return Path.Combine(directory.FullName, "002_MineZoClient", "wwwroot");
    }

    private sealed class LocalStorageGetItem(Dictionary<string, string> storage)
        : JSRuntimeInvocationHandlerBase<string>(call => call.Identifier == "localStorage.getItem", false)
    {
        protected override Task<string> HandleAsync(JSRuntimeInvocation invocation) =>
            Task.FromResult(storage.GetValueOrDefault((string)invocation.Arguments[0]!)!);
    }

    /// <summary>The site's own files (wwwroot), as the static file host serves them; the query string is ignored.</summary>
    private sealed class SiteFiles(string wwwroot) : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            string path = Path.Combine(wwwroot, request.RequestUri!.AbsolutePath.TrimStart('/'));
            return Task.FromResult(File.Exists(path)
                ? new HttpResponseMessage(System.Net.HttpStatusCode.OK) { Content = new ByteArrayContent(File.ReadAllBytes(path)) }
                : new HttpResponseMessage(System.Net.HttpStatusCode.NotFound));
        }
    }
}
