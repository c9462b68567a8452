/*
 * Username rules paired with the messages shown to users, plus a lookup that turns a failed rule
 * type into text.
 */
namespace MineZo.Shared.Validation.UserName;

public class UserNameValidationCriteria
{
    /// <summary>
    /// Returns the message of the first enabled rule of that type. If no rule matches, or the match
    /// is disabled, it falls back to the generic text; for example, a disabled Length rule yields
    /// "Username validation error" instead of the length message.
    /// </summary>
    public string GetDescription(UserNameValidationConstraintType type)
    {
        const string defaultErrorText = "Username validation error";
        
        return CriteriaList
            .FirstOrDefault(c => c.Type == type && c.Enabled)?.Description 
            ?? defaultErrorText;
    }
    
    /// <summary>
    /// Each instance builds its own list and messages, interpolating the length limits when it is
    /// created; readonly only stops the field from being reassigned.
    /// </summary>
    public readonly List<UserNameValidationCriterion> CriteriaList = new()
    {
        new UserNameValidationCriterion
        {
            Type = UserNameValidationConstraintType.Length,
            Description = $"Username length must be between {RegistrationValidationConstraints.UserNameMinLength} and {RegistrationValidationConstraints.UserNameMaxLength} characters",
            Enabled = true
        },
        new UserNameValidationCriterion
        {
            Type = UserNameValidationConstraintType.NoInvalidCharacters,
            Description = "Username must not contain invalid characters",
            Enabled = true
        },
        new UserNameValidationCriterion
        {
            Type = UserNameValidationConstraintType.NoLeadingOrTrailingSpaces,
            Description = "Username must not start or end with a space",
            Enabled = true
        },
        new UserNameValidationCriterion
        {
            Type = UserNameValidationConstraintType.NoConsecutiveSpaces,
            Description = "Username must not contain consecutive spaces",
            Enabled = true
        },
        new UserNameValidationCriterion
        {
            Type = UserNameValidationConstraintType.Appropriate,
            Description = "Username is invalid or unavailable",
            Enabled = true
        },
        new UserNameValidationCriterion
        {
            Type = UserNameValidationConstraintType.Available,
            Description = "Username is invalid or unavailable",
            Enabled = true
        }
    };
}
