/*
 * Beta invite owned by an account and tied to a founders pack purchase. It records who was
 * invited, the claimed code, and when the invite was sent and completed.
 */
using System.ComponentModel.DataAnnotations;
using MineZo.Shared.Models.FoundersPack;

namespace MineZo.Shared.Models.User;

public sealed class BetaInvite
{
    public Guid Id { get; set; }
    public Guid AccountId { get; set; }
    public Account Account { get; set; } = null!;

    public Guid FoundersPackPurchaseId { get; set; }

    public FoundersPackPurchase? FoundersPackPurchase { get; set; }

    public Guid? InviteAccountId { get; set; }

    [MaxLength(500)]
    public string? InviteUserName { get; set; }

    public string? ClaimedCode { get; set; }

    /// <summary>
    /// Both times stay null until they are assigned.
    /// </summary>
    public DateTimeOffset? InviteSent { get; set; }

    public DateTimeOffset? InviteCompleted { get; set; }
}
