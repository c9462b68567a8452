/*
 * Invite codes must be one or more ASCII letters, digits or hyphens.
 */
using System.Text.RegularExpressions;

namespace MineZo.Shared.Validation.BetaInvites;

public static partial class BetaInviteRegexPatterns
{
    [GeneratedRegex(@"^[a-zA-Z0-9\-]+$")]
    public static partial Regex InviteCodeAllowedCharacters();
}
