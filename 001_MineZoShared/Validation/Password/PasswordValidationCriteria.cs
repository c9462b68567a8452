/*
 * Password rules with messages, all enabled; unlike the username and invite classes, this class
 * has no GetDescription lookup, so readers scan CriteriaList directly.
 */
namespace MineZo.Shared.Validation.Password;

public class PasswordValidationCriteria
{
    /// <summary>
    /// Messages are interpolated from the RegistrationValidationConstraints limits when each
    /// instance is created, and every instance gets its own mutable list.
    /// </summary>
    public readonly List<PasswordValidationCriterion> CriteriaList = new()
    {
        new PasswordValidationCriterion
        {
            Type = PasswordValidationConstraintType.Length,
            Description = $"Password length must be between {RegistrationValidationConstraints.PasswordMinLength} and {RegistrationValidationConstraints.PasswordMaxLength} characters",
            Enabled = true
        },
        new PasswordValidationCriterion
        {
            Type = PasswordValidationConstraintType.UppercaseLowercase,
            Description = $"Password must contain at least {RegistrationValidationConstraints.PasswordMinUppercaseCharacters} uppercase and {RegistrationValidationConstraints.PasswordMinLowercaseCharacters} lowercase character",
            Enabled = true
        },
        new PasswordValidationCriterion
        {
            Type = PasswordValidationConstraintType.Number,
            Description = $"Password must contain at least {RegistrationValidationConstraints.PasswordMinNumbers} number",
            Enabled = true
        }
    };
}
