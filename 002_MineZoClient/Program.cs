/*
 * Starts the Blazor WebAssembly client by building the host, mounting App into the #app element
 * and HeadOutlet after the head, adding services, then running it. AddSiteServices takes the
 * service collection, configuration and site address as parameters rather than the builder.
 */
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using MineZo.Client.Http;
using MineZo.Client.Initialization;
using MineZo.Client.Models.Configuration;

namespace MineZo.Client;

public class Program
{
    public static async Task Main(string[] args)
    {
        var builder = WebAssemblyHostBuilder.CreateDefault(args);
        builder.RootComponents.Add<App>("#app");
        builder.RootComponents.Add<HeadOutlet>("head::after");

        builder.RegisterServices();
        AddSiteServices(builder.Services, builder.Configuration, builder.HostEnvironment.BaseAddress);

        await builder.Build().RunAsync();
    }

    /// <summary>The sign-in state, the backend's named clients, the site's own client and the settings the services read.</summary>
    public static void AddSiteServices(IServiceCollection services, IConfiguration configuration, string siteBaseAddress)
    {
        services.AddAuthorizationCore();
        services.AddCascadingAuthenticationState();

        // The ApiSettings section must be present with an absolute BaseAddress, or startup fails
        // here.
        var apiAddress = new Uri(configuration.GetSection(nameof(ApiSettings)).Get<ApiSettings>()!.BaseAddress);
        services.AddHttpClient(HttpClientNames.Default, client => client.BaseAddress = apiAddress);
        services.AddTransient<HttpClientHandlerWithRallaNorAuth>();
        // Both named clients use the same API address; only this one sends requests through the
        // added handler.
        services.AddHttpClient(HttpClientNames.RallaNorProxy, client => client.BaseAddress = apiAddress)
            .AddHttpMessageHandler<HttpClientHandlerWithRallaNorAuth>();
        // A directly injected HttpClient targets the site's own origin, not the API.
        services.AddScoped(_ => new HttpClient { BaseAddress = new Uri(siteBaseAddress) });
        services.Configure<RecaptchaSettings>(configuration.GetSection(RecaptchaSettings.Key));
    }
}
