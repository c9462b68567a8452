namespace MineZo.Shared.Models.Accounts
{
    /// <param name="ReferralCode">A unique referral code that maps to a user account</param>
    public sealed record ReferAFriendResponse(Guid ReferralCode);
}
