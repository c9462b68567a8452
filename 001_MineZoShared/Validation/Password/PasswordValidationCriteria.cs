namespace MineZo.Shared.Validation.Password;

public class PasswordValidationCriteria
{
    public readonly List<PasswordValidationCriterion> CriteriaList = new()
    {
        new PasswordValidationCriterion
        {
            Type = PasswordValidationConstraintType.Length,
            Description = $"Password length must be between {10} and {72} characters",
            Enabled = true
        },
        new PasswordValidationCriterion
        {
            Type = PasswordValidationConstraintType.UppercaseLowercase,
            Description = $"Password must contain at least {1} uppercase and {1} lowercase character",
            Enabled = true
        },
        new PasswordValidationCriterion
        {
            Type = PasswordValidationConstraintType.Number,
            Description = $"Password must contain at least {1} number",
            Enabled = true
        }
    };
}
