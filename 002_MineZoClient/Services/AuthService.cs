/*
 * Handles sign-up, sign-in, sign-out, token refresh and password flows against the backend auth
 * endpoints, and keeps the resulting tokens in ITokenService. Any request that carries a password
 * first replaces it with its SHA-256 form from CryptoUtils. It builds a new request object for
 * this, so the caller's instance keeps the text it was given. RegisterAsync and LoginAsync store
 * the returned tokens themselves, while RefreshTokensAsync only returns them. Most calls use the
 * plain client, while UpdateAccountPasswordAsync uses the RallaNorProxy client. Exceptions raised
 * inside the try blocks are logged and mapped to false or null.
 */
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using MineZo.Client.Configuration;
using MineZo.Client.Interfaces;
using MineZo.Client.Interfaces.Token;
using MineZo.Client.Utilities;
using MineZo.Shared.Models.Auth;

namespace MineZo.Client.Services;

public class AuthService : BaseRallaNorService, IAuthService

{
    private readonly ITokenService _tokenService;
    private readonly ILogger<AuthService> _logger;

    public AuthService(IHttpClientFactory httpClientFactory, ITokenService tokenService, ILogger<AuthService> logger) : base(httpClientFactory)
    {
        _tokenService = tokenService;
        _logger = logger;
    }

    public async Task<bool> RegisterAsync(RegistrationRequest registrationRequest)
    {
        try
        {
            //Perform SHA-256 passwords client-side before any request with a password is made
            string passwordHashed = CryptoUtils.ToSHA256(registrationRequest.Password);

            // Copies every field into a new request so that only the hashed password is sent and
            // the caller's object is left untouched. A field added to RegistrationRequest must
            // also be added here, or it will be sent with its default value.
            var registrationRequestClone = new RegistrationRequest
            {
                Email = registrationRequest.Email,
                Password = passwordHashed,
                Username = registrationRequest.Username,
                FirstName = registrationRequest.FirstName,
                LastName = registrationRequest.LastName,
                DateOfBirth = registrationRequest.DateOfBirth,
                ReferralCode = registrationRequest.ReferralCode,
                MarketingOptIn = registrationRequest.MarketingOptIn,
                Intent = registrationRequest.Intent
            };

            HttpResponseMessage response = await HttpClient.PostAsJsonAsync("api/auth/register", registrationRequestClone);

            if (response.IsSuccessStatusCode)
            {
                // A successful status with a null body still falls through to the log and returns
                // false. Registration is therefore reported as done only once tokens are stored.
                TokenRequest? newTokensResponse = await response.Content.ReadFromJsonAsync<TokenRequest>();

                if (newTokensResponse != null)
                {
                    await _tokenService.StoreTokens(newTokensResponse);
                    return true;
                }
            }

            _logger.LogInformation("{ResponseStatusCode}: Could not register account for {EmailAddress}", response.StatusCode, registrationRequest.Email);
            return false;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error during RegisterAsync");
            return false;
        }
    }

    public async Task<bool> LoginAsync(LoginRequest loginRequest)
    {
        try
        {
            //Perform SHA-256 passwords client-side before any request with a password is made
            string passwordHashed = CryptoUtils.ToSHA256(loginRequest.Password);

            // Only Email and the hashed Password are copied, so any other LoginRequest members go
            // out with their default values.
            var loginRequestClone = new LoginRequest
            {
                Email = loginRequest.Email,
                Password = passwordHashed
            };

            HttpResponseMessage response = await HttpClient.PostAsJsonAsync("api/auth/login", loginRequestClone);

            if (response.IsSuccessStatusCode)
            {
                TokenRequest? tokensResponse = await response.Content.ReadFromJsonAsync<TokenRequest>();

                if (tokensResponse != null)
                {
                    // Store the current timestamp in the LocalStorage
                    long timeNow = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

                    // Tokens are stored before the last-login time, which is written under
                    // TokenSettings.LastLoginKey as whole seconds since the Unix epoch in decimal
                    // text. If that second write throws, the tokens stay stored but the method
                    // returns false.
                    await _tokenService.StoreTokens(tokensResponse);
                    await _tokenService.SetItemInLocalStorage(TokenSettings.LastLoginKey, timeNow.ToString());
                    return true;
                }
            }

            _logger.LogInformation("{ResponseStatusCode}: Could not log into account for {EmailAddress}", response.StatusCode, loginRequest.Email);
            return false;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error during LoginAsync");
            return false;
        }
    }

    public async Task LogoutAsync()
    {
        try
        {
            // Reads the stored tokens so the server can be told which session to end. If none are
            // stored, no request is made.
            TokenRequest? tokenRequest = await _tokenService.GetAuthTokensAsync();

            if (tokenRequest != null)
            {
                var content = new StringContent(JsonSerializer.Serialize(tokenRequest), Encoding.UTF8, "application/json");
                // The response status is ignored, so a server-side rejection is treated the same
                // as success.
                await HttpClient.PostAsync("api/auth/logout", content);
            }
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error during LogoutAsync");
        }

        // Runs outside the try block, so local tokens are cleared even when the logout request
        // fails or throws.
        await _tokenService.ClearTokens();
    }

    public async Task<TokenRequest?> RefreshTokensAsync(TokenRequest tokensToRefresh)
    {
        // No tokens to refresh
        if (string.IsNullOrEmpty(tokensToRefresh.AccessToken) || string.IsNullOrEmpty(tokensToRefresh.RefreshToken))
        {
            _logger.LogInformation("Cannot refresh null or empty tokens");
            return null;
        }

        try
        {
            // Sends both tokens back as given. The new pair returned is not stored here, which
            // leaves storing it to the caller.
            HttpResponseMessage response = await HttpClient.PostAsJsonAsync("api/auth/refreshtokens", tokensToRefresh);

            if (response.IsSuccessStatusCode)
            {
                TokenRequest? newTokensResponse = await response.Content.ReadFromJsonAsync<TokenRequest>();

                if (newTokensResponse != null)
                    return newTokensResponse;
            }

            _logger.LogInformation("{ResponseStatusCode}: Could not refresh account tokens", response.StatusCode);
            return null;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error during RefreshTokensAsync");
            return null;
        }
    }

    public async Task<bool> IsUserNameAvailableAsync(string userNameToCheck)
    {
        try
        {
            // A null name is sent as an empty value. The name is escaped so that characters such
            // as & or spaces cannot break the query string. Any non-2xx status or exception is
            // read as not available.
            HttpResponseMessage response = await HttpClient.GetAsync("api/auth/isgamertagunique?gamerTag=" + Uri.EscapeDataString(userNameToCheck ?? ""));

            return response.IsSuccessStatusCode;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error during IsUserNameAvailableAsync");
            return false;
        }
    }

    public async Task<bool> RequestPasswordResetAsync(string email)
    {
        try
        {
            // The email is serialized as a bare JSON string, so the body is the quoted address
            // rather than an object.
            HttpResponseMessage response = await HttpClient.PostAsJsonAsync("/api/auth/resetpassword", email);

            if (response.IsSuccessStatusCode)
                return true;

            _logger.LogInformation("{ResponseStatusCode}: Could not request password reset for {EmailAddress}", response.StatusCode, email);
            return false;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error during RequestPasswordResetAsync");
            return false;
        }
    }

    public async Task<bool> VerifyPasswordResetAsync(VerifyPasswordResetRequest verifyPasswordResetRequest)
    {
        try
        {
            // Only the new password is hashed; the reset token and email pass through as received.
            string newPasswordHashed = CryptoUtils.ToSHA256(verifyPasswordResetRequest.NewPassword);

            var verifyPasswordResetRequestClone = new VerifyPasswordResetRequest
            {
                Email = verifyPasswordResetRequest.Email,
                NewPassword = newPasswordHashed,
                Token = verifyPasswordResetRequest.Token
            };

            HttpResponseMessage response = await HttpClient.PostAsJsonAsync("/api/auth/verifypasswordreset", verifyPasswordResetRequestClone);

            if (response.IsSuccessStatusCode)
                return true;

            _logger.LogInformation("{ResponseStatusCode}: Could not verify password reset for {EmailAddress}", response.StatusCode, verifyPasswordResetRequest.Email);
            return false;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error during VerifyPasswordResetAsync");
            return false;
        }
    }

    public async Task<bool> UpdateAccountPasswordAsync(UpdatePasswordRequest updatePasswordRequest)
    {
        // Both passwords are hashed before the try block, so an exception from hashing propagates
        // to the caller instead of being logged and returned as false.
        string oldPasswordHashed = CryptoUtils.ToSHA256(updatePasswordRequest.OldPassword);
        string newPasswordHashed = CryptoUtils.ToSHA256(updatePasswordRequest.NewPassword);

        try
        {
            var updatePasswordRequestClone = new UpdatePasswordRequest
            {
                OldPassword = oldPasswordHashed,
                NewPassword = newPasswordHashed
            };

            // Uses the RallaNorProxy client, the only method in this class to do so. The body
            // carries no email, only the two hashed passwords.
            HttpResponseMessage response = await HttpClientWithAuth.PostAsJsonAsync("/api/auth/setnewpassword", updatePasswordRequestClone);

            if (response.IsSuccessStatusCode)
                return true;

            _logger.LogInformation("{ResponseStatusCode}: Could not update account password", response.StatusCode);
            return false;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error during UpdateAccountPasswordAsync");
            return false;
        }
    }
}
