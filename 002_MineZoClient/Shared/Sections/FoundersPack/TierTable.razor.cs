/*
 * Builds the founders pack tier comparison table and runs the purchase flow for a tier. On
 * initialization it loads pack data from a static JSON file and turns it into one row per item,
 * with a flag for each tier that includes it. It then reads the cascading auth state to set a
 * button title for signed-out or unverified users. A purchase checks auth again, sends the user to
 * login or the account page if needed, creates a purchase record for the selected country and
 * opens the returned payment link through JavaScript. The selected country follows the
 * ShippingCountry parameter and is also changed locally through OnCountryChange, which notifies
 * the parent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net.Http.Json;
using System.Security.Claims;
using MineZo.Client.Authentication;
using MineZo.Client.Dtos;
using MineZo.Client.Interfaces;
using MineZo.Client.Models;
using MineZo.Client.Utilities;
using MineZo.Shared.Models.Accounts;
using MineZo.Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

namespace MineZo.Client.Shared.Sections.FoundersPack;

public partial class TierTable : ComponentBase
{
    //////////////////////////////////////////////////////////////////////////////////
    // Private constants
    //////////////////////////////////////////////////////////////////////////////////

    private const string UnauthenticatedButtonTitle = "You must be logged in to purchase a founders pack";
    private const string UnverifiedButtonTitle = "You must verify your account email to purchase a founders pack";

    //////////////////////////////////////////////////////////////////////////////////
    // Dependency injections
    //////////////////////////////////////////////////////////////////////////////////

    [CascadingParameter]
    private Task<AuthenticationState>? AuthStateTask { get; set; }

    [Inject]
    private NavigationManager NavManager { get; set; } = default!;

    [Inject]
    private HttpClient Http { get; set; } = default!;

    [Inject]
    private AuthenticationStateProvider AuthStateProvider { get; set; } = default!;

    [Inject]
    private ILogger<TierTable> Logger { get; set; } = default!;

    [Inject]
    private IJSRuntime JsRuntime { get; set; } = default!;

    [Inject]
    private IAuthService AuthService { get; set; } = default!;

    [Inject]
    private IPurchaseService PurchaseService { get; set; } = default!;

    //////////////////////////////////////////////////////////////////////////////////
    // Parameters passed in from root page
    //////////////////////////////////////////////////////////////////////////////////

    [Parameter]
    public string? SectionId { get; set; }

    [Parameter]
    public bool IsPhysicalVinylSoldOut { get; set; }

    [Parameter]
    public string? ShippingCountry { get; set; }

    [Parameter]
    public EventCallback<string> OnSelectedCountryChanged { get; set; }

    /// <summary>
    /// Only OpenModal sets this, and nothing in this class sets it back to false.
    /// </summary>
    private bool IsModalVisible = false;

    //////////////////////////////////////////////////////////////////////////////////
    // Variables
    //////////////////////////////////////////////////////////////////////////////////

    private bool isAuthenticated = false;
    private bool isVerified = false;

    private string? buttonTitleText;

    // Track the selected country here in case the user accesses this "page" directly
    private string? selectedCountryCode;

    /// <summary>
    /// Holds the injected provider cast to the concrete AuthStateProvider type; both
    /// OnInitializedAsync and PurchaseTier assign it before use.
    /// </summary>
    private AuthStateProvider? authStateProvider;

    //////////////////////////////////////////////////////////////////////////////////
    // Table definition
    //////////////////////////////////////////////////////////////////////////////////

    private class TableData
    {
        public string? Heading { get; set; }
        public string? Name { get; set; }
        public bool IsTier1Purchased { get; set; }
        public bool IsTier2Purchased { get; set; }
        public bool IsTier3Purchased { get; set; }
    }

    /// <summary>
    /// Empty until OnInitializedAsync finishes loading the JSON, so the first render shows no rows.
    /// </summary>
    private List<TableData> tableContent = new();

    protected override async Task OnInitializedAsync()
    {
        selectedCountryCode = ShippingCountry;

        // A null JSON result becomes an empty array, which leaves the table with no rows instead
        // of throwing.
        var foundersPacksData = await Http.GetFromJsonAsync<FoundersPackData[]>("/data/FoundersPacks.json?v=1.6") ?? [];
        // Items are matched by both label and description, so the same label with a different
        // description gives a separate row. For example, Tier1 listing A and B and Tier2 listing A
        // gives row A with Tier1 and Tier2 set and row B with only Tier1 set.
        tableContent = foundersPacksData
            .SelectMany(pack => (pack.TierContents ?? []).Select(content => (pack.Tier, content.Label, content.Description)))
            .GroupBy(entry => (entry.Label, entry.Description))
            .Select(row => new TableData
            {
                Heading = row.Key.Label,
                Name = row.Key.Description,
                IsTier1Purchased = row.Any(entry => entry.Tier == FoundersPackTier.Tier1),
                IsTier2Purchased = row.Any(entry => entry.Tier == FoundersPackTier.Tier2),
                IsTier3Purchased = row.Any(entry => entry.Tier == FoundersPackTier.Tier3)
            })
            .ToList();

        // Without a cascading auth state, isAuthenticated stays false and the signed-out button
        // title is used.
        if (AuthStateTask is not null)
        {
            var authState = await AuthStateTask;
            var user = authState.User;

            if (user is null || user.Identity is null || !user.Identity.IsAuthenticated)
            {
                isAuthenticated = false;
            }
            else
            {
                // This direct cast throws if the registered provider is not an AuthStateProvider.
                authStateProvider = (AuthStateProvider)AuthStateProvider;

                var accountDetails = authStateProvider.GetUserAccountDetails();
                isAuthenticated = true;
                isVerified = accountDetails.IsEmailVerified;
            }
        }

        // This will make the purchase button disabled
        if(!isAuthenticated)
        {
            // buttonTitleText stays null when the user is both signed in and verified.
            buttonTitleText = UnauthenticatedButtonTitle;
        }
        else if (!isVerified)
        {
            buttonTitleText = UnverifiedButtonTitle;
        }
    }

    protected override void OnParametersSet()
    {
        base.OnParametersSet();

        // Runs on every parameter update, so a value from the parent replaces any country picked
        // locally through OnCountryChange.
        selectedCountryCode = ShippingCountry;
    }

    private async Task PurchaseTier1()
    {
        await PurchaseTier(TierType.Tier1);
    }

    private async Task PurchaseTier2()
    {
        await PurchaseTier(TierType.Tier2);
    }

    /// <summary>
    /// Returns after logging a warning when there is no link or it cannot be parsed, and logs
    /// JavaScript errors without rethrowing them, so the user stays on the page in every failure
    /// case.
    /// </summary>
    private async Task SendToStripe(CreatePurchaseRecordResponseDto? purchaseDto)
    {
        if (purchaseDto?.PaymentLink == null)
        {
            Logger.LogWarning("No payment link to redirect to");
            return;
        }

        var link = StripeUtils.ParsePaymentUrl(purchaseDto.PaymentLink);
        if(link == null)
        {
            Logger.LogWarning("Failed to parse payment url");
            return;
        }

        try
        {
            await JsRuntime.InvokeVoidAsync("openFoundersPurchaseLink", link.Url, link.QueryParameters);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error invoking openFoundersPurchaseLink");
        }
    }

    /// <summary>
    /// Reads the auth state again at click time rather than using the flags set during
    /// initialization, so a stale table still sends signed-out users to login and unverified users
    /// to the account page.
    /// </summary>
    private async Task PurchaseTier(TierType tier)
    {
        if (AuthStateTask is not null)
        {
            var authState = await AuthStateTask;
            var user = authState.User;

            if (user is null || user.Identity is null || !user.Identity.IsAuthenticated)
            {
                NavigateToLogin();
            }
            else
            {
                authStateProvider = (AuthStateProvider)AuthStateProvider;

                var accountDetails = authStateProvider.GetUserAccountDetails();

                if(!accountDetails.IsEmailVerified)
                {
                    NavManager.NavigateTo("/account");
                    return;
                }
                
                // selectedCountryCode may still be null here if no country was passed in or
                // picked.
                var purchaseRecordDto = await PurchaseService.PurchaseTierAsync(tier, selectedCountryCode, false);

                await SendToStripe(purchaseRecordDto);
            }
        }
        else
        {
            NavigateToLogin();
        }
    }

    private void NavigateToLogin()
    {
        var returnUrl = NavManager.ToBaseRelativePath(NavManager.Uri);
        // The current relative path is escaped so its own query string survives as one returnUrl
        // value, and the forced load reloads the whole page.
        NavManager.NavigateTo("login?returnUrl=" + Uri.EscapeDataString(returnUrl), true);
    }

    private void OnCountryChange(string value)
    {
        selectedCountryCode = value;
        // The callback's task is not awaited, so this method returns before the parent finishes
        // handling the change.
        OnSelectedCountryChanged.InvokeAsync(selectedCountryCode);
    }

    private void OpenModal()
    {
        IsModalVisible = true;
    }
}
