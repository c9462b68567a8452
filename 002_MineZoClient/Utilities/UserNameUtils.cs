/*
 * Validates a proposed username against one of two rule sets and then asks the auth service
 * whether the name is free. ValidateIdentityUserNameAsync limits characters to the Identity
 * default allowed set. ValidateUserNameAsync instead rejects disallowed Unicode groups and
 * misplaced or repeated spaces. Both methods run the length and UTF-8 checks first and reach the
 * service only after every local check passes. Each returns a (valid, message) pair whose failure
 * texts come from the injected validation criteria.
 */
using MineZo.Client.Interfaces;
using MineZo.Shared.Validation;
using MineZo.Shared.Validation.UserName;
using Microsoft.AspNetCore.Components.Forms;

namespace MineZo.Client.Utilities;

public class UserNameUtils
{
    /// <summary>
    /// Both dependencies are injected once and shared by the two validation methods; the service
    /// call is the only awaited step.
    /// </summary>
    private readonly IAuthService _authService;
    private readonly UserNameValidationCriteria _validationCriteria;

    public UserNameUtils(IAuthService authService, UserNameValidationCriteria validationCriteria)
    {
        _authService = authService;
        _validationCriteria = validationCriteria;
    }

    /// <summary>
    /// Only checks for username validity and availability
    /// using Microsoft Identity Username Rules
    /// https://github.com/dotnet/aspnetcore/blob/a20807cc8f58d0d03c96f707b36f6e3d669e3c09/src/Identity/Core/src/IdentityOptions.cs#L197
    /// </summary>
    /// <param name="username"></param>
    /// <returns><Valid, Message></returns>
    public async Task<(bool, string)> ValidateIdentityUserNameAsync(string? username)
    {
        // Username Length Check
        if (string.IsNullOrWhiteSpace(username))
        {
            // Null, empty and whitespace-only input all report the length rule, because no later
            // check could run on them.
            return (false, _validationCriteria.GetDescription(UserNameValidationConstraintType.Length));
        }
        else if (username.Length < RegistrationValidationConstraints.UserNameMinLength || username.Length > RegistrationValidationConstraints.UserNameMaxLength)
        {
            // The bounds are inclusive and count UTF-16 code units, so a character outside the
            // Basic Multilingual Plane adds 2 to Length.
            return (false, _validationCriteria.GetDescription(UserNameValidationConstraintType.Length));
        }


        // Username Content Checks
        if (!IsUTF8Valid(username))
        {
            // This check runs before the regex, so unpaired surrogates are reported through the
            // same invalid-characters message.
            return (false, _validationCriteria.GetDescription(UserNameValidationConstraintType.NoInvalidCharacters));
        }
        else if (!ContainsOnlyIdentityDefaultAllowedCharacters(username))
        {
            return (false, _validationCriteria.GetDescription(UserNameValidationConstraintType.NoInvalidCharacters));
        }


        // Username in use check
        bool isAvailable;
        try
        {
            // Reached only after all local checks pass, so malformed names never cost a service
            // call.
            isAvailable = await _authService.IsUserNameAvailableAsync(username);
        }
        catch (Exception ex)
        {
            // Any exception from the service becomes a failed result carrying its message, so this
            // step never throws to the caller.
            return (false, $"Error validating username availability: {ex.Message}");
        }

        if (!isAvailable)
        {
            return (false, _validationCriteria.GetDescription(UserNameValidationConstraintType.Available));
        }
        else
        {
            return (true, $"{username} is valid");
        }
    }


    /// <summary>
    /// Follows the same flow as the Identity variant but skips the allowed-characters regex. The
    /// parameter is non-nullable, yet null still fails the first check.
    /// </summary>
    public async Task<(bool isValid, string msg)> ValidateUserNameAsync(string username)
    {
        // Input Checks
        if (string.IsNullOrWhiteSpace(username))
        {
            return (false, _validationCriteria.GetDescription(UserNameValidationConstraintType.Length));
        }
        else if (username.Length < RegistrationValidationConstraints.UserNameMinLength || username.Length > RegistrationValidationConstraints.UserNameMaxLength)
        {
            return (false, _validationCriteria.GetDescription(UserNameValidationConstraintType.Length));
        }
        else if (!IsUTF8Valid(username))
        {
            return (false, _validationCriteria.GetDescription(UserNameValidationConstraintType.NoInvalidCharacters));
        }
        else if (ContainsDisallowedUnicodeCategory(username))
        {
            // A match by any one of the seven category checks ends the chain with the
            // invalid-characters message.
            return (false, _validationCriteria.GetDescription(UserNameValidationConstraintType.NoInvalidCharacters));
        }
        else if (HasSpaceAtBeginningOrEnd(username))
        {
            // This runs after the category tests, so a name with both a disallowed symbol and a
            // leading space reports only the symbol.
            return (false, _validationCriteria.GetDescription(UserNameValidationConstraintType.NoLeadingOrTrailingSpaces));
        }
        else if (HasConsecutiveSpaces(username))
        {
            return (false, _validationCriteria.GetDescription(UserNameValidationConstraintType.NoConsecutiveSpaces));
        }


        // Username in use check
        bool isAvailable;
        try
        {
            isAvailable = await _authService.IsUserNameAvailableAsync(username);
        }
        catch (Exception ex)
        {
            return (false, $"Error validating username availability: {ex.Message}");
        }

        if (!isAvailable)
        {
            return (false, _validationCriteria.GetDescription(UserNameValidationConstraintType.Available));
        }
        else
        {
            return (true, $"{username} is valid");
        }
    }




    private static bool IsUTF8Valid(string input)
    {
        try
        {
            // With throwOnInvalidBytes set to true, the encoder throws on an unpaired UTF-16
            // surrogate, such as a lone high surrogate at the end of the string. The catch turns
            // that into false, and the encoded bytes are discarded.
            _ = new System.Text.UTF8Encoding(false, true).GetBytes(input);
            return true;
        }
        catch
        {
            return false;
        }
    }








    private static bool ContainsOnlyIdentityDefaultAllowedCharacters(string input)
    {
        return UserNameRegexPatterns.IdentityDefaultAllowedCharacters().IsMatch(input);
    }






    private static bool ContainsDisallowedUnicodeCategory(string input)
    {
        // The || chain stops at the first match, so the order only changes how many patterns run,
        // not the outcome.
        return ContainsSpecificallyDisallowedCharacters(input)
            || ContainsEmptyAppearingCharacters(input)
            || ContainsCurrencySymbol(input)
            || ContainsMathematicalSymbol(input)
            || ContainsLetterlikeSymbol(input)
            || ContainsBoxDrawingCharacter(input)
            || ContainsGeometricShape(input);
    }
    private static bool ContainsSpecificallyDisallowedCharacters(string input)
    {
        return UserNameRegexPatterns.SpecificallyDisallowedCharacters().IsMatch(input);
    }
    private static bool ContainsEmptyAppearingCharacters(string input)
    {
        return UserNameRegexPatterns.EmptyAppearingCharacters().IsMatch(input);
    }
    private static bool ContainsCurrencySymbol(string input)
    {
        return UserNameRegexPatterns.CurrencySymbols().IsMatch(input);
    }
    private static bool ContainsMathematicalSymbol(string input)
    {
        return UserNameRegexPatterns.MathematicalSymbols().IsMatch(input);
    }
    private static bool ContainsLetterlikeSymbol(string input)
    {
        return UserNameRegexPatterns.LetterlikeSymbols().IsMatch(input);
    }
    private static bool ContainsBoxDrawingCharacter(string input)
    {
        return UserNameRegexPatterns.BoxDrawingCharacters().IsMatch(input);
    }
    private static bool ContainsGeometricShape(string input)
    {
        return UserNameRegexPatterns.GeometricShapes().IsMatch(input);
    }






    private static bool HasSpaceAtBeginningOrEnd(string input)
    {
        // Only U+0020 counts here; a leading tab or other whitespace character is not detected by
        // this check.
        return input.StartsWith(' ') || input.EndsWith(' ');
    }

    private static bool HasConsecutiveSpaces(string input)
    {
        return UserNameRegexPatterns.ConsecutiveSpaces().IsMatch(input);
    }
}
