/*
 * Response shape carrying a founders pack's id, name, description, price and its address and
 * enabled flags.
 */
namespace MineZo.Shared.Models.FoundersPack;

public class GetPurchaseFoundersPackResponse
{
    public required Guid FoundersPackId {get; set;}
    
    public required string Name { get; init; }

    public required string Description {get; set;}
    
    public required decimal Price {get; set;}
    
    public required bool RequiresAddress {get; set;}
    
    public required bool IsEnabled {get; set;}

    /// <summary>
    /// Returns a new object holding the same six values as the given one. All of these values are
    /// value types or strings, so changing the copy leaves the source untouched.
    /// </summary>
    public static GetPurchaseFoundersPackResponse Create(GetPurchaseFoundersPackResponse foundersPack) =>
        new()
        {
            FoundersPackId = foundersPack.FoundersPackId,
            Name = foundersPack.Name,
            Description = foundersPack.Description,
            Price = foundersPack.Price,
            IsEnabled = foundersPack.IsEnabled,
            RequiresAddress = foundersPack.RequiresAddress,
        };
}
