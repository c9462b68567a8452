/*
 * Founders pack tiers numbered from 1, while TierType starts at 0.
 */
namespace MineZo.Client.Models
{
    public enum FoundersPackTier
    {
        Tier1 = 1,
        Tier2 = 2,
        Tier3 = 3
    }
}
