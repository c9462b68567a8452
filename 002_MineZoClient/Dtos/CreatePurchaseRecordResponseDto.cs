/*
 * Server reply to a purchase request, holding the purchase id and payment link.
 */
namespace MineZo.Client.Dtos
{
    public class CreatePurchaseRecordResponseDto
    {
        public string PurchaseId { get; set; } = null!;
        public string PaymentLink { get; set; } = null!;
    }
}
