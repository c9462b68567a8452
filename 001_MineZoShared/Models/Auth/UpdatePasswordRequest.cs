/*
 * Password change for a signed-in user: current password, then new one.
 */
namespace MineZo.Shared.Models.Auth
{
    public sealed record UpdatePasswordRequest
    {
        public required string OldPassword { get; set; }
        public required string NewPassword { get; set; }
    }
}
