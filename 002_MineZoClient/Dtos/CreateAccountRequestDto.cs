/*
 * Three consent flags: privacy policy, user licence agreement and being over 16.
 */
namespace MineZo.Client.Dtos
{
    public class CreateAccountRequestDto
    {
        public bool HasAgreedToPrivacyPolicy { get; set; }
        public bool HasAgreedToUserLicenseAgreement { get; set; }
        public bool IsOver16 { get; set; }
    }
}
