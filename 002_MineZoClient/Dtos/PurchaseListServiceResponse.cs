/*
 * One entry in an account's purchase list, with the price kept as a string and an optional
 * description.
 */
namespace MineZo.Client.Dtos
{
    public sealed record PurchaseListServiceResponse
    {
        public required string Name { get; set; }
        public string? Description { get; set; }
        public required string Price { get; set; }
        public required DateTimeOffset PurchaseDate { get; set; }
    }
}
