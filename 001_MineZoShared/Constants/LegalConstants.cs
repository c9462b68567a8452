/*
 * Fixed legal text shared across the program: where the terms document lives and the notice shown
 * before a non-refundable purchase.
 */
namespace MineZo.Shared.Constants;

public static class LegalConstants
{
    /// <summary>
    /// The version query string is part of the constant, so every link built from it carries that
    /// suffix.
    /// </summary>
    public const string TermsAndConditionsFilePath = "/docs/terms-and-conditions.md?v=1.0";
    
    public const string NonRefundableNotice = "This product grants immediate access to digital content and contains item(s) that are made-to-order and personalized. By completing this purchase, you acknowledge that all these items are non-refundable and you waive any and all cancellation rights.";
}
