/*
 * Kinds of password rule a validation result can name, numbered from 1.
 */
namespace MineZo.Shared.Validation.Password;

public enum PasswordValidationConstraintType
{
    Length = 1,
    UppercaseLowercase = 2,
    Number = 3
}
