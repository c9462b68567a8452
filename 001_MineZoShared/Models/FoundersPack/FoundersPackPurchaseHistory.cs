/*
 * Describes a founders pack purchase's payment fields as of a given Timestamp. It uses the same
 * fields as FoundersPackPurchase, adds PurchaseId, and has no LastUpdated or history list.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MineZo.Shared.Models.User;

namespace MineZo.Shared.Models.FoundersPack;

public sealed class FoundersPackPurchaseHistory
{
    public Guid Id { get; set; }

    /// <summary>
    /// A plain Guid with no navigation property declared here, unlike AccountId and FoundersPackId.
    /// </summary>
    public Guid PurchaseId { get; set; }

    public required Guid AccountId { get; set; }
    public Account Account { get; set; } = null!;

    public required Guid FoundersPackId { get; set; }

    // Navigation property
    public FoundersPack FoundersPack { get; set; }

    [MaxLength(255)]
    public string? StripePaymentIntentId { get; set; }

    [MaxLength(255)]
    public string? StripePaymentLinkId { get; set; }

    [MaxLength(255)]
    public string? StripeCheckoutSessionId { get; set; }

    /// <summary>
    /// PaymentStatus and EventType are not required here, unlike on FoundersPackPurchase, so they
    /// may be left unset.
    /// </summary>
    [MaxLength(50)]
    public string PaymentStatus { get; set; }

    [MaxLength(50)]
    public string EventType { get; set; }

    [Column(TypeName = "decimal(10, 2)")]
    public decimal? TotalAmount { get; set; }

    public bool IsOrderFulfilled { get; set; }

    public DateTimeOffset Timestamp { get; set; }
}
