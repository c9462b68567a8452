/*
 * Requests a beta invite for an email address.
 */
using System.ComponentModel.DataAnnotations;

namespace MineZo.Shared.Models.Accounts
{
    public sealed record SendBetaInviteRequest
    {
        [Required]
        [MaxLength(500)]
        [RegularExpression(@"^[a-zA-Z0-9.!#$%&'*+/=?^_`{|}~-]+@[a-zA-Z0-9-]+\.[a-zA-Z0-9-.]+$")]
        public required string Email { get; init; }
    }
}
