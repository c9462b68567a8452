/*
 * Purchase request for a founders pack; Locale is "auto" unless set.
 */
namespace MineZo.Shared.Models.FoundersPack;

public sealed record PurchaseFoundersPackRequest
{
    public required Guid FoundersPackId { get; set; }

    public string Locale { get; set; } = "auto";
    public string CountryCode { get; set; }
}
