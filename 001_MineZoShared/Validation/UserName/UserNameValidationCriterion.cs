/*
 * Username rule: adds a rule Type to ValidationCriterion.
 */
namespace MineZo.Shared.Validation.UserName;

public class UserNameValidationCriterion : ValidationCriterion
{
    public UserNameValidationConstraintType Type { get; set; }
}
