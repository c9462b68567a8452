/*
 * Holds three string settings, one for each founders pack tier.
 */
namespace MineZo.Client.Models.Configuration
{
    public class FoundersPackOptions
    {
        public string Tier1 { get; set; }
        public string Tier2 { get; set; }
        public string Tier3 { get; set; }
    }
}
