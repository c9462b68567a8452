/*
 * Pairs a user name with the invite code that user redeemed.
 */
namespace MineZo.Shared.Models.Accounts
{
    public sealed record BetaInviteData
    {
        public required string UserName { get; set; }
        public required string InviteCodeUsed { get; set; }
    }
}
