/*
 * Enumerates equipment slots, cosmetic art key slots, cosmetic and collection kinds, chest tiers
 * and chest rarities for inventory data. Two of these enums name the same cosmetic kinds with
 * different numbers: ECosmeticType reuses the game category ids, while ECollectionType counts up
 * from 1, so converting between them has to go by name rather than by value.
 */
namespace MineZo.Client.Models.Inventory
{
    public class BazaarInventoryTypes
    {
        public enum EEquipment
        {
            Invalid,    // 0
            Board,      // 1
            HeroSkin,   // 2
            Carpet,     // 3
            Toys,       // 4
            
            Count
        }
        
        /// <summary>
        /// Count (4) sizes the ArtKeys array in BazaarCosmeticInventoryBase, so adding a key before
        /// Count grows the array of every item built afterwards.
        /// </summary>
        public enum ECosmeticArtKeys
        {
            SmallIcon,
            LargeIcon,
            
            Prefab,
            ArtKey_3,
            
            // This must always sit at the back of the enum
            Count
        }

        // Values line up with the inventory categories in ClientTypes.EGameCategory
        public enum ECosmeticType
        {
            Invalid = 0,
            /// <summary>
            /// Casts work both ways with ClientTypes.EGameCategory, e.g. (uint)Toys is 29, which
            /// equals (uint)EGameCategory.ToyInventory.
            /// </summary>
            HeroSkins = 27,
            Toys = 29, 
            Boards = 30, 
            CardSkins = 32,
            Carpets = 31,
            CardBacks = 33,
        };

        public enum ECollectionType
        {
            Invalid,    // 0
            HeroSkins,  // 1
            Toys,       // 2
            Boards,     // 3
            CardSkins,  // 4
            Carpets,    // 5
            CardBacks,  // 6
            Chests,     // 7
            
            Count       // 8
        }
        
        public enum EChestTier
        {
            Invalid = 0,    // 0
            A,              // 1
            B,              // 2
            C,              // 3
            D,              // 4
            E,              // 5
            F,              // 6
            G,              // 7
            H,              // 8
            I,              // 9
            J               // 10
        }

        /// <summary>
        /// The values are explicit and 3 is unassigned, so a raw 3 cast to EChestRarity names no
        /// member.
        /// </summary>
        public enum EChestRarity
        {
            Invalid = 0,    // 0
            Common = 1,     // 1
            Uncommon = 2,   // 2
            Rare = 4,       // 4
            Epic = 5,       // 5
            Legendary = 6,  // 6
        }
    }
}
