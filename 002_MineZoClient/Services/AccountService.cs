/*
 * Wraps the backend's account endpoints as async calls that do not throw: every method catches
 * exceptions, logs them and turns them into a fallback result. Calls go through one of two named
 * HTTP clients inherited from BaseRallaNorService. The plain client serves email confirmation, and
 * the RallaNorProxy client serves everything tied to the current account. Results come back in
 * three shapes: a raw status code, a success flag, or a deserialized body where null stands for
 * any failure.
 */
using System.Net;
using System.Net.Http.Json;
using MineZo.Client.Dtos;
using MineZo.Client.Interfaces;
using MineZo.Shared.Models.Accounts;

namespace MineZo.Client.Services;

public class AccountService : BaseRallaNorService, IAccountService
{
    private readonly ILogger<AccountService> _logger;

    public AccountService(IHttpClientFactory httpClientFactory, ILogger<AccountService> logger) : base(httpClientFactory)
    {
        _logger = logger;
    }

    /// <summary>
    /// Uses the plain client, so no account session is attached. The server's status code is passed
    /// through unchanged. A transport or serialization exception is reported as BadRequest, so
    /// callers cannot tell it from a real 400.
    /// </summary>
    public async Task<HttpStatusCode> ConfirmEmailAddressAsync(ConfirmAccountEmailRequest confirmAccountEmailRequest)
    {
        try
        {
            HttpResponseMessage response = await HttpClient.PostAsJsonAsync("api/accounts/confirm", confirmAccountEmailRequest);

            return response.StatusCode;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error during ConfirmEmailAddressAsync");
            return HttpStatusCode.BadRequest;
        }
    }

    public async Task<bool> SendConfirmEmailAddressAsync()
    {
        try
        {
            // Posts with no content. Only a 2xx status counts as sent; every other status or an
            // exception yields false.
            HttpResponseMessage response = await HttpClientWithAuth.PostAsync("/api/Accounts/sendconfirmation", null);

            if (response.IsSuccessStatusCode)
                return true;

            _logger.LogInformation("{ResponseStatusCode}: Could not send confirm account email request", response.StatusCode);
            return false;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error during SendConfirmEmailAddressAsync");
            return false;
        }
    }

    public async Task<MyAccountResponse?> GetAccountInfoAsync()
    {
        try
        {
            HttpResponseMessage response = await HttpClientWithAuth.GetAsync("/api/Accounts/me");

            if (response.IsSuccessStatusCode)
            {
                // A body of JSON null deserializes to null here, so a successful call can still
                // return null. Callers see that the same as a failed request, and only the warning
                // log separates the two cases.
                MyAccountResponse? myAccountResponse = await response.Content.ReadFromJsonAsync<MyAccountResponse>();
                if (myAccountResponse == null)
                    _logger.LogWarning("Get account info request was successful, but response content was null");
                return myAccountResponse;
            }

            _logger.LogInformation("{ResponseStatusCode}: Could not get account info", response.StatusCode);
            return null;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error during GetAccountInfoAsync");
            return null;
        }
    }

    public async Task<List<PurchaseListServiceResponse>?> GetPurchasesAsync()
    {
        try
        {
            HttpResponseMessage response = await HttpClientWithAuth.GetAsync("api/accounts/purchases");

            if (response.IsSuccessStatusCode)
            {
                // Same null rule as GetAccountInfoAsync: an empty list is returned as is, while
                // null means failure or a null body.
                List<PurchaseListServiceResponse>? listPurchaseListResponse = await response.Content.ReadFromJsonAsync<List<PurchaseListServiceResponse>>();
                if (listPurchaseListResponse == null)
                    _logger.LogWarning("Get purchases request was successful, but response content was null");
                return listPurchaseListResponse;
            }

            _logger.LogInformation("{ResponseStatusCode}: Could not get account purchases", response.StatusCode);
            return null;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error during GetPurchasesAsync");
            return null;
        }
    }

    public async Task<GetBetaInvitesServiceResponse?> GetBetaInvitesAsync()
    {
        try
        {
            HttpResponseMessage response = await HttpClientWithAuth.GetAsync("/api/Accounts/beta/invites");

            if (response.IsSuccessStatusCode)
            {
                GetBetaInvitesServiceResponse? betaInvites = await response.Content.ReadFromJsonAsync<GetBetaInvitesServiceResponse>();
                if (betaInvites == null)
                    _logger.LogWarning("Get beta invites request was successful, but response content was null");
                return betaInvites;
            }

            _logger.LogInformation("{ResponseStatusCode}: Could not get beta invites", response.StatusCode);
            return null;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error during GetBetaInvitesAsync");
            return null;
        }
    }

    /// <summary>
    /// Exceptions map to UnprocessableEntity here, not BadRequest as in ConfirmEmailAddressAsync.
    /// Callers checking for 422 therefore also catch client-side failures.
    /// </summary>
    public async Task<HttpStatusCode> ProcessBetaInviteAsync(ProcessInviteRequest processInviteRequest)
    {
        try
        {
            HttpResponseMessage response = await HttpClientWithAuth.PostAsJsonAsync("api/Accounts/beta/invite/process", processInviteRequest);

            return response.StatusCode;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error during ProcessBetaInviteAsync");
            return HttpStatusCode.UnprocessableEntity;
        }
    }
}
