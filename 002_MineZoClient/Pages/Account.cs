/*
 * Shows the signed-in user's account page at /account: contact info, account details, referral
 * code and stats, closed-beta invites and recent purchases, or a password-update screen in place
 * of all of them. On initialization it checks the cascaded authentication state and then the
 * injected provider's state, and sends anyone not authenticated to login with a return URL.
 * Otherwise it runs one loader per section in turn. Each loader stores its result in a field and
 * clears its own loading flag, even when the call fails, and rendering reads those fields and
 * flags. The button menu and the dropdown scroll to a section by passing its heading text to a
 * JavaScript function, and LOGOUT logs out and reloads the home page instead.
 */
using MineZo.Client.Authentication;
using MineZo.Client.Dtos;
using MineZo.Client.Interfaces;
using MineZo.Shared.Models.Accounts;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;
using System.Net.Http;
using Microsoft.AspNetCore.WebUtilities;

namespace MineZo.Client.Pages;

[Route("/account")]
public class Account : ComponentBase
{
    /// <summary>
    /// Cascaded authentication state. OnInitializedAsync treats a null value as not signed in and
    /// redirects to login.
    /// </summary>
    [CascadingParameter] private Task<AuthenticationState> AuthStateTask { get; set; }
    
    /// <summary>
    /// The loading flags start true, so the first render shows every section loading before its
    /// loader has run and set its flag false.
    /// </summary>
    private bool isAccountInfoLoading = true;
    private bool isAccountPurchasesLoading = true;
    private bool isReferralCodeLoading = true;
    private bool isReferralStatsLoading = true;
    private bool isBetaInvitesLoading = true;
    private bool? isAccountEmailVerified = false;
    /// <summary>
    /// While true, BuildRenderTree renders only UpdatePasswordScreen and skips the menu and all
    /// sections. ShowUpdatePasswordScreen and HideUpdatePasswordScreen toggle it.
    /// </summary>
    private bool showUpdatePasswordScreen = false;
    /// <summary>
    /// Calls the page's JavaScript function "scrollToTarget" with the given id. The menu buttons
    /// and DropdownChanged pass a section heading constant as the id and do not await the call.
    /// </summary>
    private async void scrollToTarget(string id)
    {
        await JSRuntime.InvokeVoidAsync("scrollToTarget", id);
    }
    
    /// <summary>
    /// Each heading is used three ways: as button text, as a dropdown option value and as the
    /// scroll target id. DropdownChanged compares the selected value with LogoutSection, so editing
    /// a constant changes all of its uses at once.
    /// </summary>
    private const string ContactSection = "CONTACT INFORMATION";
    private const string AccountSection = "ACCOUNT DETAILS";
    private const string ReferralSection = "REFER-A-FRIEND";
    private const string BetaInvitesSection = "CLOSED BETA INVITATIONS";
    private const string RecentPurchasesSection = "RECENT PURCHASES";
    private const string LogoutSection = "LOGOUT";
    
    /// <summary>
    /// These stay null until their loaders succeed, and the child components receive null both
    /// while loading and after a failure.
    /// </summary>
    private List<PurchaseListServiceResponse>? accountPurchases;
    private GetMyReferralStatsServiceResponse referralStats;
    private string referralCode;
    private GetBetaInvitesServiceResponse betaInvites;
    private AccountDetails accountDetails;
    /// <summary>
    /// Set in OnInitializedAsync by casting the injected AuthenticationStateProvider to the app's
    /// AuthStateProvider. GetAccountInfo needs it and returns early without it, and Logout sets it
    /// if it is missing.
    /// </summary>
    private AuthStateProvider? authStateProvider;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Microsoft.AspNetCore.Components.Web.PageTitle>(0);
        __builder.AddAttribute(1, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
        {
            __builder2.AddContent(2, "Account");
        }
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(3, "\r\n\r\n");
        __builder.OpenElement(4, "div");
        __builder.AddAttribute(5, "class", "account");
        __builder.AddAttribute(6, "b-10hqtwe7jg");
        __builder.OpenElement(7, "div");
        __builder.AddAttribute(8, "class", "account-content");
        __builder.AddAttribute(9, "b-10hqtwe7jg");
        // The password screen replaces the whole main view. Its OnReturnToAccountPage callback
        // calls HideUpdatePasswordScreen, which brings the menu and sections back.
        if (showUpdatePasswordScreen)
        {
            __builder.OpenComponent<MineZo.Client.Shared.Sections.Account.UpdatePasswordScreen>(10);
            __builder.AddComponentParameter(11, "IsUpdatePasswordScreenOpen", showUpdatePasswordScreen);
            __builder.AddComponentParameter(12, "OnReturnToAccountPage", EventCallback.Factory.Create(this, HideUpdatePasswordScreen));
            __builder.CloseComponent();
        }
        else
        {
            __builder.OpenElement(13, "div");
            __builder.AddAttribute(14, "class", "account-main");
            __builder.AddAttribute(15, "b-10hqtwe7jg");
            __builder.OpenElement(16, "div");
            __builder.AddAttribute(17, "class", "account-main-nav-menu-wrapper");
            __builder.AddAttribute(18, "b-10hqtwe7jg");
            __builder.OpenElement(19, "div");
            __builder.AddAttribute(20, "class", "account-main-nav-menu");
            __builder.AddAttribute(21, "b-10hqtwe7jg");
            __builder.OpenElement(22, "button");
            // Each menu button scrolls to the section whose heading matches its own label.
            __builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => scrollToTarget(ContactSection)));
            __builder.AddAttribute(24, "b-10hqtwe7jg");
            __builder.AddContent(25, ContactSection);
            __builder.CloseElement();
            __builder.AddMarkupContent(26, "\r\n                        ");
            __builder.OpenElement(27, "button");
            __builder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => scrollToTarget(AccountSection)));
            __builder.AddAttribute(29, "b-10hqtwe7jg");
            __builder.AddContent(30, AccountSection);
            __builder.CloseElement();
            __builder.AddMarkupContent(31, "\r\n                        ");
            __builder.OpenElement(32, "button");
            __builder.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => scrollToTarget(ReferralSection)));
            __builder.AddAttribute(34, "b-10hqtwe7jg");
            __builder.AddContent(35, ReferralSection);
            __builder.CloseElement();
            __builder.AddMarkupContent(36, "\r\n                        ");
            __builder.OpenElement(37, "button");
            __builder.AddAttribute(38, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => scrollToTarget(BetaInvitesSection)));
            __builder.AddAttribute(39, "b-10hqtwe7jg");
            __builder.AddContent(40, BetaInvitesSection);
            __builder.CloseElement();
            __builder.AddMarkupContent(41, "\r\n                        ");
            __builder.OpenElement(42, "button");
            __builder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => scrollToTarget(RecentPurchasesSection)));
            __builder.AddAttribute(44, "b-10hqtwe7jg");
            __builder.AddContent(45, RecentPurchasesSection);
            __builder.CloseElement();
            __builder.AddMarkupContent(46, "\r\n                        ");
            __builder.OpenElement(47, "button");
            // Unlike the other buttons, LOGOUT calls Logout directly rather than scrolling.
            __builder.AddAttribute(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(Logout)));
            __builder.AddAttribute(49, "b-10hqtwe7jg");
            __builder.AddContent(50, LogoutSection);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(51, "\r\n\r\n                ");
            __builder.OpenElement(52, "div");
            __builder.AddAttribute(53, "class", "account-main-content");
            __builder.AddAttribute(54, "b-10hqtwe7jg");
            __builder.OpenElement(55, "div");
            __builder.AddAttribute(56, "class", "dropdown-container");
            __builder.AddAttribute(57, "b-10hqtwe7jg");
            __builder.OpenElement(58, "select");
            __builder.AddAttribute(59, "id", "menuDropdown");
            __builder.AddAttribute(60, "class", "menu-dropdown");
            // The dropdown lists the same entries as the button menu. Its change event goes to
            // DropdownChanged, which either scrolls or logs out.
            __builder.AddAttribute(61, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, new Action<ChangeEventArgs>(DropdownChanged)));
            __builder.AddAttribute(62, "b-10hqtwe7jg");
            __builder.OpenElement(63, "option");
            __builder.AddAttribute(64, "value", ContactSection);
            __builder.AddAttribute(65, "b-10hqtwe7jg");
            __builder.AddContent(66, ContactSection);
            __builder.CloseElement();
            __builder.AddMarkupContent(67, "\r\n                            ");
            __builder.OpenElement(68, "option");
            __builder.AddAttribute(69, "value", AccountSection);
            __builder.AddAttribute(70, "b-10hqtwe7jg");
            __builder.AddContent(71, AccountSection);
            __builder.CloseElement();
            __builder.AddMarkupContent(72, "\r\n                            ");
            __builder.OpenElement(73, "option");
            __builder.AddAttribute(74, "value", ReferralSection);
            __builder.AddAttribute(75, "b-10hqtwe7jg");
            __builder.AddContent(76, ReferralSection);
            __builder.CloseElement();
            __builder.AddMarkupContent(77, "\r\n                            ");
            __builder.OpenElement(78, "option");
            __builder.AddAttribute(79, "value", BetaInvitesSection);
            __builder.AddAttribute(80, "b-10hqtwe7jg");
            __builder.AddContent(81, BetaInvitesSection);
            __builder.CloseElement();
            __builder.AddMarkupContent(82, "\r\n                            ");
            __builder.OpenElement(83, "option");
            __builder.AddAttribute(84, "value", RecentPurchasesSection);
            __builder.AddAttribute(85, "b-10hqtwe7jg");
            __builder.AddContent(86, RecentPurchasesSection);
            __builder.CloseElement();
            __builder.AddMarkupContent(87, "\r\n                            ");
            __builder.OpenElement(88, "option");
            __builder.AddAttribute(89, "value", LogoutSection);
            __builder.AddAttribute(90, "b-10hqtwe7jg");
            __builder.AddContent(91, LogoutSection);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(92, "\r\n\r\n                    ");
            __builder.OpenComponent<MineZo.Client.Shared.Sections.Account.ContactInformation>(93);
            __builder.AddComponentParameter(94, "IsLoading", isAccountInfoLoading);
            __builder.AddComponentParameter(95, "AccountInfo", accountDetails);
            // Falls back to false while accountDetails is null, which holds before GetAccountInfo
            // runs or when the provider was unavailable.
            __builder.AddComponentParameter(96, "AccountEmailIsVerified", accountDetails != null ? accountDetails.IsEmailVerified : false);
            __builder.CloseComponent();
            __builder.AddMarkupContent(97, "\r\n                    ");
            __builder.OpenComponent<MineZo.Client.Shared.Sections.Account.AccountDetails>(98);
            __builder.AddComponentParameter(99, "IsLoading", isAccountInfoLoading);
            // The null-conditional passes a null UserName until the account details are loaded.
            __builder.AddComponentParameter(100, "UserName", accountDetails?.UserName);
            __builder.AddComponentParameter(101, "OnUpdatePassword", EventCallback.Factory.Create(this, ShowUpdatePasswordScreen));
            __builder.CloseComponent();
            __builder.AddMarkupContent(102, "\r\n                    ");
            __builder.OpenComponent<MineZo.Client.Shared.Sections.Account.ReferAFriend>(103);
            __builder.AddComponentParameter(104, "IsReferralCodeLoading", isReferralCodeLoading);
            __builder.AddComponentParameter(105, "IsReferralStatsLoading", isReferralStatsLoading);
            __builder.AddComponentParameter(106, "ReferralStats", referralStats);
            __builder.AddComponentParameter(107, "ReferralCode", referralCode);
            __builder.CloseComponent();
            __builder.AddMarkupContent(108, "\r\n                    ");
            __builder.OpenComponent<MineZo.Client.Shared.Sections.Account.ClosedBetaInvites>(109);
            __builder.AddComponentParameter(110, "IsLoading", isBetaInvitesLoading);
            __builder.AddComponentParameter(111, "BetaInvites", betaInvites);
            __builder.AddComponentParameter(112, "AccountEmailIsVerified", accountDetails != null ? accountDetails.IsEmailVerified : false);
            // After a successful claim the child triggers GetBetaInvites, which refetches and
            // replaces betaInvites. The event callback then re-renders this page with the new
            // list.
            __builder.AddComponentParameter(113, "OnInviteCodeClaimSuccess", EventCallback.Factory.Create(this, new Func<Task>(GetBetaInvites)));
            __builder.CloseComponent();
            __builder.AddMarkupContent(114, "\r\n                    ");
            __builder.OpenComponent<MineZo.Client.Shared.Sections.Account.AccountPurchases>(115);
            __builder.AddComponentParameter(116, "IsLoading", isAccountPurchasesLoading);
            __builder.AddComponentParameter(117, "AccountPurchasesList", accountPurchases);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
        }
        __builder.CloseElement();
        __builder.CloseElement();
    }

    /// <summary>
    /// Verifies sign-in twice, first through the cascaded state and then through the injected
    /// provider, before loading any data. The cast needs the registered provider to be the app's
    /// AuthStateProvider type.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        if (AuthStateTask == null)
        {
            Logger.LogWarning("AuthStateTask is null");
            NavigateToLogin();
            return;
        }

        var authState = await AuthStateTask;
        var user = authState.User;
        
        if (user.Identity == null || !user.Identity.IsAuthenticated)
        {
            NavigateToLogin();
            return;
        }

        // Stored for later use by GetAccountInfo and Logout.
        authStateProvider = (AuthStateProvider)AuthStateProvider;

        var state = await authStateProvider.GetAuthenticationStateAsync();

        if (state.User == null || state.User.Identity == null || !state.User.Identity.IsAuthenticated)
        {
            NavigateToLogin();
            return;
        }
            
        // The loaders run one after another, each awaited before the next starts. Each catches its
        // own errors, so one failing service call does not stop the later sections from loading.
        GetAccountInfo();
        await GetAccountPurchases();
        await GetReferralCodeAsync();
        await GetReferralStatsAsync();
        await GetBetaInvites();
    }

    /// <summary>
    /// Called through AccountDetails' OnUpdatePassword callback.
    /// </summary>
    private void ShowUpdatePasswordScreen()
    {
        showUpdatePasswordScreen = true;
    }

    private void HideUpdatePasswordScreen()
    {
        showUpdatePasswordScreen = false;
    }

    /// <summary>
    /// Reads details already held by the provider rather than calling a service. If the provider is
    /// null, isAccountInfoLoading stays true and the contact and details sections keep showing
    /// their loading state.
    /// </summary>
    private void GetAccountInfo()
    {
        if (authStateProvider is null)
        {
            Logger.LogWarning("Unable to get account info because authStateProvider is null");
            return;
        }

        accountDetails = authStateProvider.GetUserAccountDetails();
        isAccountInfoLoading = false;
    }

    /// <summary>
    /// On failure accountPurchases keeps its previous value, null on the first load, and the
    /// loading flag is still cleared.
    /// </summary>
    private async Task GetAccountPurchases()
    {
        try
        {
            accountPurchases = await AccountService.GetPurchasesAsync();
        }
        catch (Exception e)
        {
            Logger.LogError(e, "Unable to get account purchases.");
        }

        isAccountPurchasesLoading = false;
    }

    /// <summary>
    /// A null response leaves referralCode unset. Both the early return and the normal path clear
    /// isReferralCodeLoading, and so does the error path.
    /// </summary>
    private async Task GetReferralCodeAsync()
    {
        try
        {
            var response = await ReferAFriendService.GetReferralCodeAsync();

            if (response == null)
            {
                Logger.LogInformation("Referral code is null");
                isReferralCodeLoading = false;
                return;
            }

            // ToString turns the response's ReferralCode into the text that ReferAFriend displays.
            referralCode = response.ReferralCode.ToString();
        }
        catch (Exception e)
        {
            Logger.LogError(e, "Error getting referral code");
        }

        isReferralCodeLoading = false;
    }

    /// <summary>
    /// An error sets referralStats to null explicitly, so the section shows no stats rather than an
    /// earlier value.
    /// </summary>
    private async Task GetReferralStatsAsync()
    {
        try
        {
            referralStats = await ReferAFriendService.GetMyReferralStatsAsync();
        }
        catch (Exception e)
        {
            Logger.LogError(e, "Error getting referral code");
            referralStats = null;
        }

        isReferralStatsLoading = false;
    }

    /// <summary>
    /// Also runs again after each successful invite claim. A failed refresh sets betaInvites to
    /// null, so invites from an earlier load are cleared instead of staying on screen.
    /// </summary>
    private async Task GetBetaInvites()
    {
        try
        {
            betaInvites = await AccountService.GetBetaInvitesAsync();
        }
        catch (Exception e)
        {
            Logger.LogError(e, "Error getting beta invites");
            betaInvites = null;
        }

        isBetaInvitesLoading = false;
    }

    /// <summary>
    /// The event value is the selected option's value attribute, which is one of the heading
    /// constants.
    /// </summary>
    private async void DropdownChanged(ChangeEventArgs e)
    {
        string value = e.Value.ToString();

        if (value == LogoutSection)
        {
            await Logout();
        }
        else
        {
            scrollToTarget(value);
        }
    }

    /// <summary>
    /// Calls the logout service, then asks the provider for its state again so it can pick up the
    /// signed-out state. Whether or not either call fails, it then force-loads "/", and the full
    /// reload discards all client-side page state.
    /// </summary>
    private async Task Logout()
    {
        try
        {
            await AuthService.LogoutAsync();

            // Covers a logout that happens before OnInitializedAsync has set the field.
            if (authStateProvider == null)
            {
                authStateProvider = (AuthStateProvider)AuthStateProvider;
            }

            await authStateProvider.GetAuthenticationStateAsync();
        }
        catch (Exception e)
        {
            Logger.LogError(e, "Unable to confirm logout state");
        }
        
        NavManager.NavigateTo("/", true);
    }
    
    /// <summary>
    /// Sends the user to login with the current page as returnUrl, escaped so that its own query
    /// survives. For example, "account?x=1" becomes login?returnUrl=account%3Fx%3D1. forceLoad true
    /// makes this a full page load rather than client-side navigation.
    /// </summary>
    private void NavigateToLogin()
    {
        var currentUri = NavManager.ToBaseRelativePath(NavManager.Uri);
        NavManager.NavigateTo($"login?returnUrl={Uri.EscapeDataString(currentUri)}", true);
    }

    [global::Microsoft.AspNetCore.Components.InjectAttribute] private NavigationManager NavManager { get; set; }
    /// <summary>
    /// Injected as the base type. OnInitializedAsync and Logout cast it to the app's
    /// AuthStateProvider for its extra members.
    /// </summary>
    [global::Microsoft.AspNetCore.Components.InjectAttribute] private AuthenticationStateProvider AuthStateProvider { get; set; }
    [global::Microsoft.AspNetCore.Components.InjectAttribute] private IReferAFriendService ReferAFriendService { get; set; }
    [global::Microsoft.AspNetCore.Components.InjectAttribute] private ILogger<Account> Logger { get; set; }
    [global::Microsoft.AspNetCore.Components.InjectAttribute] private IAuthService AuthService { get; set; }
    [global::Microsoft.AspNetCore.Components.InjectAttribute] private IAccountService AccountService { get; set; }
    [global::Microsoft.AspNetCore.Components.InjectAttribute] private IJSRuntime JSRuntime { get; set; }
}
