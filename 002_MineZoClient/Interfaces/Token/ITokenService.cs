/*
 * Reads, stores and clears the token pair, and gives raw local storage access that
 * AuthStateProvider uses for the last login timestamp.
 */
using MineZo.Shared.Models.Auth;

namespace MineZo.Client.Interfaces.Token
{
    public interface ITokenService
    {
        Task<string> GetAccessTokenAsync();
        Task<string> GetRefreshTokenAsync();
        Task<TokenRequest?> GetAuthTokensAsync();
        Task<bool> StoreTokens(TokenRequest tokens);
        Task<bool> ClearTokens();

        Task<string> GetItemFromLocalStorage(string key);
        Task SetItemInLocalStorage(string key, string value);
    }
}
