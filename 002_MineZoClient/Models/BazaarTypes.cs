using System.ComponentModel.DataAnnotations;

namespace MineZo.Client.Models
{
    /// <summary>
    /// Holds the bazaar enums and the range check for their category ids.
    /// </summary>
    public class BazaarTypes
    {
        public enum EArtKeys
        {
            ArtKeys_0,
            ArtKeys_1,
            ArtKeys_2,
            ArtKeys_3,
            
            // This must always sit at the back of the enum
            Count
        }

        public enum EBazaarHero
        {
            Invalid,    // 0
            Common,     // 1
            Pygmalien,  // 2
            Vanessa,    // 3
            Stelle,     // 4
            Jules,      // 5
            Dooley,     // 6
            Mak,        // 7
            Hero7,      // 8
            Neutral,    // 9
    
            // This must always sit at the back of the enum
            Count      // 10
        }

        /// <summary>
        /// Ids run in declaration order from 100: BoardLibrary is 101, ToyLibrary 104, Count 105.
        /// Inserting a member shifts every later id.
        /// </summary>
        public enum EBazaarModelCategory
        {
            // category id 100-199 reserved for bazaar-specific types
            Invalid = 100,  
            BoardLibrary,
            CarpetLibrary,
            CardLibrary,
            ToyLibrary,
    
            // This must always sit at the back of the enum
            Count,
            
            // Useful constants that can be used elsewhere
            ReservedCount = 200   // Reserved block of category type identifiers
        };
        
        public static bool IsBazaarCategory(uint category)
        {
            // Accepts 100 through 199. Invalid (100) and Count pass too, since only 200 bounds the
            // top.
            return (category >= (uint)BazaarTypes.EBazaarModelCategory.Invalid) && (category < (uint)EBazaarModelCategory.ReservedCount);
        }
    }
}
