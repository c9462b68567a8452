/*
 * Local storage keys for the token pair and for the last login time in Unix seconds.
 */
namespace MineZo.Client.Configuration
{
    public sealed class TokenSettings
    {
        public const string AccessTokenKey = "accessToken";

        public const string RefreshTokenKey = "refreshToken";

        public const string LastLoginKey = "lastLogin";
    }
}
