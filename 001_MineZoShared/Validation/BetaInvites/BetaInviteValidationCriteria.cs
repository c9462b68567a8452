/*
 * Lists the beta invite code rules with their user-facing messages and turns a rule type into
 * message text.
 */
namespace MineZo.Shared.Validation.BetaInvites;

public class BetaInviteValidationCriteria
{
    /// <summary>
    /// Returns the message of the first enabled rule of that type. If no rule matches, or the match
    /// is disabled, it returns the generic text; for example, a disabled Length rule yields "Invite
    /// code validation error".
    /// </summary>
    public string GetDescription(BetaInviteValidationConstraintType type)
    {
        const string defaultErrorText = "Invite code validation error";
        
        return CriteriaList
            .FirstOrDefault(c => c.Type == type && c.Enabled)?.Description 
            ?? defaultErrorText;
    }
    
    /// <summary>
    /// Each instance builds its own list; readonly stops the field from being reassigned but not
    /// the list from being edited.
    /// </summary>
    public readonly List<BetaInviteValidationCriterion> CriteriaList = new()
    {
        new BetaInviteValidationCriterion
        {
            Type = BetaInviteValidationConstraintType.Length,
            Description = $"Code length must be between {BetaInviteValidationConstraints.BetaInviteCodeMinLength} and {BetaInviteValidationConstraints.BetaInviteCodeMaxLength} characters",
            Enabled = true
        },
        new BetaInviteValidationCriterion
        {
            Type = BetaInviteValidationConstraintType.NoInvalidCharacters,
            Description = "Code must not contain invalid characters",
            Enabled = true
        }
    };
}
