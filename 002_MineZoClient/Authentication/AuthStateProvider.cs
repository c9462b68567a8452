/*
 * Supplies the Blazor authentication state from stored tokens and account data fetched from the
 * server. GetAuthenticationStateAsync first gets an access token from GetAccessTokenAsync. That
 * method returns the stored token while the last login timestamp is under 12 minutes old, and
 * otherwise tries one token refresh. With a token, it loads the account, caches it in
 * _userAccountDetails and builds a claims principal. A successful refresh stores the new tokens,
 * resets the timestamp and raises a state change, which runs GetAuthenticationStateAsync again.
 */
using MineZo.Client.Configuration;
using MineZo.Client.Interfaces;
using MineZo.Client.Interfaces.Token;
using MineZo.Shared.Models;
using MineZo.Shared.Models.Accounts;
using MineZo.Shared.Models.Auth;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;
using System.Security.Claims;

namespace MineZo.Client.Authentication
{
    public class AuthStateProvider : AuthenticationStateProvider
    {
        private readonly IAccountService _accountService;
        private readonly IAuthService _authService;
        private readonly ITokenService _tokenService;
        private readonly ILogger _logger;

        /// <summary>
        /// Last account response; it is overwritten on each state build and is null when the fetch
        /// returned nothing.
        /// </summary>
        private MyAccountResponse _user = null!;
        /// <summary>
        /// Details built from the last account response that succeeded; GetUserAccountDetails
        /// returns it, and it is null before any success.
        /// </summary>
        private AccountDetails _userAccountDetails = null!;

        /// <summary>
        /// Set before a refresh starts; while it is true, an expired login yields an empty token
        /// instead of another refresh.
        /// </summary>
        private bool _refreshTokensAttempted;

        public AuthStateProvider(IAccountService accountService, IAuthService authService, ITokenService tokenService, ILogger<AuthStateProvider> logger)
        {
            _accountService = accountService;
            _authService = authService;
            _tokenService = tokenService;
            _logger = logger;
            _refreshTokensAttempted = false;
        }

        public override async Task<AuthenticationState> GetAuthenticationStateAsync()
        {
            var accessToken = await GetAccessTokenAsync();

            // A ClaimsIdentity with no authentication type reports IsAuthenticated as false, so
            // every failure path returns a signed-out user.
            var emptyAuthState = new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity()));
            if (string.IsNullOrEmpty(accessToken))
            {
                return emptyAuthState;
            }

            try
            {
                // Any exception here or while building claims is logged and yields the anonymous
                // state.
                _user = await _accountService.GetAccountInfoAsync();

                if (_user == null)
                {
                    _logger.LogInformation("Cannot get account info");
                    return emptyAuthState;
                }

                // Null optional names and date of birth become empty strings, since a Claim cannot
                // take a null value.
                _userAccountDetails = new AccountDetails
                {
                    Id = _user.Id,
                    Email = _user.Email,
                    UserName = _user.UserName,
                    FirstName = _user.FirstName ?? string.Empty,
                    LastName = _user.LastName ?? string.Empty,
                    DateOfBirth = _user.DateOfBirth ?? string.Empty,
                    IsEmailVerified = _user.IsEmailVerified,
                };

                // The non-empty authentication type marks the identity as authenticated; the
                // verified flag is stored as a Boolean-typed claim such as "True".
                return new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity(
                [
                    new Claim(ClaimTypes.Name, _userAccountDetails.UserName),
                    new Claim(ClaimTypes.NameIdentifier, _userAccountDetails.Id.ToString()),
                    new Claim(ClaimTypes.GivenName, _userAccountDetails.FirstName),
                    new Claim(ClaimTypes.Surname, _userAccountDetails.LastName),
                    new Claim(ClaimTypes.Email, _userAccountDetails.Email),
                    new Claim(ClaimTypes.DateOfBirth, _userAccountDetails.DateOfBirth),
                    new Claim(TempoClaimTypes.IsVerified, _user.IsEmailVerified.ToString(), ClaimValueTypes.Boolean)
                ], "jwtAuthType")));
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error during GetAuthenticationStateAsync");
                return emptyAuthState;
            }
            finally
            {
                // Cleared on every exit, so the next state build may attempt a refresh again.
                _refreshTokensAttempted = false;
            }
        }

        public AccountDetails GetUserAccountDetails()
        {
            return _userAccountDetails;
        }

        /// <summary>
        /// Asks the server for new tokens and stores them; it returns true only when both the
        /// refresh and the storing succeed. On success it records now as the last login, which
        /// restarts the 12-minute window, and notifies listeners.
        /// </summary>
        private async Task<bool> RefreshAccessTokenAsync(TokenRequest tokensToRefresh)
        {
            try
            {
                var tokenResult = await _authService.RefreshTokensAsync(tokensToRefresh);
                if (tokenResult != null)
                {
                    var tokenStored = await _tokenService.StoreTokens(tokenResult);

                    if (tokenStored)
                    {
                        var loginTimestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                        await _tokenService.SetItemInLocalStorage(TokenSettings.LastLoginKey, loginTimestamp.ToString());

                        // Triggers a fresh state build; the new timestamp makes its login check
                        // pass, so it uses the stored token without refreshing.
                        NotifyAuthenticationStateChanged();
                        return true;
                    }

                    return false;
                }
                else
                {
                    _logger.LogInformation("Token refresh unsuccessful");
                    return false;
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error during RefreshAccessTokenAsync");
                return false;
            }
        }

        /// <summary>
        /// Returns the access token to use, or an empty string for signed out. For example, if the
        /// last login was 5 minutes ago, it returns the stored token directly. If it was 15 minutes
        /// ago, it tries one refresh and reads the token back afterwards, or clears the tokens if
        /// the refresh fails.
        /// </summary>
        private async Task<string?> GetAccessTokenAsync()
        {
            try
            {
                var accessToken = await _tokenService.GetAccessTokenAsync();
                var lastLogin = await _tokenService.GetItemFromLocalStorage(TokenSettings.LastLoginKey);

                if (!IsLoginExpired(lastLogin))
                {
                    return accessToken;
                }

                if (_refreshTokensAttempted)
                {
                    _logger.LogWarning("Token refresh already attempted, returning empty token.");
                    return string.Empty;
                }

                _refreshTokensAttempted = true;

                var tokens = await GetTokensAsync();

                // Both tokens are needed to refresh; the flag is reset because no refresh call was
                // made.
                if (tokens == null || string.IsNullOrEmpty(tokens.AccessToken) || string.IsNullOrEmpty(tokens.RefreshToken))
                {
                    _refreshTokensAttempted = false;
                    return string.Empty;
                }

                if (!await RefreshAccessTokenAsync(tokens))
                {
                    // A failed refresh removes the stored tokens, so later calls find nothing to
                    // refresh.
                    await _tokenService.ClearTokens();
                    accessToken = string.Empty;
                }
                else
                {
                    // Read back from storage so the caller gets the token StoreTokens just saved.
                    accessToken = await _tokenService.GetAccessTokenAsync();
                }

                return accessToken;
            }
            catch (Exception ex)
            {
                // A non-numeric stored timestamp makes long.Parse in IsLoginExpired throw, which
                // ends here as an empty token.
                _logger.LogError(ex, "Error during GetTokenAsync");
                return string.Empty;
            }
        }

        private async Task<TokenRequest?> GetTokensAsync()
        {
            try
            {
                return await _tokenService.GetAuthTokensAsync();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error during GetAccessTokenAsync");
                return null;
            }
        }

        /// <summary>
        /// Treats a login as expired when no timestamp is stored or when at least 12 minutes have
        /// passed since it. The value is in Unix seconds: with 1000 stored and now at 1720, 720
        /// seconds have passed, exactly 12 minutes, so it counts as expired.
        /// </summary>
        private bool IsLoginExpired(string lastLogin)
        {
            if (string.IsNullOrEmpty(lastLogin))
            {
                return true;
            }

            var loginTimestamp = DateTimeOffset.FromUnixTimeSeconds(long.Parse(lastLogin));
            var now = DateTimeOffset.UtcNow;
            var tokenExpirationDuration = TimeSpan.FromMinutes(12);

            var timeSinceLogin = now - loginTimestamp;
            return timeSinceLogin >= tokenExpirationDuration;
        }

        /// <summary>
        /// Passes the unawaited state task to the base notifier, so subscribers can await it.
        /// </summary>
        private void NotifyAuthenticationStateChanged()
        {
            var authState = GetAuthenticationStateAsync();
            NotifyAuthenticationStateChanged(authState);
        }
    }
}
