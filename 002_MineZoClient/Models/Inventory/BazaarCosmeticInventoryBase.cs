/*
 * Gives cosmetic inventory items an id, a name, art key slots, a season, a mint numerator and
 * denominator, and a rarity.
 */
namespace MineZo.Client.Models.Inventory
{
    // Shared data between collections from getmyinventory
    public class BazaarCosmeticInventoryBase
    {
        public string GUID { get; set; } = "";
        public string Name { get; set; } = "";
        /// <summary>
        /// Sized by ECosmeticArtKeys.Count, so it has 4 slots that stay null until filled; index it
        /// with the enum, e.g. ArtKeys[(int)ECosmeticArtKeys.Prefab] is slot 2.
        /// </summary>
        public string[] ArtKeys { get; set; } = new string[(int)BazaarInventoryTypes.ECosmeticArtKeys.Count];
        public uint CosmeticId { get; set; }
        public uint SeasonNumber { get; set; }
        public uint MintNumberNumerator { get; set; }
        public uint MintNumberDenominator { get; set; }
        public BazaarInventoryTypes.EChestRarity Rarity { get; set; } = BazaarInventoryTypes.EChestRarity.Invalid;
    }
}
