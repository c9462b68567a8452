/*
 * Holds a criterion's description and an on/off flag that defaults to enabled.
 */
namespace MineZo.Shared.Validation;

public class ValidationCriterion
{
    public string Description { get; set; } = "";
    public bool Enabled { get; set; } = true;
}
