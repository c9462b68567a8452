/*
 * Rule kinds an invite-code check can report, plus the allowed code length of 6 to 40 characters.
 */
namespace MineZo.Shared.Validation.BetaInvites;

public enum BetaInviteValidationConstraintType
{
    Length = 1,
    NoInvalidCharacters = 2,
}

public static class BetaInviteValidationConstraints
{
    public const int BetaInviteCodeMinLength = 6;
    public const int BetaInviteCodeMaxLength = 40;
}
