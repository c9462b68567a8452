/*
 * Names one invite to process; validation rejects null or empty ids.
 */
using System.ComponentModel.DataAnnotations;

namespace MineZo.Shared.Models.Accounts
{
    public sealed record ProcessInviteRequest
    {
        [Required]
        public required string InviteId { get; init; }
    }
}
