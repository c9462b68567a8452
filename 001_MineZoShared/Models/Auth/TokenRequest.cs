/*
 * Pairs an access token with its refresh token, both for sending a refresh request and for holding
 * its result.
 */
namespace MineZo.Shared.Models.Auth
{
    public class TokenRequest
    {
        public string AccessToken { get; set; } = null!;
        public string RefreshToken { get; set; } = null!;
    }
}
