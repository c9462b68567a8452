/*
 * A string-length validation attribute that takes both a minimum and a maximum and names both
 * bounds in its error message.
 */
using System.ComponentModel.DataAnnotations;

namespace MineZo.Shared.DataAnnotations;

public class DynamicStringLengthAttribute : StringLengthAttribute
{
    /// <summary>
    /// This property hides the inherited MinimumLength, so the constructor sets both; the inherited
    /// one is what the base validation checks.
    /// </summary>
    public int MinimumLength { get; }

    public DynamicStringLengthAttribute(int minimumLength, int maximumLength) : base(maximumLength)
    {
        MinimumLength = minimumLength;
        base.MinimumLength = minimumLength;
        ErrorMessage = "{0} must be between {1} and {2} characters.";
    }

    public override string FormatErrorMessage(string name)
    {
        // With minimum 2 and maximum 13 this gives "Name must be between 2 and 13 characters."
        return string.Format(ErrorMessageString ??
                             "{0} must be between {1} and {2} characters.",
                             name,
                             MinimumLength,
                             MaximumLength);
    }
}
