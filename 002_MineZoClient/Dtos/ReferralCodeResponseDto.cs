/*
 * Holds a single referral code returned by the server.
 */
namespace MineZo.Client.Dtos
{
    public class ReferralCodeResponseDto
    {
        public string ReferralCode { get; set; } = null!;
    }
}
