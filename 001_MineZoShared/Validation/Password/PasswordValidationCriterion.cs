/*
 * Password rule: adds a rule Type to ValidationCriterion.
 */
namespace MineZo.Shared.Validation.Password;

public class PasswordValidationCriterion : ValidationCriterion
{
    public PasswordValidationConstraintType Type { get; set; }
}
