/*
 * E-mail and password pair sent to sign in.
 */
namespace MineZo.Shared.Models.Auth
{
    public sealed record LoginRequest
    {
        public required string Email { get; set; }
        public required string Password { get; set; }
    }
}
