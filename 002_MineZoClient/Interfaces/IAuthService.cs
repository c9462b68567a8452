/*
 * Authentication calls covering registration, login and logout, token refresh, username
 * availability and password reset.
 */
using MineZo.Shared.Models.Auth;

namespace MineZo.Client.Interfaces
{
    public interface IAuthService
    {
        Task<bool> RegisterAsync(RegistrationRequest registrationRequest);
        Task<bool> LoginAsync(LoginRequest loginRequest);
        Task LogoutAsync();

        /// <summary>
        /// Returns a new token pair; AuthStateProvider treats a null result as a failed refresh.
        /// </summary>
        Task<TokenRequest?> RefreshTokensAsync(TokenRequest tokensToRefresh);

        Task<bool> IsUserNameAvailableAsync(string userNameToCheck);

        Task<bool> RequestPasswordResetAsync(string email);
        Task<bool> VerifyPasswordResetAsync(VerifyPasswordResetRequest verifyPasswordResetRequest);
        Task<bool> UpdateAccountPasswordAsync(UpdatePasswordRequest updatePasswordRequest);
    }
}
