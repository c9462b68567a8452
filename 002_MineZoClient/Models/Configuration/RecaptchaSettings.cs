/*
 * Binds a required site key from the configuration section named by Key; the key can only be set
 * when the object is created.
 */
using System.ComponentModel.DataAnnotations;

namespace MineZo.Client.Models.Configuration
{
    public class RecaptchaSettings
    {
        public const string Key = "GoogleReCAPTCHA";

        [Required]
        public required string SiteKey { get; init; }
    }
}
