/*
 * Defines client-wide enumerations for CRUD operations, notification read state and game data
 * categories, plus a range check for game category ids and the data shapes for founders pack
 * tiers. Game categories take ids from 20 up to but not including ReservedCount (100), and
 * skMaxValidCategory doubles that bound.
 */
using System.ComponentModel.DataAnnotations;

namespace MineZo.Client.Models
{
    public class ClientTypes
    {
        public enum ECrud
        {
            Invalid,    // 0
            Create,     // 1
            Read,       // 2
            Update,     // 3
            Delete,     // 4
    
            // This must always sit at the back of the enum
            Count       // 5
        }
        
        public enum ENotificationStatus
        {
            Unread,
            Read,
        };
        
        // Category Id's from 0-19 are invalid.
        public enum EGameCategory
        {
            Invalid = 20,            // 20
            GameLibrary ,            // 21
            Entitlements,            // 22
            Notifications,           // 23
            MatchHistory,            // 24
            Achievements,            // 25
            ChestInventory,          // 26
            HeroSkinInventory,       // 27
            CurrencyInventory,       // 28
            ToyInventory,   // 29
            BoardInventory, // 30
            CarpetInventory,// 31
            CardSkinInventory,// 32
            CardBackIventory,// 33

            // This must always sit at the back of the enum
            ReservedCount = 100,   // 100
        }
        
        /// <summary>
        /// Evaluates to 100 * 2 = 200, the same value as
        /// BazaarTypes.EBazaarModelCategory.ReservedCount, so it bounds both the game range (20-99)
        /// and the bazaar range (100-199).
        /// </summary>
        public static readonly uint skMaxValidCategory = (uint)EGameCategory.ReservedCount * 2;

        /// <summary>
        /// The lower bound is inclusive and the upper bound exclusive: 20 (Invalid itself) and 99
        /// return true, while 19 and 100 return false, so bazaar ids such as 101 fail here.
        /// </summary>
        public static bool IsGameCategory(uint category)
        {
            return (category >= (uint)EGameCategory.Invalid) && (category < (uint)EGameCategory.ReservedCount);
        }
    }
    
    public class FoundersPackTierContents
    {
        public string Label { get; set; } = "";
        public string Description { get; set; } = "";
        public string? AdditionalNotes { get; set; }
        public string? Footnote { get; set; }
        public string? ImagePath { get; set; }
    }
    
    /// <summary>
    /// Price is held as display text, not a number; TierContents, ImagePath and AdditionalNotes may
    /// be null.
    /// </summary>
    public class FoundersPackData
    {
        public string Name { get; set; } = "";
        public string Price { get; set; } = "";
        public FoundersPackTier Tier { get; set; }
        public List<FoundersPackTierContents>? TierContents { get; set; }
        public string? ImagePath { get; set; }
        public string? AdditionalNotes { get; set; }
    }
}
