/*
 * Registers the client's services for dependency injection, either on the WebAssembly host builder
 * or directly on a service collection; every registration is scoped.
 */
using MineZo.Client.Authentication;
using MineZo.Client.Interfaces;
using MineZo.Client.Interfaces.Token;
using MineZo.Client.Services;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;

namespace MineZo.Client.Initialization
{
    public static class ServiceRegistration
    {
        public static WebAssemblyHostBuilder RegisterServices(this WebAssemblyHostBuilder builder)
        {
            // Delegates to the IServiceCollection overload and returns the builder for chaining.
            builder.Services.RegisterServices();
            return builder;
        }

        public static IServiceCollection RegisterServices(this IServiceCollection services)
        {
            services.AddScoped<AuthStateProvider>();
            // Resolves the base type to the same scoped AuthStateProvider, so the framework and
            // code asking for the concrete class share one instance and its cached account
            // details.
            services.AddScoped<AuthenticationStateProvider>(provider => provider.GetRequiredService<AuthStateProvider>());

            services.AddScoped<IAuthService, AuthService>();
            services.AddScoped<IAccountService, AccountService>();
            services.AddScoped<ICdnService, CdnService>();
            services.AddScoped<ITokenService, TokenService>();
            services.AddScoped<IPurchaseService, PurchaseService>();
            services.AddScoped<IReferAFriendService, ReferAFriendService>();
            services.AddScoped<ICaptchaService, CaptchaService>();
            services.AddScoped<ClipboardService>();

            return services;
        }
    }
}
