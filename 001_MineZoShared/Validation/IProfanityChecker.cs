/*
 * Contract for deciding whether a text counts as profanity; it returns true if so.
 */
namespace MineZo.Shared.Validation;

public interface IProfanityChecker
{
    bool IsProfanity(string text);
}
