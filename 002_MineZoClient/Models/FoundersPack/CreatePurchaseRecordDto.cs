/*
 * Pairs a founders pack id with the string local to create a purchase record.
 */
namespace MineZo.Client.Models.FoundersPack
{
    public record CreatePurchaseRecordDto(string foundersPackId, string local);
}
