/*
 * Renders the page reached from an email verification link. It reads the token, user and intent
 * from the query string, sends the confirmation, and shows a loading, failure or success view.
 * OnInitialized captures the base URI first; then OnInitializedAsync parses the intent, awaits
 * CheckEmailVerification and clears isLoading, so the next render picks a result view. On a 204
 * response the user is logged out and the intent decides what follows: a referral code fetch for
 * registration, or navigation to the founders page. A 409 swaps in different failure wording, and
 * any other code keeps the generic failure text.
 */
using System.Net;
using MineZo.Client.Interfaces;
using MineZo.Client.Models;
using MineZo.Client.Services;
using MineZo.Client.Shared.Components;
using MineZo.Shared.Models;
using MineZo.Shared.Models.Accounts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.WebUtilities;

namespace MineZo.Client.Pages
{
    [AllowAnonymous]
    [Route("/verify-email")]
    public class VerifyEmail : ComponentBase
    {
        private const string LOADING_TEXT = "Checking email verification";
        private const string TITLE = "Success!";
        private const string DESCRIPTION = "Congratulations, you have created and verified a new Lumora account.";
        private const string UNLOCK_DESCRIPTION = "You have unlocked the title: ";
        private const string UNLOCK_NAME = "Vanguard Trailblazer";
        private const string INSTRUCTION = "Keep unlocking rewards by referring your friends with the following link." +
                                           "  You can retrieve the link or check your progress at any time from your ";
        private const string INSTRUCTION_LINK_TEXT = "account page";
        private const string REFERRAL_TEXT = "Your referral code";
        private const string ACCOUNT_LINK_TEXT = "Visit Account";
        
        /// <summary>
        /// These are not const because CheckEmailVerification replaces both texts on a 409 Conflict
        /// before the failure view renders.
        /// </summary>
        private string FAILURE_TITLE = "Unable to verify email";
        private string FAILURE_TEXT = "This link may be expired or otherwise invalid." + 
            "  The associated email may already be verified." +
            "  Email verification status can be seen from the account page. ";
        
        /// <summary>
        /// Bound from the token, user and intent query parameters; if the token or the user is
        /// absent, the confirmation is skipped entirely.
        /// </summary>
        [SupplyParameterFromQuery(Name = "token")]
        public string? ConfirmationToken { get; set; }
        [SupplyParameterFromQuery(Name = "user")]
        public string? UserName { get; set; }
        [SupplyParameterFromQuery(Name = "intent")]
        public string? QsIntent { get; set; }
        
        [Inject] private IAuthService AuthService { get; set; } = null!;
        [Inject] private NavigationManager NavManager { get; set; } = null!;
        [Inject] private ILogger<VerifyEmail> Logger { get; set; } = null!;
        [Inject] private IReferAFriendService ReferAFriendService { get; set; } = null!;
        [Inject] private IAccountService AccountService { get; set; } = null!;

        private bool isLoading = true;
        /// <summary>
        /// The request object is reused: CheckEmailVerification overwrites both fields with the
        /// query values before sending it.
        /// </summary>
        private ConfirmAccountEmailRequest confirmAccountEmailRequest = new()
        {
            UserName = string.Empty,
            ConfirmationToken = string.Empty
        };

        /// <summary>
        /// Appended to baseUrl together with the code to form the referral link, e.g. code 1234
        /// gives the base URI followed by signup?referral=1234.
        /// </summary>
        private const string rafSignupPath = "signup?referral=";
        private string? baseUrl;
        private string? referralUrl;
        private string? referralCode;
        /// <summary>
        /// Starts at the enum default 0, which is not NoContent, so the failure view shows whenever
        /// no request is made.
        /// </summary>
        private System.Net.HttpStatusCode verifyEmailStatusCode;
        private EmailVerificationIntentType? navigationIntent;

        /// <summary>
        /// Picks one of three views from isLoading and verifyEmailStatusCode. Only 204 NoContent
        /// counts as success, so any other code, including the untouched default, shows the failure
        /// view. Sequence numbers are fixed for each builder call so that Blazor's diffing can
        /// match elements across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "verify-email-container");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "verify-email-wrapper");
            if (isLoading)
            {
                builder.OpenElement(4, "h1");
                builder.AddContent(5, LOADING_TEXT);
                builder.CloseElement();
                builder.AddMarkupContent(6, "<span class=\"spinner-border spinner-border-sm\" role=\"status\" aria-hidden=\"true\"></span>");
            }
            else if (verifyEmailStatusCode != HttpStatusCode.NoContent)
            {
                builder.OpenElement(7, "h1");
                builder.AddContent(8, FAILURE_TITLE);
                builder.CloseElement();
                builder.OpenElement(9, "p");
                builder.AddContent(10, FAILURE_TEXT);
                builder.AddContent(11, " ");
                builder.OpenElement(12, "a");
                builder.AddAttribute(13, "class", "nav-link");
                builder.AddAttribute(14, "href", "mailto:support@lumora.example");
                builder.AddAttribute(15, "target", "_blank");
                builder.AddContent(16, "Click here to email support if you believe this is an error");
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(17, "h1");
                builder.AddContent(18, TITLE);
                builder.CloseElement();
                builder.OpenElement(19, "p");
                builder.AddContent(20, DESCRIPTION);
                builder.CloseElement();

                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "class", "verify-email-lower");
                builder.OpenElement(23, "p");
                builder.AddContent(24, UNLOCK_DESCRIPTION);
                builder.CloseElement();
                builder.OpenElement(25, "p");
                builder.AddAttribute(26, "class", "verify-email-lower-unlock-name");
                builder.AddContent(27, UNLOCK_NAME);
                builder.CloseElement();
                builder.CloseElement();

                // The referral block appears only after GetReferralCodeAsync has set both values,
                // which happens only for the Registration intent with a non-null response.
                if (!string.IsNullOrEmpty(referralCode) && !string.IsNullOrEmpty(referralUrl))
                {
                    builder.OpenElement(28, "div");
                    builder.AddAttribute(29, "class", "verify-email-lower");
                    builder.OpenElement(30, "p");
                    builder.AddContent(31, INSTRUCTION);
                    builder.AddContent(32, " ");
                    builder.OpenElement(33, "a");
                    builder.AddAttribute(45, "href", "/account");
                    builder.AddContent(34, INSTRUCTION_LINK_TEXT);
                    builder.CloseElement();
                    builder.AddContent(35, ".");
                    builder.CloseElement();
                    builder.OpenElement(36, "h2");
                    builder.AddContent(37, REFERRAL_TEXT);
                    builder.CloseElement();
                    builder.OpenComponent<CopyTextComponent>(38);
                    builder.AddComponentParameter(39, "TextBoxValue", referralUrl);
                    builder.CloseComponent();
                    builder.CloseElement();
                }

                builder.OpenElement(40, "div");
                builder.AddAttribute(41, "class", "verify-email-lower");
                builder.OpenElement(42, "button");
                builder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToAccount));
                builder.AddContent(44, ACCOUNT_LINK_TEXT);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override void OnInitialized()
        {
            // Runs before OnInitializedAsync, so baseUrl is already set when GetReferralCodeAsync
            // checks it.
            baseUrl = NavManager.BaseUri;
        }

        protected override async Task OnInitializedAsync()
        {
            // The intent must be parsed before CheckEmailVerification runs, because its success
            // branch switches on navigationIntent.
            ParseNavigationIntent();
            await CheckEmailVerification();
            // Cleared only after the whole verification has finished, including any referral fetch
            // or navigation; until then the loading view renders.
            isLoading = false;
        }

        private void ParseNavigationIntent()
        {
            // The parse ignores case, so "registration" or "REGISTRATION" maps to Registration,
            // while a null, empty or unknown value yields None. Enum.TryParse also accepts numeric
            // strings, so a number can produce a value that reaches the default branch below.
            navigationIntent = Enum.TryParse(QsIntent, true, out EmailVerificationIntentType parsedIntent)
                ? parsedIntent
                : EmailVerificationIntentType.None;
        }

        private async Task CheckEmailVerification()
        {
            // Without both values there is nothing to confirm; the status code stays at its
            // default and the failure view is shown.
            if (ConfirmationToken == null || UserName == null)
            {
                return;
            }

            try
            {
                confirmAccountEmailRequest.UserName = UserName;
                confirmAccountEmailRequest.ConfirmationToken = ConfirmationToken;
                // The outcome is carried by the returned status code: 204 means success, 409 means
                // the token was already used, and anything else is a failure.
                verifyEmailStatusCode = await AccountService.ConfirmEmailAddressAsync(confirmAccountEmailRequest);
                Console.WriteLine("verify email status code is: " + verifyEmailStatusCode);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Error confirming email verification");
                // Mapping an exception to 400 sends it through the default branch below and on to
                // the generic failure view.
                verifyEmailStatusCode = System.Net.HttpStatusCode.BadRequest;
            }

            switch (verifyEmailStatusCode)
            {
                // Email address successfully confirmed and user is logged out.
                case System.Net.HttpStatusCode.NoContent:
                {
                    // Logout happens on every 204, before and regardless of the intent.
                    await AuthService.LogoutAsync();
                    switch (navigationIntent)
                    {
                        // RAF verification
                        case EmailVerificationIntentType.Registration:
                            // Registration fetches the referral code so the success view can show
                            // the referral link.
                            await GetReferralCodeAsync();
                            StateHasChanged();
                            break;
                        
                        // Founders pack order
                        case EmailVerificationIntentType.FoundersPack:
                            NavManager.NavigateTo("/founders", forceLoad: false);
                            break;
                        
                        case null:
                        case EmailVerificationIntentType.None:
                            break;
                        default:
                            // Reached for any intent value other than the cases named above.
                            Logger.LogError(new ArgumentOutOfRangeException(), "Invalid EmailVerificationIntentType");
                            break;
                    }
                    break;
                }
                // User already confirmed email token
                case System.Net.HttpStatusCode.Conflict:
                    // Replaces the generic failure wording; the failure view shows these texts
                    // because 409 is not NoContent.
                    FAILURE_TITLE = "This account has already been verified";
                    FAILURE_TEXT = "The email confirmation token has already been used and is no longer valid";
                    break;
                
                // An error response is returned.
                default:
                    Logger.LogError("Error confirming email verification");
                    break;
            }
        }

        private async Task GetReferralCodeAsync()
        {
            // A missing base URI would produce a broken referral link, so no fetch is attempted.
            if (string.IsNullOrEmpty(baseUrl))
            {
                Logger.LogError("Error invalid baseUrl");
                return;
            }
            try
            {
                ReferAFriendResponse? referAFriendResponse = await ReferAFriendService.GetReferralCodeAsync();

                // A null response leaves referralCode and referralUrl unset, which hides the
                // referral block.
                if (referAFriendResponse == null)
                {
                    Logger.LogInformation("Referral code is null.");
                    return;
                }

                referralCode = referAFriendResponse.ReferralCode.ToString();
                // NavigationManager.BaseUri ends with a slash, so joining the path directly gives
                // the base URI followed by, for example, signup?referral=1234.
                referralUrl = baseUrl + rafSignupPath + referralCode;
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the success view still renders, just without
                // the referral block.
                Logger.LogError(ex, "Error getting referral code");
            }
        }
        
        private void NavigateToAccount()
        {
            // Navigates to the account page within the client app, without a full page reload.
            NavManager.NavigateTo("/account", forceLoad: false);
        }
    }
}
