/*
 * Purchase tiers passed to PurchaseTierAsync, with implicit values 0, 1 and 2.
 */
namespace MineZo.Client.Services
{
    public enum TierType
    {
        Tier1,
        Tier2,
        Tier3,
    }
}
