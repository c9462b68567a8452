/*
 * Carries optional username, password, email and email-verified values, and any of them may be
 * null.
 */
namespace MineZo.Client.Models
{
    public class UserClaim
    {
        public string? Username { get; set; }
        public string? Password { get; set; }
        public string? Email { get; set; }
        public bool? IsEmailVerified { get; set; }
    }
}
