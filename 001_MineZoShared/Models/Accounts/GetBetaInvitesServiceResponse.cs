/*
 * Beta status plus optional lists of unused invite codes and redeemed invites.
 */
namespace MineZo.Shared.Models.Accounts
{
    public sealed record GetBetaInvitesServiceResponse
    {
        public bool IsOnBeta { get; set; }
        public List<string>? AvailableInviteCodes { get; set; }
        public List<BetaInviteData>? InviteCodesUsed { get; set; }
    }
}
