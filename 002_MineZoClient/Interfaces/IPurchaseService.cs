/*
 * Starts a tier purchase for a country, optionally with shipping, returning the purchase id and
 * payment link; also lists founders packs.
 */
using MineZo.Client.Dtos;
using MineZo.Client.Services;
using MineZo.Shared.Models.FoundersPack;

namespace MineZo.Client.Interfaces
{
    public interface IPurchaseService
    {
        Task<CreatePurchaseRecordResponseDto> PurchaseTierAsync(TierType tierType, string country, bool isShipping = false);
        Task<List<GetPurchaseFoundersPackResponse>?> GetFoundersPacksAsync();
    }
}
