/*
 * Referral reward definition with a type, amount and optional ItemId.
 */
using System.ComponentModel.DataAnnotations;

namespace MineZo.Shared.Models.ReferAFriend;

public sealed class ReferralRewardItem
{
    public Guid Id { get; set; }
    
    [MaxLength(255)]
    public required string Name { get; set; }
    
    [MaxLength(1000)]
    public required string Description { get; set; }
    
    public required ReferralRewardType ReferralRewardType { get; set; }
    
    public required int Amount { get; set; }
    
    /// <summary>
    /// Required but nullable, so callers must assign it explicitly, even when the value is null.
    /// </summary>
    public required Guid? ItemId { get; set; }
}
