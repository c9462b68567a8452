/*
 * Holds the data-annotation models for each signup step: an email with a news opt-in, personal
 * details, a username, terms acceptance and a verification code. Static methods named in
 * CustomValidation attributes add checks the built-in attributes can't make, such as a bounded
 * birth date and a checkbox that must be true.
 */
using System.ComponentModel.DataAnnotations;

namespace MineZo.Client.Models;

public class SignupModels
{
    public class EmailInfo
    {
        [Required(ErrorMessage = "{0} is required. ")]
        [EmailAddress(ErrorMessage = "{0} is invalid. Please check for typos. ")]
        public string Email { get; set; }
        public bool OptInNews { get; set; }
    }

    public class PersonalInfo
    {
        [Required(ErrorMessage = "First name is required. ")]
        [StringLength(50, ErrorMessage = "First name must be less than 50 characters. ")]
        public string FirstName { get; set; }

        [Required(ErrorMessage = "Last name is required. ")]
        [StringLength(50, ErrorMessage = "Last name must be less than 50 characters. ")]
        public string LastName { get; set; }

        [Required(ErrorMessage = "{0} is required. ")]
        public string Country { get; set; } = "United States of America";

        [Required(ErrorMessage = "Date of birth is required. ")]
        [CustomValidation(typeof(PersonalInfo), nameof(ValidateDateOfBirth))]
        [DataType(DataType.Date)]
        public DateTime DateOfBirth { get; set; } = DateTime.Today;

        /// <summary>
        /// Accepts dates from 1920-01-01 through today, with both ends inclusive. DateTime.Today is
        /// midnight, so today's date passes. For example, 1919-12-31 returns "Date must be between
        /// 1920-01-01 and" followed by today's date.
        /// </summary>
        public static ValidationResult ValidateDateOfBirth(DateTime dateOfBirth)
        {
            var today = DateTime.Today;
            var minDate = new DateTime(1920, 1, 1);

            if (dateOfBirth >= minDate && dateOfBirth <= today) return ValidationResult.Success;
            return new ValidationResult($"Date must be between {minDate:yyyy-MM-dd} and {today:yyyy-MM-dd}");
        }
    }
    
    public class UsernamePassword
    {
        /// <summary>
        /// With a minimum of 2 and a maximum of 30, the message renders as "Username length must be
        /// between 2 and 30."; a 1-character name fails.
        /// </summary>
        [Required(ErrorMessage = "Username is required. ")]
        [StringLength(30, ErrorMessage = "{0} length must be between {2} and {1}.", MinimumLength = 2)]
        public string Username { get; set; }
    }

    public class AcceptTerms
    {
        /// <summary>
        /// A bool is never null, so Required also passes on false; ValidatePrivacy is what rejects
        /// an unchecked box.
        /// </summary>
        [Required(ErrorMessage = "Privacy policy must be accepted. ")]
        [CustomValidation(typeof(AcceptTerms), nameof(ValidatePrivacy))]
        public bool PrivacyPolicy { get; set; }

        /// <summary>
        /// Follows the same pattern as PrivacyPolicy: ValidateEula is what rejects false.
        /// </summary>
        [Required(ErrorMessage = "End-user license agreement must be accepted. ")]
        [CustomValidation(typeof(AcceptTerms), nameof(ValidateEula))]
        public bool Eula { get; set; }

        public static ValidationResult? ValidatePrivacy(bool privacy) =>
            privacy
                ? ValidationResult.Success
                : new ValidationResult("Privacy policy must be accepted. ");

        public static ValidationResult? ValidateEula(bool eula) =>
            eula
                ? ValidationResult.Success
                : new ValidationResult("End-user license agreement must be accepted. ");
    }

    public class Verification
    {
        /// <summary>
        /// Minimum and maximum are both 6, so only a 6-character code passes; "12345" fails with
        /// "Verification code must be exactly 6 characters long."
        /// </summary>
        [StringLength(6, MinimumLength = 6, ErrorMessage = "Verification code must be exactly {1} characters long. ")]
        public string Code { get; set; } = null!;
    }
}
