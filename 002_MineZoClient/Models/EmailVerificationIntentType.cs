/*
 * Why an email verification was started: none, registration or a founders pack.
 */
namespace MineZo.Client.Models
{
    public enum EmailVerificationIntentType
    {
        None,
        Registration,
        FoundersPack
    }
}
