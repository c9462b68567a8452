/*
 * Fetches the account's referral code and its referral statistics; either result may be null.
 */
using MineZo.Shared.Models.Accounts;

namespace MineZo.Client.Interfaces
{
    public interface IReferAFriendService
    {
        Task<ReferAFriendResponse?> GetReferralCodeAsync();
        Task<GetMyReferralStatsServiceResponse?> GetMyReferralStatsAsync();
    }
}
