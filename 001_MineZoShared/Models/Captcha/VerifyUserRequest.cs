/*
 * Captcha token and e-mail address sent together for a human check.
 */
namespace MineZo.Shared.Models.Captcha
{
    public sealed record VerifyUserRequest
    {
        public required string CaptchaToken { get; set; }
        public required string Email { get; set; }
    }
}
