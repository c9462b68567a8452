namespace MineZo.Client.Models
{
    public class TempoClaimTypes
    {
        public const string IsVerified = "IsVerified";
    }
}
