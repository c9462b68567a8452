/*
 * Shows the Tier 3 purchase panel and starts checkout. The IsPhysicalVinylSoldOut parameter picks
 * the subtitle and description, and buying with shipping needs a chosen country first. Both
 * purchase handlers go through PurchaseTier, which checks in order that an auth state exists, the
 * user is authenticated and their email is verified, and redirects to login or the account page
 * when a check fails. It then asks IPurchaseService for a purchase record and passes it to
 * SendToStripe, which parses the payment link and hands its URL and query parameters to a
 * JavaScript function.
 */
using MineZo.Client.Authentication;
using MineZo.Client.Dtos;
using MineZo.Client.Interfaces;
using MineZo.Client.Services;
using MineZo.Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

namespace MineZo.Client.Shared.Components;
public partial class FoundersPackShippingScreen
{
    private const string Title = "Tier 3";
    private const string SubtitlePhysicalVinyl = "$99 + S&H";
    private const string DescriptionPhysicalVinyl = "To calculate the cost of shipping and handling for the physical vinyl, please enter your country.  Shipping costs will be available on the checkout screen.";
    private const string SubtitlePhysicalVinylSoldOut = "$99";
    private const string DescriptionPhysicalVinylSoldOut = "Before purchase, please be aware that the physical vinyl for the first 5,000 Tier 3 orders is sold out and no longer available.  Tier 3 purchases will still include the digital edition of the album.";
    private const string ButtonText = "Buy now";
    private const string ShippingOptOutText = "Alternatively, if you are not interested in the physical vinyl, you may opt out of shipping and handling by ";
    private const string ShippingOptOutLinkText = "clicking here";
    /// <summary>
    /// Set true when PurchaseTier starts, and cleared on each redirect and after the checkout link
    /// is handed off.
    /// </summary>
    private bool isLoading = false;
    /// <summary>
    /// Stays null until the user picks a country, and is reset on every parameter update.
    /// </summary>
    private string selectedCountryCode;
    [Inject]
    private NavigationManager NavManager { get; set; }
    [Inject]
    private AuthenticationStateProvider AuthStateProvider { get; set; }
    [Inject]
    private ILogger<FoundersPackShippingScreen> Logger { get; set; }
    [Inject]
    private IPurchaseService PurchaseService { get; set; }
    [Inject]
    private IJSRuntime JS { get; set; }
    [CascadingParameter]
    private Task<AuthenticationState> AuthStateTask { get; set; }
    [Parameter]
    public bool IsFoundersPacksLoading { get; set; }
    [Parameter]
    public bool IsPhysicalVinylSoldOut { get; set; }
    [Parameter]
    public bool ShippingScreenIsOpen { get; set; }

    /// <summary>
    /// Holds the injected provider cast to the app's own AuthStateProvider type so that
    /// GetUserAccountDetails can be called.
    /// </summary>
    MineZo.Client.Authentication.AuthStateProvider authStateProvider;

    /// <summary>
    /// These starting values match the not-sold-out constants, and SetDisplayText overwrites them
    /// on init and on every parameter set.
    /// </summary>
    private string subtitle = "$99 + S&H";
    private string description = "To calculate the cost of shipping and handling for the physical vinyl, please enter your country.  Shipping costs will be available on the checkout screen.";

    protected override void OnInitialized()
    {
        base.OnInitialized();
        SetDisplayText();
    }

    protected override void OnParametersSet()
    {
        base.OnParametersSet();
        // Any parameter update from the parent clears an earlier country choice, so buying with
        // shipping is blocked until a country is chosen again.
        selectedCountryCode = null;
        SetDisplayText();
    }

    /// <summary>
    /// When IsPhysicalVinylSoldOut is true, the panel shows "$99" with the sold-out notice;
    /// otherwise it shows "$99 + S&amp;H" with the shipping prompt.
    /// </summary>
    private void SetDisplayText()
    {
        if (IsPhysicalVinylSoldOut)
        {
            subtitle = SubtitlePhysicalVinylSoldOut;
            description = DescriptionPhysicalVinylSoldOut;
        }
        else
        {
            subtitle = SubtitlePhysicalVinyl;
            description = DescriptionPhysicalVinyl;
        }
    }

    private void OnCountryChange(string value)
    {
        selectedCountryCode = value;
    }

    private async Task OnPurchaseT3WithShipping()
    {
        // Without a country, or when the vinyl is sold out, the click does nothing.
        if (string.IsNullOrEmpty(selectedCountryCode) || IsPhysicalVinylSoldOut)
        {
            return;
        }

        await PurchaseTier(TierType.Tier3, true);
    }
    private async Task OnPurchaseT3NoShipping()
    {
        // The opt-out path still passes selectedCountryCode, which may be null.
        await PurchaseTier(TierType.Tier3, false);
    }

    private async Task PurchaseTier(TierType tier, bool isShipping)
    {
        isLoading = true;

        // Without a cascading auth state, the user is treated as not logged in.
        if (AuthStateTask == null)
        {
            NavigateToLogin();
            isLoading = false;
            return;
        }
        var authState = await AuthStateTask;
        var user = authState.User;
        // Checks each step for null, so a missing principal or identity counts as unauthenticated.
        var isUserAuthenticated = user is not null && user.Identity is not null && user.Identity.IsAuthenticated;

        if (!isUserAuthenticated)
        {
            NavigateToLogin();
            isLoading = false;
            return;
        }

        // The cast throws InvalidCastException if the registered provider is of another type.
        authStateProvider = (MineZo.Client.Authentication.AuthStateProvider)AuthStateProvider;
        var userAccountDetails = authStateProvider.GetUserAccountDetails();
        var isEmailVerified = userAccountDetails.IsEmailVerified;
        if (!isEmailVerified)
        {
            NavManager.NavigateTo("/account");
            isLoading = false;
            return;
        }

        // A null result stops the flow here.
        var purchaseRecordDto = await PurchaseService.PurchaseTierAsync(tier, selectedCountryCode, isShipping);
        if (purchaseRecordDto != null)
        {
            await SendToStripe(purchaseRecordDto);
            isLoading = false;
        }
    }

    private async Task SendToStripe(CreatePurchaseRecordResponseDto purchaseDto)
    {
        if (purchaseDto == null || purchaseDto.PaymentLink == null)
        {
            Logger.LogWarning("No payment link to redirect to");
            return;
        }

        // Returns the URL and its query parameters separately, or null when the link cannot be
        // parsed.
        var checkoutLink = StripeUtils.ParsePaymentUrl(purchaseDto.PaymentLink);

        if (checkoutLink == null)
        {
            Logger.LogWarning("Failed to parse payment url");
            return;
        }

        try
        {
            await JS.InvokeVoidAsync("openFoundersPurchaseLink", checkoutLink.Url, checkoutLink.QueryParameters);
        }
        catch (Exception ex)
        {
            // Interop errors are logged instead of rethrown, so the component keeps running.
            Logger.LogError(ex, "Error invoking openFoundersPurchaseLink");
        }

    }

    private void NavigateToLogin()
    {
        var route = NavManager.ToBaseRelativePath(NavManager.Uri);
        // Passing true forces a full page load instead of in-app routing.
        NavManager.NavigateTo($"login?returnUrl={Uri.EscapeDataString(route)}", true);
        isLoading = false;
    }
}
