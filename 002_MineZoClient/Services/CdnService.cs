/*
 * Fetches the launcher download links from the backend through the plain client only. It returns
 * null on any failure, so callers need a single null check.
 */
using System.Net.Http.Json;
using MineZo.Client.Interfaces;
using MineZo.Shared.Models.Cdn;

namespace MineZo.Client.Services;

public class CdnService : BaseHttpService, ICdnService
{
    private readonly ILogger<CdnService> _logger;

    public CdnService(IHttpClientFactory httpClientFactory, ILogger<CdnService> logger) : base(httpClientFactory)
    {
        _logger = logger;
    }

    public async Task<LauncherDownloadLinksResponse?> GetLauncherDownloadLinksAsync()
    {
        try
        {
            HttpResponseMessage response = await HttpClient.GetAsync("api/cdn/launcher-download-links");

            if (response.IsSuccessStatusCode)
            {
                // A 2xx reply whose body is JSON null also yields null. The warning log is the
                // only place that separates this from a failed request.
                LauncherDownloadLinksResponse? launcherDownloadLinksResponse = await response.Content.ReadFromJsonAsync<LauncherDownloadLinksResponse>();
                if (launcherDownloadLinksResponse == null)
                    _logger.LogWarning("Get launcher download links request was successful, but response content was null");
                return launcherDownloadLinksResponse;
            }

            // Non-success statuses are logged at information level, while thrown exceptions below
            // are logged as errors.
            _logger.LogInformation("{ResponseStatusCode}: Could not get launcher download links", response.StatusCode);
            return null;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error during GetLauncherDownloadLinksAsync");
            return null;
        }
    }
}
