/*
 * User account: id, creation time, player profile, optional referral code.
 */
namespace MineZo.Shared.Models.User;

public sealed class Account
{
    public Guid Id { get; set; }
    public DateTimeOffset CreatedAt { get; set; }
    public PlayerProfile Profile { get; set; } = null!;
    public Guid? ReferralCode { get; set; }
}
