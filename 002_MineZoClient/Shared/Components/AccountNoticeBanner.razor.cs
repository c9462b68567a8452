/*
 * Shows a sticky notice banner that asks a visitor to log in or register, or asks a logged-in user
 * with an unverified email to resend verification. It renders nothing once the user is both logged
 * in and verified. OnInitializedAsync reads the cascaded authentication state and the account
 * details to set two flags, and BuildRenderTree picks the banner variant from them. Each button
 * navigates within the app and appends the current page as an escaped returnUrl. The verification
 * button first asks IAccountService to send the email and falls back to the login page if that
 * fails. The banner body is wrapped in ObserverWrapper with a fade-in slide-down class.
 */
using MineZo.Client.Authentication;
using MineZo.Client.Interfaces;
using MineZo.Shared.Models.Accounts;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;

namespace MineZo.Client.Shared.Components;

public class AccountNoticeBanner : ComponentBase
{
    [Inject]
    private NavigationManager NavManager { get; set; } = default!;

    [Inject]
    private AuthenticationStateProvider AuthStateProvider { get; set; } = default!;

    [Inject]
    private ILogger<AccountNoticeBanner> Logger { get; set; } = default!;

    [Inject]
    private IAccountService AccountService { get; set; } = default!;

    [Parameter]
    public string? CSSContainerStyle { get; set; }

    /// <summary>
    /// A cascading authentication state provider higher in the tree supplies this task; when none
    /// exists it stays null, initialization sets nothing, and the banner shows the log-in variant.
    /// </summary>
    [CascadingParameter]
    private Task<AuthenticationState>? AuthStateTask { get; set; }

    private AuthStateProvider authStateProvider = default!;

    /// <summary>
    /// Both flags start false and are set only after the awaited auth state returns, so any render
    /// before initialization finishes shows the log-in variant.
    /// </summary>
    private bool isAuthenticated;

    private bool isVerified;

    private const string Title = "Note:";
    
    private const string UnAuthenticatedDescription = "You must be logged in to purchase a Founder's Pack.";
    private const string UnAuthenticatedLoginText = "Log in";
    private const string UnAuthenticatedRegisterText = "Create an account";

    private const string VerificationDescription = "Your account must be verified!";
    private const string VerificationActionLinkText = "Click here";
    private const string VerificationActionText = "to resend verification";
    
    protected override async Task OnInitializedAsync()
    {
        if (AuthStateTask != null)
        {
            var authState = await AuthStateTask;
            var user = authState.User;
            // Returning early keeps isAuthenticated false, and that is what selects the log-in and
            // register prompt in BuildRenderTree.
            if (user == null || user.Identity == null || !user.Identity.IsAuthenticated)
            {
                // Not logged in
                return;
            }

            // The cast requires the registered AuthenticationStateProvider to be an
            // AuthStateProvider, whose GetUserAccountDetails supplies the email verification
            // status used below.
            authStateProvider = (AuthStateProvider)AuthStateProvider;
            AccountDetails details = authStateProvider.GetUserAccountDetails();
            isAuthenticated = true;
            isVerified = details.IsEmailVerified;
        }
    }

    private void NavigateToLogin()
    {
        // ToBaseRelativePath drops the app base URI so only the local path is passed on; for a
        // current page of shop/packs?x=1 the query becomes returnUrl=shop%2Fpacks%3Fx%3D1, which
        // keeps the nested query from merging with the login URL's own.
        var returnUrl = NavManager.ToBaseRelativePath(NavManager.Uri);
        NavManager.NavigateTo($"login?returnUrl={Uri.EscapeDataString(returnUrl)}", forceLoad: false);
    }

    private void NavigateToRegister()
    {
        var returnUrl = NavManager.ToBaseRelativePath(NavManager.Uri);
        NavManager.NavigateTo($"signup?returnUrl={Uri.EscapeDataString(returnUrl)}", forceLoad: false);
    }
    
    /// <summary>
    /// Only ResendVerification calls this, after the send succeeds, and it carries the current page
    /// as returnUrl.
    /// </summary>
    private void NavigateToEmailVerification()
    {
        var returnUrl = NavManager.ToBaseRelativePath(NavManager.Uri);
        NavManager.NavigateTo($"request-verify-email?returnUrl={Uri.EscapeDataString(returnUrl)}", forceLoad: false);
    }

    /// <summary>
    /// Any exception from the send is logged and sends the user to login with the current page as
    /// returnUrl; the verification page opens only after the send call completes without throwing.
    /// </summary>
    private async Task ResendVerification()
    {
        try
        {
            await AccountService.SendConfirmEmailAddressAsync();
            NavigateToEmailVerification();
        }
        catch(Exception e)
        {
            Logger.LogError(e, "Unable to resend email verification");
            NavigateToLogin();
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        int __seq = 0;
        // Nothing is emitted when the user is both authenticated and verified; otherwise the outer
        // sticky div takes CSSContainerStyle as its inline style.
        if (!isAuthenticated || !isVerified)
        {
            __builder.OpenElement(__seq++, "div");
            __builder.AddAttribute(__seq++, "class", "account-notice-banner-container-sticky");
            __builder.AddAttribute(__seq++, "style", CSSContainerStyle);
            __builder.AddAttribute(__seq++, "b-b0r7xp0skd");
            // ObserverWrapper receives the banner body as ChildContent and passes the fade-in
            // slide-down class to its JS intersection observer, which applies it once the banner
            // scrolls into view.
            __builder.OpenComponent<ObserverWrapper>(__seq++);
            __builder.AddComponentParameter(__seq++, "ClassName", "observer-fadeInSlideDown-delay01");
            __builder.AddAttribute(__seq++, "ChildContent", (RenderFragment)((__builder2) => {
                int __seq2 = 0;
                __builder2.OpenElement(__seq2++, "div");
                __builder2.AddAttribute(__seq2++, "class", "account-notice-banner-container");
                __builder2.AddAttribute(__seq2++, "b-b0r7xp0skd");
                __builder2.AddMarkupContent(__seq2++, "<div class=\"account-notice-banner-bg-overlay\" b-b0r7xp0skd></div>\r\n                ");
                __builder2.OpenElement(__seq2++, "div");
                __builder2.AddAttribute(__seq2++, "class", "account-notice-banner-content-container");
                __builder2.AddAttribute(__seq2++, "b-b0r7xp0skd");
                __builder2.AddMarkupContent(__seq2++, "<img draggable=\"false\" class=\"account-notice-banner-icon\" src=\"/images/gem_small.webp\" width=\"25\" height=\"25\" alt b-b0r7xp0skd>\r\n                    ");
                __builder2.OpenElement(__seq2++, "p");
                __builder2.AddAttribute(__seq2++, "class", "account-notice-banner-title");
                __builder2.AddAttribute(__seq2++, "b-b0r7xp0skd");
                __builder2.AddContent(__seq2++, Title);
                __builder2.CloseElement();
                // The unauthenticated case takes priority, and isVerified matters only for
                // logged-in users because it is set only alongside isAuthenticated.
                if (!isAuthenticated)
                {
                    __builder2.OpenElement(__seq2++, "p");
                    __builder2.AddAttribute(__seq2++, "class", "account-notice-banner-content-text");
                    __builder2.AddAttribute(__seq2++, "b-b0r7xp0skd");
                    __builder2.AddContent(__seq2++, UnAuthenticatedDescription);
                    __builder2.AddMarkupContent(__seq2++, "\r\n                            ");
                    __builder2.OpenElement(__seq2++, "span");
                    __builder2.AddAttribute(__seq2++, "b-b0r7xp0skd");
                    __builder2.OpenElement(__seq2++, "button");
                    __builder2.AddAttribute(__seq2++, "class", "account-notice-banner-inline-button");
                    // Callbacks created with this as the receiver make Blazor re-render this
                    // component after the handler runs.
                    __builder2.AddAttribute(__seq2++, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToLogin));
                    __builder2.AddAttribute(__seq2++, "b-b0r7xp0skd");
                    __builder2.AddContent(__seq2++, UnAuthenticatedLoginText);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(__seq2++, "\r\n                                or\r\n                                ");
                    __builder2.OpenElement(__seq2++, "button");
                    __builder2.AddAttribute(__seq2++, "class", "account-notice-banner-inline-button");
                    __builder2.AddAttribute(__seq2++, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToRegister));
                    __builder2.AddAttribute(__seq2++, "b-b0r7xp0skd");
                    __builder2.AddContent(__seq2++, UnAuthenticatedRegisterText);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }
                else if (!isVerified)
                {
                    // The verification variant has one button followed by plain text, so it reads
                    // as Click here to resend verification.
                    __builder2.OpenElement(__seq2++, "p");
                    __builder2.AddAttribute(__seq2++, "class", "account-notice-banner-content-text");
                    __builder2.AddAttribute(__seq2++, "b-b0r7xp0skd");
                    __builder2.AddContent(__seq2++, VerificationDescription);
                    __builder2.AddMarkupContent(__seq2++, "\r\n                            ");
                    __builder2.OpenElement(__seq2++, "span");
                    __builder2.AddAttribute(__seq2++, "b-b0r7xp0skd");
                    __builder2.OpenElement(__seq2++, "button");
                    __builder2.AddAttribute(__seq2++, "class", "account-notice-banner-inline-button");
                    // The async lambda makes the click wait for ResendVerification, so its
                    // navigation happens after the send finishes or fails.
                    __builder2.AddAttribute(__seq2++, "onclick", 
                        EventCallback.Factory.Create<MouseEventArgs>(this, async () => await ResendVerification()));
                    __builder2.AddAttribute(__seq2++, "b-b0r7xp0skd");
                    __builder2.AddContent(__seq2++, VerificationActionLinkText);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(__seq2++, " \r\n                                ");
                    __builder2.AddContent(__seq2++, VerificationActionText);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }
                __builder2.CloseElement();
                // The bottom art image comes after the content container closes but is still
                // inside the outer banner div.
                __builder2.AddMarkupContent(__seq2++, "\r\n                <img draggable=\"false\" class=\"pagebreak-art-bottom\" src=\"/images/pagebreak_brown.webp\" alt b-b0r7xp0skd>");
                __builder2.CloseElement();
                return;
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
        }
    }
}
