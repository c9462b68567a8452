/*
 * Optional Windows and Mac launcher download links; either may be null.
 */
namespace MineZo.Shared.Models.Cdn
{
    public sealed record LauncherDownloadLinksResponse
    {
        public string? WindowsLauncherDownloadLink { get; set; }
        public string? MacLauncherDownloadLink { get; set; }
    }
}
