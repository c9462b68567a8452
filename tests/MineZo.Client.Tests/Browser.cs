using System.Net.Http.Json;
using Bunit;
using Bunit.TestDoubles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MineZo.Client.Http;
using MineZo.Client.Initialization;
using MineZo.Client.Interfaces;
using MineZo.Shared.Models.Accounts;
using MineZo.Shared.Models.Auth;
using RallaNorApi;

namespace MineZo.Client.Tests;

/// <summary>
/// One browser on the site: its localStorage survives page loads, and the backend stand-in runs in-process.
/// Each <see cref="Open"/> is a full page load: a fresh set of the site's services, as Program.cs joins them.
/// </summary>
public sealed class Browser : IDisposable
{
    /// <summary>
    /// Hosts the backend in memory. Its handler is wired into the site's named HttpClients in
    /// NewPage.
    /// </summary>
    private readonly WebApplicationFactory<BackendStore> _backend;
    public static readonly string Wwwroot = FindWwwroot();

    /// <summary>
    /// Held by Browser rather than by Page, so it outlives each NewPage.
    /// </summary>
    public Dictionary<string, string> LocalStorage { get; } = new();
    public BunitContext Page { get; private set; } = null!;

    public const string Password = "Secretpass12";

    /// <summary>
    /// Applies to every wait in every test of the assembly.
    /// </summary>
    static Browser() => BunitContext.DefaultWaitTimeout = TimeSpan.FromSeconds(10);

    public Browser(Action<IWebHostBuilder>? configureBackend = null)
    {
        _backend = new WebApplicationFactory<BackendStore>().WithWebHostBuilder(builder => configureBackend?.Invoke(builder));
        NewPage();
    }

    /// <summary>What the reCAPTCHA stand-in script does when its box is ticked: a one-use token from the backend stand-in.</summary>
    public async Task<string> CaptchaTokenAsync()
    {
        using var client = _backend.CreateClient();
        // Reads the token from the JSON body. The body is expected never to be null.
        return (await (await client.PostAsync("recaptcha/token", null)).Content.ReadFromJsonAsync<string>())!;
    }

    public T Service<T>() where T : notnull => Page.Services.GetRequiredService<T>();

    /// <summary>Signs a new user up and in through the site's own services; returns the e-mail address.</summary>
    public async Task<string> SignUpAsync(string userName, bool verified = true, Guid? referralCode = null)
    {
        string email = userName + "@example.com";
        var auth = Service<IAuthService>();
        Assert.True(await auth.RegisterAsync(new RegistrationRequest { Email = email, Username = userName, Password = Password, ReferralCode = referralCode }));
        if (verified)
        {
            // Registration has issued at least one confirmation token, and the first one is used.
            string token = Backend.FindByUserName(userName)!.ConfirmationTokens.First();
            var status = await Service<IAccountService>().ConfirmEmailAddressAsync(new ConfirmAccountEmailRequest { UserName = userName, ConfirmationToken = token });
            Assert.Equal(System.Net.HttpStatusCode.NoContent, status);
        }
        // Runs even when verified is false, so login must also succeed for unconfirmed accounts.
        Assert.True(await auth.LoginAsync(new LoginRequest { Email = email, Password = Password }));
        return email;
    }

    public BackendStore Backend => _backend.Services.GetRequiredService<BackendStore>();

    public NavigationManager Navigation => Page.Services.GetRequiredService<NavigationManager>();

    /// <summary>The address of the last navigation that reloads the site (forceLoad), which <see cref="Open"/> then stands for.</summary>
    public string? LastFullLoad => ((BunitNavigationManager)Navigation).History.FirstOrDefault(entry => entry.Options.ForceLoad)?.Uri;

    public IRenderedComponent<App> Open(string relativeUrl)
    {
        // Navigating before Render makes the router start at this address.
        NewPage();
        Navigation.NavigateTo(relativeUrl);
        return Page.Render<App>();
    }

    /// <summary>Opens the page and waits until it has loaded, when no spinner is left, before a user would click.</summary>
    public IRenderedComponent<App> OpenLoaded(string relativeUrl)
    {
        var page = Open(relativeUrl);
        page.WaitForAssertion(() => Assert.Empty(page.FindAll(".spinner-border")));
        return page;
    }

    private void NewPage()
    {
        // Page is still null when the constructor makes the first call.
        Page?.Dispose();
        Page = new BunitContext();
        // Loose mode answers JS calls that have no setup with defaults instead of throwing, so
        // tests can verify calls such as scrollToTarget afterwards.
        Page.JSInterop.Mode = JSRuntimeMode.Loose;
        // A handler class is needed because the key varies. A missing key yields null, as the
        // browser's getItem does.
        Page.JSInterop.AddInvocationHandler(new LocalStorageGetItem(LocalStorage));
        // The matcher performs the write as a side effect and returns true, so every call matches.
        Page.JSInterop.SetupVoid("localStorage.setItem", call => SetItem(call.Arguments[0]!, call.Arguments[1])).SetVoidResult();
        // "|| true" keeps the call matching even when the key was absent.
        Page.JSInterop.SetupVoid("localStorage.removeItem", call => LocalStorage.Remove((string)call.Arguments[0]!) || true).SetVoidResult();

        var configuration = new ConfigurationBuilder().AddJsonFile(Path.Combine(Wwwroot, "appsettings.json")).Build();
        // The same registrations Program.cs makes, so pages get the real services.
        Page.Services.RegisterServices();
        Program.AddSiteServices(Page.Services, configuration, "http://localhost/");
        foreach (string name in new[] { HttpClientNames.Default, HttpClientNames.RallaNorProxy })
            Page.Services.AddHttpClient(name).ConfigurePrimaryHttpMessageHandler(() => _backend.Server.CreateHandler());
        // Registered last, so a plain HttpClient resolves to this one, which reads wwwroot.
        Page.Services.AddScoped(_ => new HttpClient(new SiteFiles(Wwwroot)) { BaseAddress = new Uri("http://localhost/") });
    }

    private bool SetItem(object key, object? value)
    {
        LocalStorage[(string)key] = (string)value!;
        return true;
    }

    public void Dispose()
    {
        // The page goes first, since its services still hold clients of the backend.
        Page?.Dispose();
        _backend.Dispose();
    }

    private static string FindWwwroot()
    {
        var directory = new DirectoryInfo(AppContext.BaseDirectory);
        // Walks up from the build output until the client's wwwroot is found. Past the root,
        // Parent is null and the walk throws.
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
            // AbsolutePath leaves out the query string.
            string path = Path.Combine(wwwroot, request.RequestUri!.AbsolutePath.TrimStart('/'));
            return Task.FromResult(File.Exists(path)
                ? new HttpResponseMessage(System.Net.HttpStatusCode.OK) { Content = new ByteArrayContent(File.ReadAllBytes(path)) }
                : new HttpResponseMessage(System.Net.HttpStatusCode.NotFound));
        }
    }
}
