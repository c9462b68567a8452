/*
 * Registration input made up of username, password, email and whether the user opts in to
 * marketing.
 */
namespace MineZo.Client.Dtos
{
    public class RegistrationRequestValidated
    {
        public string Username { get; set; } = null!;
        public string Password { get; set; } = null!;
        public string Email { get; set; } = null!;
        public bool MarketingOptIn { get; set; }
    }
}
