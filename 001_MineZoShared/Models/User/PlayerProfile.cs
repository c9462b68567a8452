/*
 * Per-account rank, rating and optional title.
 */
using System.ComponentModel.DataAnnotations;

namespace MineZo.Shared.Models.User;

public sealed class PlayerProfile
{
    /// <summary>
    /// As the primary key, the account id allows at most one profile per account.
    /// </summary>
    [Key]
    public Guid AccountId { get; set; }
    public Account Account { get; set; } = null!;

    public int PlayerRank { get; set; }

    public int PlayerRating { get; set; }

    [MaxLength(200)]
    public string? PlayerTitle { get; set; }
}
