/*
 * Describes a purchasable founders pack and the Stripe product, price and payment link ids it maps
 * to, with flags for needing an address and being enabled.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MineZo.Shared.Models.FoundersPack;

public sealed class FoundersPack
{
    public Guid Id { get; set; }
    
    [MaxLength(50)]
    public string Name { get; set; }

    [MaxLength(500)]
    public string Description { get; set; }

    /// <summary>
    /// Mapped as decimal(10, 2), which allows ten digits with two after the point, so the largest
    /// price is 99999999.99.
    /// </summary>
    [Column(TypeName = "decimal(10, 2)")]
    public decimal Price { get; set; }
    [MaxLength(255)]
    public string StripeProductId { get; set; }

    [MaxLength(255)]
    public string StripePriceId { get; set; }

    [MaxLength(255)]
    public string StripePaymentLinkId { get; set; }

    [MaxLength(500)]
    public string ProductUri { get; set; }

    public bool RequiresAddress { get; set; }

    public bool IsEnabled { get; set; }
}
