/*
 * Referral summary: counts plus verified and unverified friend names and every reward quest.
 */
using MineZo.Shared.Models.ReferAFriend;

namespace MineZo.Shared.Models.Accounts
{
    public sealed record GetMyReferralStatsServiceResponse
    {
        /// <summary>
        /// These counts are set independently; nothing here derives them from the list lengths.
        /// </summary>
        public int TotalReferrals { get; init; }
        public int VerifiedReferralCount { get; init; }
        public int UnverifiedReferralCount { get; init; }
        public required List<string> VerifiedReferredFriends { get; init; }
        public required List<string> UnverifiedReferredFriends { get; init; }
        public required List<RewardQuest> AllRewards { get; init; }
    }
}
