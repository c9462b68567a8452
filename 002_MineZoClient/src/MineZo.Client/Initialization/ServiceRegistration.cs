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
            builder.Services.AddScoped<AuthStateProvider>();
            builder.Services.AddScoped<AuthenticationStateProvider>(provider => provider.GetRequiredService<AuthStateProvider>());

            builder.Services.AddScoped<IAuthService, AuthService>();
            builder.Services.AddScoped<IAccountService, AccountService>();
            builder.Services.AddScoped<ICdnService, CdnService>();
            builder.Services.AddScoped<ITokenService, TokenService>();
            builder.Services.AddScoped<IPurchaseService, PurchaseService>();
            builder.Services.AddScoped<IReferAFriendService, ReferAFriendService>();
            builder.Services.AddScoped<ICaptchaService, CaptchaService>();

            return builder;
        }
    }
}
