using MineZo.Client.Interfaces;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;

namespace MineZo.Client.Shared.Sections.Download;

public partial class MainBanner : ComponentBase
{
    //////////////////////////////////////////////////////////////////////////////////
    // Private constants
    //////////////////////////////////////////////////////////////////////////////////

    private const string DownloadWindowsLabel = "Download for Windows";
    private const string DownloadMacLabel = "Download for Mac";

    private const string ClosedBetaAccessInstruction = "Unsure if you have Closed Beta access?  Log in and view the Closed Beta section of the ";
    private const string AccountPageText = "Account Page";

    /// <summary>
    /// Compared against the IDN (ASCII) host form, without regard to case.
    /// </summary>
    private const string ExpectedCdnDomain = "cdn.launcher-files.example";

    // These are stale download links that will be used in case it fails to retrieve Cdn info live.
    private const string FallbackWindowsDownloadLink = "https://cdn.launcher-files.example/launcher-0ca5d6/Game%20Launcher%20-%20Beta%20Setup%200.1.50.exe";
    private const string FallbackMacDownloadLink = "https://cdn.launcher-files.example/launcher-0ca5d6/Game%20Launcher%20-%20Beta-0.1.50.pkg";

    //////////////////////////////////////////////////////////////////////////////////
    // Dependency injections
    //////////////////////////////////////////////////////////////////////////////////

    [Inject]
    private ICdnService CdnService { get; set; } = default!;

    [Inject]
    private ILogger<MainBanner> Logger { get; set; } = default!;

    [Inject]
    private HttpClient Http { get; set; } = default!;


    //////////////////////////////////////////////////////////////////////////////////
    // Parameters passed in from root page
    //////////////////////////////////////////////////////////////////////////////////


    [Parameter]
    public string Subtitle { get; set; } = "Closed beta begins October 30, 2024";

    [Parameter]
    public string Description { get; set; } = "Download the game launcher and join us for the Closed Beta!";


    //////////////////////////////////////////////////////////////////////////////////
    // Variables
    //////////////////////////////////////////////////////////////////////////////////

    // Holds the download links. The defaults will be overwritten with live values from the Cdn service.
    // The default fallback values are updated to be the latest link every release.
    private string? windowsDownloadLink = FallbackWindowsDownloadLink;
    private string? macDownloadLink = FallbackMacDownloadLink;

    // Tracks if the download links are done loading
    private bool isLoading = true;


    //////////////////////////////////////////////////////////////////////////////////
    // Component lifecycle
    //////////////////////////////////////////////////////////////////////////////////

    protected override async Task OnInitializedAsync()
    {
        try
        {
            // Get the download links
            var downloadLinks = await CdnService.GetLauncherDownloadLinksAsync();

            // A null result leaves both fallback links in place; the null-conditional checks below
            // then skip both platforms.
            if(downloadLinks is null)
            {
                isLoading = false;
            }

            // If a Windows link is present, try to use it
            if (!string.IsNullOrWhiteSpace(downloadLinks?.WindowsLauncherDownloadLink))
            {
                if (IsValidDownloadUrl(downloadLinks?.WindowsLauncherDownloadLink))
                {
                    // A link that fails validation is ignored and the fallback stays, so the
                    // button never goes empty.
                    windowsDownloadLink = downloadLinks.WindowsLauncherDownloadLink;
                }
            }

            // If a Mac link is present, try to use it
            if (!string.IsNullOrWhiteSpace(downloadLinks?.MacLauncherDownloadLink))
            {
                if (IsValidDownloadUrl(downloadLinks?.MacLauncherDownloadLink))
                {
                    macDownloadLink = downloadLinks.MacLauncherDownloadLink;
                }
            }
        }
        catch (Exception ex)
        {
            // The error is only logged, so the component still renders with whatever links were
            // set before the failure.
            Logger.LogError(ex, "Error getting latest download links");
        }

        // Done loading, even if there falls back to the default links
        isLoading = false;
    }

    /// <summary>
    /// True only for an absolute HTTPS URL whose host is the CDN domain or a subdomain of it; null,
    /// blank or relative input gives false.
    /// </summary>
    private bool IsValidDownloadUrl(string url)
    {
        if(string.IsNullOrWhiteSpace(url))
        {
            return false;
        }

        // Check if the URL is well-formed
        if (!Uri.TryCreate(url, UriKind.Absolute, out Uri? uriResult) || uriResult == null)
        {
            return false;
        }

        // Ensure the scheme is HTTPS
        bool isHttps = uriResult.Scheme == Uri.UriSchemeHttps;

        // Check if the host is the CDN domain or one of its subdomains (adjust the expected domain as needed)
        string host = uriResult.IdnHost;
        // The leading dot means only real subdomains match: "a.cdn.launcher-files.example" passes,
        // while "xcdn.launcher-files.example" fails because it merely shares the suffix.
        bool isExpectedHost = string.Equals(host, ExpectedCdnDomain, StringComparison.OrdinalIgnoreCase)
            || host.EndsWith("." + ExpectedCdnDomain, StringComparison.OrdinalIgnoreCase);

        // Both conditions must be true to consider it valid
        return isHttps && isExpectedHost;
    }
}
