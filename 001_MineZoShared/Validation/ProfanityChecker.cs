/*
 * Decides whether text is disallowed by checking it against three word lists, each read from a
 * file of Base64-encoded lines. The lists cover whole-text matches, substrings, and terms whose
 * characters appear in order with other characters between them. The in-order list is compiled
 * once per type into a single regex. The other two lists are loaded each time an instance is
 * constructed.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace MineZo.Shared.Validation;

public sealed class ProfanityChecker : IProfanityChecker
{
    private const string FileExtension = "cfg";
    private const string ExactFilename = "exact", EmbeddedFilename = "embedded", InterspersedFilename = "interspersed";

    /// <summary>
    /// Resolved from the application base directory, so the cfg files must sit beside the running
    /// binaries.
    /// </summary>
    private static readonly string BasePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration",
        "ProfanityChecker");

    private readonly HashSet<string> _disallowedExactMatches;
    private readonly List<string> _disallowedEmbeds;

    /// <summary>
    /// Each term "abc" becomes the lookahead (?=.*a.*b.*c), and terms are joined with '|'. So
    /// "xaybzc" matches, because a, b and c occur in that order.
    /// </summary>
    private static readonly Regex _interspersedRegex = new(string.Join('|',
        GetDecodedLines(Path.Combine(BasePath, $"{InterspersedFilename}.{FileExtension}"))
            .Select(term => $"(?=.*{string.Join(".*", term.Select(c => c.ToString()))})")), RegexOptions.IgnoreCase | RegexOptions.Compiled);

    public ProfanityChecker()
    {
        _disallowedExactMatches =
            GetDecodedLines(Path.Combine(BasePath, $"{ExactFilename}.{FileExtension}")).ToHashSet(StringComparer.OrdinalIgnoreCase);
        _disallowedEmbeds = GetDecodedLines(Path.Combine(BasePath, $"{EmbeddedFilename}.{FileExtension}")).ToList();
    }

    /// <summary>
    /// Each file line is one Base64 string, decoded as UTF-8. Any read or decode failure is
    /// rethrown with the path and the original exception attached.
    /// </summary>
    private static IEnumerable<string> GetDecodedLines(string path)
    {
        try
        {
            return File.ReadAllLines(path)
                .Select(line => Encoding.UTF8.GetString(Convert.FromBase64String(line)))
                .ToList();
        }
        catch (Exception ex)
        {
            throw new InvalidOperationException($"Error loading or decoding file at {path}: {ex.Message}", ex);
        }
    }

    /// <summary>
    /// The checks short-circuit from cheapest to costliest: a case-insensitive hash lookup of the
    /// whole text, then a case-insensitive substring scan, then the regex.
    /// </summary>
    public bool IsProfanity(string text) =>
        _disallowedExactMatches.Contains(text) ||
        _disallowedEmbeds.Any(term => text.Contains(term, StringComparison.OrdinalIgnoreCase)) ||
        _interspersedRegex.IsMatch(text);
}
