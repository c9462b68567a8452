/*
 * Account profile fields for one user, including email verification status.
 */
namespace MineZo.Shared.Models.Accounts
{
    public sealed record MyAccountResponse
    {
        public required Guid Id { get; set; }
        public required string Email { get; set; }
        public required string UserName { get; set; }
        public required string FirstName { get; set; }
        public required string LastName { get; set; }
        /// <summary>
        /// Kept as a string, so its format is whatever the producer writes.
        /// </summary>
        public required string DateOfBirth { get; set; }
        public required bool IsEmailVerified { get; set; }
    }
}
