/*
 * Kinds of user-name rule a validation result can name, from length through availability.
 */
namespace MineZo.Shared.Validation.UserName;

public enum UserNameValidationConstraintType
{
    Length = 1,
    NoInvalidCharacters = 2,
    NoLeadingOrTrailingSpaces = 3,
    NoConsecutiveSpaces = 4,
    Appropriate = 5,
    Available = 6,
}
