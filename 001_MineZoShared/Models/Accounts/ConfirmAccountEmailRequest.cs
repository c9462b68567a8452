/*
 * Carries the user name and token for email confirmation; validation rejects null or empty values.
 */
using System.ComponentModel.DataAnnotations;

namespace MineZo.Shared.Models.Accounts
{
    public record ConfirmAccountEmailRequest
    {
        [Required]
        public required string UserName { get; set; }
        [Required]
        public required string ConfirmationToken { get; set; }
    }
}
