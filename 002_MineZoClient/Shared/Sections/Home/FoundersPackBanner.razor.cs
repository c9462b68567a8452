/*
 * Drives a Blazor banner for buying founder's packs. On initialization it reads the cascading
 * authentication state, casts the injected provider to AuthStateProvider to learn email
 * verification, loads the pack list, and derives the vinyl notice and the purchase button tooltip
 * from them. Purchase handlers check login and verification again when clicked, send the tier and
 * the chosen country code to the purchase service, and pass the returned payment link to a
 * JavaScript function. The country code chosen through OnCountryChange is kept in a field and read
 * by each later purchase.
 */
using MineZo.Client.Interfaces;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using MineZo.Client.Authentication;
using MineZo.Client.Dtos;
using MineZo.Client.Services;
using MineZo.Shared.Models.Accounts;
using MineZo.Shared.Models.FoundersPack;
using MineZo.Client.Utilities;

// ReSharper disable RedundantNameQualifier

namespace MineZo.Client.Shared.Sections.Home;

public partial class FoundersPackBanner : ComponentBase
{
    #region Constants
    private const string UnauthenticatedButtonTitle = "You must be logged in to purchase a founders pack";
    private const string UnverifiedButtonTitle = "You must verify your account email to purchase a founders pack";
    private const string VinylAlmostGoneNotice = "Physical Vinyl Almost Gone!";
    private const string VinylSoldOutNotice = "Physical Vinyl Sold Out!";

    #endregion

    #region Authorization Properties
    
    [CascadingParameter]
    // ReSharper disable once AsyncConverter.AsyncAwaitMayBeElidedHighlighting
    private Task<AuthenticationState>? AuthStateTask { get; set; }

    [Inject]
    private NavigationManager NavManager { get; set; } = null!;

    [Inject]
    private AuthenticationStateProvider AuthStateProvider { get; set; } = null!;

    [Inject] 
    private ILogger<FoundersPackBanner> Logger { get; set; } = null!;

    [Inject] 
    private IJSRuntime JS { get; set; } = null!;

    #endregion
    
    [Inject]
    private IPurchaseService PurchaseService { get; set; } = null!;
    
    [Inject]
    private IAuthService AuthService { get; set; } = null!;
    
    #region Page Text
    
    [Parameter]
    public string Title { get; set; } = "Founder's Packs";
    
    [Parameter]
    public string Description { get; set; } = "Purchase a Founder's Pack to unlock access to the Closed Beta for both you and a friend, and instantly unlock exclusive in-game collectables.";

    [Parameter] 
    public string Footnote { get; set; } = "Each tier contains rewards from the prior tier";

    [Parameter] 
    public string FootnoteGemNotice { get; set; } = "* Full gem amount to purchase our first two locked heroes: Pygmalien and Dooley";

    [Parameter]
    public string AdditionalFootnote { get; set; } =
        "**Founder's Album is available as a limited edition 12\" Vinyl for the first 5,000 Tier 3 orders, shipping in Q2 2025. " +
        "Digital edition will be available for all Tier 3 purchases.";

    [Parameter] 
    public string ShippingNotice { get; set; } = "***Note: Price does not include shipping for Vinyl Album.";

    /// <summary>
    /// Keeps the "almost gone" default when the pack list is null or empty, or when no pack
    /// requires an address.
    /// </summary>
    private string vinylDisplayText = VinylAlmostGoneNotice;
    /// <summary>
    /// Stays empty only for users who are both authenticated and email-verified.
    /// </summary>
    private string buttonTitleText = string.Empty;
    
    #endregion
    
    #region Private Variables
    private bool IsModalVisible;
    private bool isAuthenticated;
    private bool isVerified;
    private AuthStateProvider authStateProvider;
    /// <summary>
    /// Set true at the start of initialization and cleared only after a non-empty pack list has
    /// been processed, so a null or empty list leaves it true.
    /// </summary>
    private bool isFoundersPacksLoading;
    /// <summary>
    /// Taken from the first pack that requires an address: sold out exactly when that pack is
    /// disabled.
    /// </summary>
    private bool isPhysicalVinylSoldOut;
    private List<GetPurchaseFoundersPackResponse> foundersPacks;
    private string selectedCountryCode = StripeUtils.DefaultCountryCode;
    #endregion
    
    protected override async Task OnInitializedAsync()
    {
        isFoundersPacksLoading = true;

        // Without a cascading auth task both flags stay false, so the tooltip becomes the
        // unauthenticated message.
        if (AuthStateTask != null)
        {
            //Check authenticated state
            var authState = await AuthStateTask;
            var user = authState.User;

            if (user == null
                || user.Identity == null
                || !user.Identity.IsAuthenticated)
            {
                isAuthenticated = false;
            }
            else
            {
                // verification state
                authStateProvider = (AuthStateProvider)AuthStateProvider;
                // The cast above throws InvalidCastException if the registered provider is not
                // AuthStateProvider.
                AccountDetails accountDetails = authStateProvider.GetUserAccountDetails();

                isAuthenticated = true;
                isVerified = accountDetails.IsEmailVerified;
            }
        }

        await GetFoundersPacks();
        
        // Authentication is tested before verification, so a logged-out user always gets the login
        // message, never the verification one.
        if (!isAuthenticated)
        {
            buttonTitleText = UnauthenticatedButtonTitle;
        }
        else if (!isVerified)
        {
            buttonTitleText = UnverifiedButtonTitle;
        }
    }

    private async Task GetFoundersPacks()
    {
        foundersPacks = await PurchaseService.GetFoundersPacksAsync();

        if (foundersPacks == null || foundersPacks.Count == 0)
        {
            Logger.LogWarning("Founders packs list is empty");
            return;
        }

        // Stops at the first address-requiring pack. For example, with packs [no address, no
        // address, requires address and disabled], the third pack gives sold out = true.
        foreach (var pack in foundersPacks)
        {
            if (pack.RequiresAddress)
            {
                isPhysicalVinylSoldOut = !pack.IsEnabled;
                break;
            }
        }

        if (isPhysicalVinylSoldOut)
        {
            vinylDisplayText = VinylSoldOutNotice;
        }
        else
        {
            vinylDisplayText = VinylAlmostGoneNotice;
        }

        isFoundersPacksLoading = false;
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
    /// Each failure here is logged and swallowed, and the method simply returns.
    /// </summary>
    private async Task SendToStripe(CreatePurchaseRecordResponseDto purchaseDto)
    {
        if (purchaseDto == null || purchaseDto.PaymentLink == null)
        {
            Logger.LogWarning("No payment link to redirect to");
            return;
        }

        var paymentLink = StripeUtils.ParsePaymentUrl(purchaseDto.PaymentLink);

        if (paymentLink == null)
        {
            Logger.LogWarning("Failed to parse payment url");
            return;
        }

        try
        {
            // The parsed URL and its query parameters go to the JS function as separate arguments.
            await JS.InvokeVoidAsync("openFoundersPurchaseLink", paymentLink.Url, paymentLink.QueryParameters);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error invoking openFoundersPurchaseLink");
        }
    }

    /// <summary>
    /// Login and verification are checked again at click time instead of trusting the flags set
    /// during initialization. A logged-out user goes to login, and an unverified user goes to
    /// /account without a page reload.
    /// </summary>
    private async Task PurchaseTier(TierType tier)
    {
        if (AuthStateTask != null)
        {
            //Check if the user is logged in
            var authState = await AuthStateTask;
            var user = authState.User;

            if (user == null || user.Identity == null || !user.Identity.IsAuthenticated)
            {
                NavigateToLogin();
                return;
            }

            // Check if the user is verified
            authStateProvider = (AuthStateProvider)AuthStateProvider;
            AccountDetails accountDetails = authStateProvider.GetUserAccountDetails();

            if (!accountDetails.IsEmailVerified)
            {
                NavManager.NavigateTo("/account", forceLoad: false);
                return;
            }
            
            // Call the PurchaseTier method to send the request to the backend api
            var response = await PurchaseService.PurchaseTierAsync(tier, selectedCountryCode);
            // A null response from the service ends the purchase silently, without a redirect.
            if (response != null)
            {
                await SendToStripe(response);
            }
        }
        else
        {
            // A missing auth task is treated the same as a logged-out user.
            NavigateToLogin();
        }
    }

    /// <summary>
    /// Builds a return URL so login can come back to this page. A current page at base-relative
    /// path shop?x=1 gives login?returnUrl=shop%3Fx%3D1. forceLoad makes this a full page load.
    /// </summary>
    private void NavigateToLogin()
    {
        //Navigate to login screen with return url set
        var returnUrl = NavManager.ToBaseRelativePath(NavManager.Uri);
        NavManager.NavigateTo($"login?returnUrl={Uri.EscapeDataString(returnUrl)}", forceLoad: true);
    }

    private void OnCountryChange(string value)
    {
        selectedCountryCode = value;
    }

    private void OpenModal()
    {
        // Nothing in this class sets the flag back to false.
        IsModalVisible = true;
    }
}
