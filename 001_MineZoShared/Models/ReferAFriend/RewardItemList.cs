/*
 * Outward view of a referral reward that carries no Id or ItemId.
 */
namespace MineZo.Shared.Models.ReferAFriend;

public sealed record RewardItemList
{
    public required ReferralRewardType ReferralRewardType { get; init; }

    public required string Name { get; init; }

    public required string Description { get; init; }

    public required int Amount { get; init; }

    /// <summary>
    /// Copies the type, name, description and amount from a ReferralRewardItem and drops its Id and
    /// ItemId; a null argument throws NullReferenceException.
    /// </summary>
    public static RewardItemList Create(ReferralRewardItem referralRewardItem) => new()
    {
        ReferralRewardType = referralRewardItem.ReferralRewardType,
        Name = referralRewardItem.Name,
        Description = referralRewardItem.Description,
        Amount = referralRewardItem.Amount,
    };
}
