/*
 * Fetches launcher download links; the result may be null.
 */
using MineZo.Shared.Models.Cdn;

namespace MineZo.Client.Interfaces
{
    public interface ICdnService
    {
        Task<LauncherDownloadLinksResponse?> GetLauncherDownloadLinksAsync();
    }
}
