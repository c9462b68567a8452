/*
 * Data holder for a player's standing: tag, optional title, run hero, rating and rank.
 */
namespace MineZo.Shared.Models;

public class BazaarPlayerProfile
{
    public Guid EntityId { get; set; }

    /// <summary>
    /// Defaults to an empty string, so it is never null on a new instance.
    /// </summary>
    public string GamerTag { get; set; } = "";

    public string? PlayerTitle { get; set; }

    public bool HasActiveRun { get; set; }

    public BazaarHero RunHero { get; set; }

    public int Rating { get; set; }

    public int Rank { get; set; }
}
