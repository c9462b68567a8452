/*
 * Defines a claim type name as a string constant.
 */
namespace MineZo.Shared.Models
{
    public class TempoClaimTypes
    {
        public const string IsVerified = "IsVerified";
    }
}
