/*
 * Supplies Blazor's authentication state from a JWT read from browser sessionStorage. The claims
 * come from base64url-decoding the token's middle segment. Reading the state also sets that token
 * as the Bearer header on the shared HttpClient. MarkUserAsAuthenticated and MarkUserAsLoggedOut
 * push a new state to subscribers without touching storage or headers.
 */
using Microsoft.AspNetCore.Components.Authorization;
using System.Net.Http.Headers;
using System.Security.Claims;
using System.Text.Json;
using Microsoft.JSInterop;
using MineZo.Client.Configuration;

namespace MineZo.Client.Security;

public class
    CustomAuthenticationStateProvider : AuthenticationStateProvider //Once its authorized, this provides the user information
{
    private IJSRuntime _jsRuntime;
    private HttpClient _httpClient;

    public CustomAuthenticationStateProvider(IJSRuntime jsRuntime, HttpClient httpClient)
    {
        _jsRuntime = jsRuntime;
        _httpClient = httpClient;
    }

    public override async Task<AuthenticationState> GetAuthenticationStateAsync()
    {
        string token = await _jsRuntime.InvokeAsync<string>("sessionStorage.getItem", TokenSettings.AccessTokenKey);

        // A null or empty stored token yields an identity with no authentication type, which
        // Blazor treats as not authenticated.
        if (string.IsNullOrEmpty(token))
        {
            return new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity()));
        }

        var authenticatedUser = new ClaimsPrincipal(new ClaimsIdentity(ParseClaimsFromJwt(token), "jwt"));

        _httpClient.DefaultRequestHeaders.Authorization =
            new AuthenticationHeaderValue("Bearer", token);

        return new AuthenticationState(authenticatedUser);
    }

    public void MarkUserAsAuthenticated(string token)
    {
        Task<AuthenticationState>? authState =
            Task.FromResult(
                new AuthenticationState(
                    new ClaimsPrincipal(new ClaimsIdentity(ParseClaimsFromJwt(token), "jwt"))));
        NotifyAuthenticationStateChanged(authState);
    }

    public void MarkUserAsLoggedOut()
    {
        Task<AuthenticationState>? authState =
            Task.FromResult(new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity())));
        NotifyAuthenticationStateChanged(authState);
    }

    /// <summary>
    /// Takes the second dot-separated segment, so a string with no '.' throws. Each top-level JSON
    /// key becomes one claim, and a non-string value such as an array keeps its raw JSON text as
    /// the claim value.
    /// </summary>
    private IEnumerable<Claim> ParseClaimsFromJwt(string jwt)
    {
        string payload = jwt.Split('.')[1];
        return JsonSerializer.Deserialize<Dictionary<string, object>>(ParseBase64WithoutPadding(payload))
            .Select(kvp => new Claim(kvp.Key, kvp.Value.ToString()));
    }

    /// <summary>
    /// Restores the padding that base64url drops and maps '-' and '_' back to '+' and '/'. A
    /// 22-character payload has remainder 2 and becomes 24 characters. A remainder of 1 is left
    /// unchanged, and the decode throws a FormatException.
    /// </summary>
    private byte[] ParseBase64WithoutPadding(string base64)
    {
        switch (base64.Length % 4)
        {
            case 2:
                base64 += "==";
                break;
            case 3:
                base64 += "=";
                break;
        }

        return Convert.FromBase64String(base64.Replace('-', '+').Replace('_', '/'));
    }
}
