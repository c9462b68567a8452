/*
 * Keeps the access token, refresh token and last-login marker in browser localStorage through JS
 * interop calls. Reads return whatever the browser holds, so a missing key comes back as null.
 * Only GetAccessTokenAsync, StoreTokens and ClearTokens catch errors; the other methods let
 * interop exceptions reach the caller.
 */
using MineZo.Client.Configuration;
using MineZo.Client.Interfaces.Token;
using MineZo.Shared.Models.Auth;
using Microsoft.JSInterop;

namespace MineZo.Client.Services;

public class TokenService : ITokenService
{
    private readonly ILogger<TokenService> _logger;
    private readonly IJSRuntime _jsRuntime;

    public TokenService(IJSRuntime jsRuntime, ILogger<TokenService> logger)
    {
        _jsRuntime = jsRuntime;
        _logger = logger;
    }

    public async Task<string> GetAccessTokenAsync()
    {
        try
        {
            // An interop failure returns string.Empty, which differs from the null returned when
            // the key is simply absent.
            return await GetItemFromLocalStorage(TokenSettings.AccessTokenKey);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error during GetTokenAsync");
            return string.Empty;
        }
    }

    public async Task<string> GetRefreshTokenAsync()
    {
        return await GetItemFromLocalStorage(TokenSettings.RefreshTokenKey);
    }

    /// <summary>
    /// Always returns a TokenRequest object, even when both keys are absent and both tokens are
    /// null.
    /// </summary>
    public async Task<TokenRequest?> GetAuthTokensAsync()
    {
        string accessToken = await GetItemFromLocalStorage(TokenSettings.AccessTokenKey);
        string refreshToken = await GetItemFromLocalStorage(TokenSettings.RefreshTokenKey);

        return new TokenRequest
        {
            AccessToken = accessToken,
            RefreshToken = refreshToken
        };
    }

    /// <summary>
    /// The writes run in order, so if the second write fails, the new access token is already
    /// stored while the method returns false.
    /// </summary>
    public async Task<bool> StoreTokens(TokenRequest tokens)
    {
        try
        {
            await SetItemInLocalStorage(TokenSettings.AccessTokenKey, tokens.AccessToken);
            await SetItemInLocalStorage(TokenSettings.RefreshTokenKey, tokens.RefreshToken);
            return true;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error setting tokens in browser storage");
        }

        return false;
    }

    /// <summary>
    /// Also removes the last-login key. As with StoreTokens, a failure midway leaves the earlier
    /// removals in effect and returns false.
    /// </summary>
    public async Task<bool> ClearTokens()
    {
        try
        {
            await RemoveItemFromLocalStorage(TokenSettings.AccessTokenKey);
            await RemoveItemFromLocalStorage(TokenSettings.RefreshTokenKey);
            await RemoveItemFromLocalStorage(TokenSettings.LastLoginKey);
            return true;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error clearing tokens in browser storage");
        }

        return false;
    }

    public async Task<string> GetItemFromLocalStorage(string key)
    {
        return await _jsRuntime.InvokeAsync<string>("localStorage.getItem", key);
    }

    public async Task SetItemInLocalStorage(string key, string token)
    {
        await _jsRuntime.InvokeVoidAsync("localStorage.setItem", key, token);
    }

    private async Task RemoveItemFromLocalStorage(string key)
    {
        await _jsRuntime.InvokeVoidAsync("localStorage.removeItem", key);
    }
}
