/*
 * Currency kinds numbered from 1, so 0 matches no kind.
 */
namespace MineZo.Shared.Models;

public enum CurrencyType
{
    Gem = 1,
    RankedVoucher = 2,
}
