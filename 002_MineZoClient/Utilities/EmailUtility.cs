/*
 * Turns an e-mail address into a ValidationDto by testing presence, then maximum length, then the
 * pattern. Only the first failing rule adds a message, so Errors holds at most one entry, and
 * IsValid is true exactly when it is empty.
 */
using System.Text.RegularExpressions;
using MineZo.Client.Dtos;
using MineZo.Shared.Validation;

namespace MineZo.Client.Utilities;

public static partial class EmailUtility
{
    [GeneratedRegex(@"^[a-zA-Z0-9.!#$%&'*+/=?^_`{|}~-]+@[a-zA-Z0-9-]+\.[a-zA-Z0-9-.]+$")]
    private static partial Regex EmailPattern();

    public static ValidationDto ValidateEmail(string? email)
    {
        var result = new ValidationDto();

        if (string.IsNullOrWhiteSpace(email))
            result.Errors.Add("Email is required");
        else if (email.Length > RegistrationValidationConstraints.EmailMaxLength)
            result.Errors.Add($"Email must be at most {RegistrationValidationConstraints.EmailMaxLength} characters");
        else if (!EmailPattern().IsMatch(email))
            result.Errors.Add("Email is invalid. Please check for typos.");

        result.IsValid = result.Errors.Count == 0;
        return result;
    }
}
