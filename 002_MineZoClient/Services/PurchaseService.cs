/*
 * Turns a tier choice into a founders pack purchase. The tier maps to a fixed price, and the pack
 * list is fetched from api/FoundersPack. The first enabled pack with that price and a matching
 * shipping requirement is chosen, and its id is posted back to the same endpoint. Each failure
 * along the way, including a thrown exception, is logged and produces an empty
 * CreatePurchaseRecordResponseDto instead of null, so callers must inspect its contents. Requests
 * go through HttpClientWithAuth from the base class.
 */
using MineZo.Client.Dtos;
using MineZo.Client.Interfaces;
using MineZo.Shared.Models.FoundersPack;
using System.Net.Http.Json;

namespace MineZo.Client.Services;

public class PurchaseService : BaseRallaNorService, IPurchaseService
{
    private readonly ILogger<PurchaseService> _logger;

    public PurchaseService(IHttpClientFactory httpClientFactory, ILogger<PurchaseService> logger) : base(httpClientFactory)
    {
        _logger = logger;
    }

    /// <summary>
    /// For example, Tier2 with isShipping true gives price 66, and the chosen pack is the first
    /// enabled one priced 66 whose RequiresAddress is true.
    /// </summary>
    public async Task<CreatePurchaseRecordResponseDto> PurchaseTierAsync(TierType tierType, string country, bool isShipping = false)
    {
        try
        {
            var tierPrice = GetTierPrice(tierType);
            if (tierPrice == null)
            {
                _logger.LogInformation("Founders pack list is null");
                return new CreatePurchaseRecordResponseDto();
            }

            var foundersPacks = await GetFoundersPacksAsync();
            if (foundersPacks == null)
            {
                _logger.LogInformation("Founders pack list is null");
                return new CreatePurchaseRecordResponseDto();
            }

            var foundersPackId = GetFoundersPackId(foundersPacks, tierPrice.Value, isShipping);
            if (foundersPackId == null)
            {
                _logger.LogInformation("No matching founder's pack id");
                return new CreatePurchaseRecordResponseDto();
            }

            return await SendPurchaseRequestAsync(foundersPackId.Value, country);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Unable to get list of Founders Packs");
            return new CreatePurchaseRecordResponseDto();
        }
    }

    /// <summary>
    /// Returns null on a non-success status, a missing body or any exception. A successful body
    /// holding JSON null also deserializes to null.
    /// </summary>
    public async Task<List<GetPurchaseFoundersPackResponse>?> GetFoundersPacksAsync()
    {
        try
        {
            var response = await HttpClientWithAuth.GetAsync("api/FoundersPack");

            if (response.IsSuccessStatusCode)
            {
                if (response.Content == null)
                {
                    _logger.LogInformation("Get founders pack request was successful, but content was null.");
                    return null;
                }

                return await response.Content.ReadFromJsonAsync<List<GetPurchaseFoundersPackResponse>>();
            }
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error getting founders pack purchase link");
        }

        return null;
    }

    private async Task<CreatePurchaseRecordResponseDto> SendPurchaseRequestAsync(Guid foundersPackId, string country)
    {
        // Locale is always sent as "auto", and country is passed through as CountryCode without
        // any check here.
        var request = new PurchaseFoundersPackRequest
        {
            FoundersPackId = foundersPackId,
            Locale = "auto",
            CountryCode = country
        };

        try
        {
            var response = await HttpClientWithAuth.PostAsJsonAsync("api/FoundersPack", request);

            if (response.IsSuccessStatusCode)
            {
                if (response.Content == null)
                {
                    _logger.LogInformation("Founders pack purchase request was successful, but content was null.");
                    return new CreatePurchaseRecordResponseDto();
                }

                return await response.Content.ReadFromJsonAsync<CreatePurchaseRecordResponseDto>();
            }
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error getting founders pack purchase link");
        }

        return new CreatePurchaseRecordResponseDto();
    }
    
    /// <summary>
    /// Maps Tier1, Tier2 and Tier3 to 33, 66 and 99. Any other TierType value returns null, which
    /// ends the purchase early.
    /// </summary>
    private static int? GetTierPrice(TierType tier)
    {
        Dictionary<TierType, int> tierPrices = new Dictionary<TierType, int>
        {
            { TierType.Tier1, 33 },
            { TierType.Tier2, 66 },
            { TierType.Tier3, 99 }
        };

        if (tierPrices.TryGetValue(tier, out int price))
        {
            return price;
        }

        return null;
    }

    /// <summary>
    /// Scans in list order, so when several packs match the first one wins. Null means no pack
    /// matched.
    /// </summary>
    private static Guid? GetFoundersPackId(List<GetPurchaseFoundersPackResponse> foundersPacks, int tierPrice, bool isShipping)
    {
        foreach (var founderPack in foundersPacks)
        {
            if (founderPack.Price == tierPrice && founderPack.RequiresAddress == isShipping && founderPack.IsEnabled)
            {
                return founderPack.FoundersPackId;
            }
        }

        return null;
    }
}
