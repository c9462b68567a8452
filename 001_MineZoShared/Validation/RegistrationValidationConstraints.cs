/*
 * Length and character-count limits for registration fields: user name, password, email and name.
 */
namespace MineZo.Shared.Validation;

public static class RegistrationValidationConstraints
{
    public const int UserNameMinLength = 2;
    public const int UserNameMaxLength = 13;
    
    public const int PasswordMinLength = 10;
    public const int PasswordMaxLength = 72;
    /// <summary>
    /// Together these require a password to hold at least one uppercase letter, one lowercase
    /// letter and one digit.
    /// </summary>
    public const int PasswordMinUppercaseCharacters = 1;
    public const int PasswordMinLowercaseCharacters = 1;
    public const int PasswordMinNumbers = 1;

    public const int EmailMaxLength = 200;
    
    public const int NameMaxLength = 256;
}
