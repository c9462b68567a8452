/*
 * Referral progress: how many friends were referred and which ones, plus reward groups. Each group
 * pairs a quota with its reward items, listed separately as completed and all.
 */
using MineZo.Shared.Models.ReferAFriend;

namespace MineZo.Client.Dtos
{
    public class RewardQuota
    {
        public int Quota { get; set; }
        public List<RewardItemList> Rewards { get; set; } = null!;
    }

    public class ReferralData
    {
        public int ReferralCount { get; set; }
        public List<string> ReferredFriends { get; set; } = null!;
        public List<RewardQuota> CompletedRewards { get; set; } = null!;
        public List<RewardQuota> AllRewards { get; set; } = null!;
    }
}
