/*
 * Validation outcome: a validity flag and an error list that starts empty.
 */
namespace MineZo.Client.Dtos
{
    public class ValidationDto
    {
        public bool IsValid { get; set; }
        public List<string> Errors { get; set; } = new();
    }
}
