/*
 * Sign-up payload with e-mail, password and username required. Names, birth date, referral code
 * and intent are optional, and marketing opt-in defaults to false.
 */
namespace MineZo.Shared.Models.Auth
{
    public sealed record RegistrationRequest
    {
        public required string Email { get; set; }
        public required string Password { get; set; }
        public required string Username { get; set; }
        public string? FirstName { get; set; }
        public string? LastName { get; set; }
        public string? DateOfBirth { get; set; }
        public Guid? ReferralCode { get; set; }
        public bool MarketingOptIn { get; set; }
        public string? Intent { get; set; }
    }
}
