/*
 * Invite code rule: adds a rule Type to ValidationCriterion.
 */
namespace MineZo.Shared.Validation.BetaInvites;

public class BetaInviteValidationCriterion : ValidationCriterion
{
    public BetaInviteValidationConstraintType Type { get; set; }
}
