/*
 * Carries the API base address as a configuration value.
 */
namespace MineZo.Client.Models.Configuration
{
    public class ApiSettings
    {
        public string BaseAddress { get; set; }
    }
}
