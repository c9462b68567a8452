/*
 * Checks a beta invite code on the client and pairs the verdict with the matching description from
 * the injected criteria. Length is tested before characters, so a null, blank, too short or too
 * long code reports the length rule even if it also has bad characters. Only a code that passes
 * both checks gets (true, null).
 */
using MineZo.Shared.Validation.BetaInvites;

namespace MineZo.Client.Utilities;

public class BetaInviteUtils
{
    private readonly BetaInviteValidationCriteria _validationCriteria;

    public BetaInviteUtils(BetaInviteValidationCriteria validationCriteria)
    {
        _validationCriteria = validationCriteria;
    }

    public (bool IsValid, string? ErrorMessage) ValidateInviteCode(string? inviteCode)
    {
        if (string.IsNullOrWhiteSpace(inviteCode)
            || inviteCode.Length < BetaInviteValidationConstraints.BetaInviteCodeMinLength
            || inviteCode.Length > BetaInviteValidationConstraints.BetaInviteCodeMaxLength)
        {
            return (false, _validationCriteria.GetDescription(BetaInviteValidationConstraintType.Length));
        }

        if (!BetaInviteRegexPatterns.InviteCodeAllowedCharacters().IsMatch(inviteCode))
        {
            return (false, _validationCriteria.GetDescription(BetaInviteValidationConstraintType.NoInvalidCharacters));
        }

        return (true, null);
    }
}
