/*
 * Completes a password reset with the account e-mail, the new password and the issued reset token.
 */
namespace MineZo.Shared.Models.Auth
{
    public sealed record VerifyPasswordResetRequest
    {
        public required string Email { get; set; }
        public required string NewPassword { get; set; }
        public required string Token { get; set; }
    }
}
