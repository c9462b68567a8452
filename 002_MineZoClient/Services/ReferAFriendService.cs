/*
 * Fetches the signed-in user's referral code and referral statistics with authenticated GET
 * requests. Both methods follow one pattern. A success status returns the deserialized body, which
 * may be null, in which case a warning is logged. A failure status logs the status code at
 * information level and returns null. Any exception is logged as an error and also returns null.
 * The return value alone therefore cannot tell these failure cases apart.
 */
using MineZo.Client.Interfaces;
using MineZo.Shared.Models.Accounts;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace MineZo.Client.Services
{
    public class ReferAFriendService : BaseRallaNorService, IReferAFriendService
    {
        private readonly ILogger<ReferAFriendService> _logger;

        public ReferAFriendService(IHttpClientFactory httpClientFactory, ILogger<ReferAFriendService> logger) : base(httpClientFactory)
        {
            _logger = logger;
        }

        public async Task<ReferAFriendResponse?> GetReferralCodeAsync()
        {
            try
            {
                // The leading slash makes the path resolve from the host root rather than under
                // any path in the client's base address.
                var response = await HttpClientWithAuth.GetAsync("/api/Accounts/referral/code");

                if (response.IsSuccessStatusCode)
                {
                    var result = await response.Content.ReadFromJsonAsync<ReferAFriendResponse>();

                    if (result is null)
                    {
                        _logger.LogWarning("Get referral code request was successful, but response content was null");
                    }

                    return result;
                }
                else
                {
                    _logger.LogInformation("{ResponseStatusCode}: Could not get referral code", response.StatusCode);
                }
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Error during GetReferralCodeAsync");
            }

            return null;
        }

        public async Task<GetMyReferralStatsServiceResponse?> GetMyReferralStatsAsync()
        {
            try
            {
                var response = await HttpClientWithAuth.GetAsync("/api/Accounts/referral/stats");

                if (response.IsSuccessStatusCode)
                {
                    // Passing options replaces the web defaults that the parameterless overload
                    // uses, so case-insensitive property matching is set again here. The string
                    // enum converter lets enum properties be read from their names as well as from
                    // numbers.
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = true,
                        Converters = { new JsonStringEnumConverter() }
                    };

                    var result = await response.Content.ReadFromJsonAsync<GetMyReferralStatsServiceResponse>(options);

                    if (result is null)
                    {
                        _logger.LogWarning("Get referral stats request was successful, but response content was null");
                    }

                    return result;
                }
                else
                {
                    _logger.LogInformation("{ResponseStatusCode}: Could not get referral stats", response.StatusCode);
                }
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Error during GetMyReferralStatsAsync");
            }

            return null;
        }
    }
}
