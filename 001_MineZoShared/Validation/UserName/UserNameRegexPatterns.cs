/*
 * Source-generated regexes for screening usernames. One is an anchored allow-list for the whole
 * string; each of the others matches a single unwanted character, or a run of them, anywhere in
 * the text.
 */
using System.Text.RegularExpressions;

namespace MineZo.Shared.Validation.UserName;

public static partial class UserNameRegexPatterns
{
    /// <summary>
    /// Requires one or more ASCII letters, digits, hyphens, underscores or dots, so an empty name
    /// or one with a space fails.
    /// </summary>
    [GeneratedRegex("^[a-zA-Z0-9\\-_.]+$")]
    public static partial Regex IdentityDefaultAllowedCharacters();

    /// <summary>
    /// Unanchored, so one listed bracket, slash, quote, backtick, at sign, colon, semicolon or
    /// comma anywhere is enough to match.
    /// </summary>
    [GeneratedRegex(@"[{}[\]()\/<>`@\\'"";:,]")]
    public static partial Regex SpecificallyDisallowedCharacters();

    ///
    /// These are the Unicode code points for the various kinds of 
    /// empty-appearing characters we do NOT want to allow.
    ///
    [GeneratedRegex(@"[\u00A0\u2000-\u2009\u200A-\u200D\u2028\u202F\u205F\u3000]")]
    public static partial Regex EmptyAppearingCharacters();

    /// <summary>
    /// Unicode category Sc, currency symbols.
    /// </summary>
    [GeneratedRegex("\\p{Sc}", RegexOptions.IgnoreCase)]
    public static partial Regex CurrencySymbols();

    [GeneratedRegex("\\p{Sm}", RegexOptions.IgnoreCase)]
    public static partial Regex MathematicalSymbols();

    /// <summary>
    /// Matches category So, other symbols.
    /// </summary>
    [GeneratedRegex("\\p{So}", RegexOptions.IgnoreCase)]
    public static partial Regex LetterlikeSymbols();

    [GeneratedRegex(@"[\u2500-\u257F]", RegexOptions.IgnoreCase)]
    public static partial Regex BoxDrawingCharacters();

    [GeneratedRegex(@"[\u25A0-\u25FF]", RegexOptions.IgnoreCase)]
    public static partial Regex GeometricShapes();

    /// <summary>
    /// Because \s covers any whitespace, a tab followed by a space also counts as a match.
    /// </summary>
    [GeneratedRegex(@"\s{2,}")]
    public static partial Regex ConsecutiveSpaces();
}
