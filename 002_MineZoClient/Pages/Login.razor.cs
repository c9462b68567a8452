/*
 * Drives the login form. The two input fields update the request model and recompute whether
 * submit is allowed; the submit button runs local checks and then sends the credentials to the
 * auth service. On success it refreshes the authentication state and reloads the app at a return
 * address taken from the query string. That address is read once at initialization and replaced by
 * the root path when it is missing or points outside the app's base address. A password-recovery
 * modal opens from a link in the form and closes through its two-way visibility callback.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MineZo.Client.Authentication;
using MineZo.Client.Dtos;
using MineZo.Client.Interfaces;
using MineZo.Client.Utilities;
using MineZo.Shared.Models.Auth;
using MineZo.Client.Shared.Components;
using MineZo.Client.Shared.Elements;
using MineZo.Client.Shared.Sections;
using Microsoft.AspNetCore.WebUtilities; 

namespace MineZo.Client.Pages
{
    [AllowAnonymous]
    [Route("/login")]
    public class Login : ComponentBase
    {
        private const string PageTitle = "The Bazaar | Login";

        private const string EmailInputLabelText = "Email address";
        private const string PasswordInputLabelText = "Password";

        private const string SubmitButtonText = "Continue";

        /// <summary>
        /// Starts with empty strings so the inputs and the blank checks never see null.
        /// </summary>
        private LoginRequest loginModel = new() { Email = string.Empty, Password = string.Empty };
        /// <summary>
        /// Messages rendered under the form; cleared on every edit of either field and at the start
        /// of each submit.
        /// </summary>
        private List<string> credentialValidationErrors = new();
        private bool isLoading;
        /// <summary>
        /// Stays true until both email and password hold non-blank text, so the submit button
        /// starts disabled.
        /// </summary>
        private bool isButtonDisabled = true;
        private bool isPasswordCorrect;
        /// <summary>
        /// Set in OnInitialized; an empty value makes a successful login go to the account page
        /// instead.
        /// </summary>
        private string returnUrl = string.Empty;
        private bool IsModalVisible;

        [Inject] private NavigationManager NavManager { get; set; }
        [Inject] private AuthenticationStateProvider AuthStateProvider { get; set; }  
        [Inject] private ILogger<Login> Logger { get; set; }
        [Inject] private IAuthService AuthService { get; set; }

        /// <summary>
        /// Holds the injected provider cast to the app's own provider type; assigned only after a
        /// successful login.
        /// </summary>
        private AuthStateProvider? authStateProvider;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Microsoft.AspNetCore.Components.Web.PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(2, PageTitle)));
            builder.CloseComponent();

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "login-container");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "login-wrapper");
            builder.AddMarkupContent(7, "<div><h1>LOG IN TO YOUR ACCOUNT</h1></div>");

            builder.OpenComponent<EditForm>(8);
            builder.AddComponentParameter(9, "Model", loginModel);
            // The form content is rebuilt on every render from the current model, so the inputs
            // receive the latest values reported by their change callbacks.
            builder.AddAttribute(10, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                formBuilder.OpenComponent<InputTextField>(11);
                formBuilder.AddComponentParameter(12, "ContainerId", "email");
                formBuilder.AddComponentParameter(13, "LabelText", EmailInputLabelText);
                formBuilder.AddComponentParameter(14, "InputBindValue", loginModel.Email);
                formBuilder.AddComponentParameter(15, "ContainerCssStyle", "margin-bottom:10px;");
                formBuilder.AddComponentParameter(16, "OnInputValueChanged", EventCallback.Factory.Create<string>(this, EmailChanged));
                formBuilder.CloseComponent();

                formBuilder.OpenComponent<InputTextField>(17);
                formBuilder.AddComponentParameter(18, "ContainerId", "password");
                formBuilder.AddComponentParameter(19, "LabelText", PasswordInputLabelText);
                formBuilder.AddComponentParameter(20, "InputBindValue", loginModel.Password);
                formBuilder.AddComponentParameter(21, "IsPasswordField", true);
                formBuilder.AddComponentParameter(22, "ContainerCssStyle", "margin-bottom:10px;");
                formBuilder.AddComponentParameter(23, "OnInputValueChanged", EventCallback.Factory.Create<string>(this, PasswordChanged));
                formBuilder.CloseComponent();

                formBuilder.OpenElement(24, "div");
                formBuilder.AddAttribute(25, "class", "forgot-password");
                formBuilder.AddContent(26, "Forgot your password?  ");
                formBuilder.OpenElement(27, "a");
                formBuilder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenModal));
                formBuilder.AddContent(29, "Click here.");
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                formBuilder.OpenElement(30, "div");
                // Sequence numbers 31 to 35 repeat for each message; Blazor allows this inside a
                // loop and diffs the repeated elements by position.
                if (credentialValidationErrors.Count > 0)
                {
                    foreach (string error in credentialValidationErrors)
                    {
                        formBuilder.OpenElement(31, "div");
                        formBuilder.AddAttribute(32, "class", "form-floating");
                        formBuilder.OpenElement(33, "p");
                        formBuilder.AddAttribute(34, "class", "error-msg");
                        formBuilder.AddContent(35, error);
                        formBuilder.CloseElement();
                        formBuilder.CloseElement();
                    }
                }
                formBuilder.CloseElement();

                formBuilder.OpenComponent<CtaButton>(36);
                formBuilder.AddComponentParameter(37, "isLoading", isLoading);
                formBuilder.AddComponentParameter(38, "isDisabled", isButtonDisabled);
                formBuilder.AddComponentParameter(39, "ButtonType", "submit");
                formBuilder.AddComponentParameter(40, "ButtonText", SubmitButtonText);
                // isLoading and isButtonDisabled are read at render time, so the button shows
                // their values as of the latest re-render.
                formBuilder.AddComponentParameter(41, "OnButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleLoginAsync));
                formBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.AddMarkupContent(42, "<div class=\"new-account\">\r\n            Don't have an account?\r\n        </div>");
            builder.AddMarkupContent(43, "<div class=\"center-anchor\"><a href=\"/signup\">Create Account</a></div>");
            builder.CloseElement();

            builder.OpenComponent<ModalWrapper>(44);
            builder.AddComponentParameter(45, "NoFooter", true);
            builder.AddComponentParameter(46, "CSSContentStyles", "background: transparent; padding: 0;");
            builder.AddComponentParameter(47, "CSSBodyStyles", "display: flex; justify-content: center;");
            builder.AddComponentParameter(48, "CSSHeaderStyles", "position: absolute; right: 0; z-index: 3;");
            builder.AddComponentParameter(49, "CSSCloseButtonStyles", "color: white");
            builder.AddComponentParameter(50, "IsModalVisible", IsModalVisible);
            // Lets the modal report that it closed; the callback has this component as receiver,
            // so updating the field also re-renders the login page.
            builder.AddComponentParameter(51, "IsModalVisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { IsModalVisible = value; }));
            builder.AddAttribute(52, "ChildContent", (RenderFragment)(modalBuilder =>
            {
                modalBuilder.OpenComponent<ForgotPasswordModal>(53);
                // The inner modal receives the same flag, so it sees both opening and closing.
                modalBuilder.AddComponentParameter(54, "IsForgotPasswordOpen", IsModalVisible);
                modalBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
        }

        protected override void OnInitialized()
        {
            // Reads returnUrl from the current address's query string; only the first value counts
            // when the parameter repeats. For example, no parameter gives "/", an empty parameter
            // leaves an empty string, and an absolute address on another host becomes "/".
            var uri = NavManager.ToAbsoluteUri(NavManager.Uri);
            if (QueryHelpers.ParseQuery(uri.Query).TryGetValue("returnUrl", out var paths))
            {
                returnUrl = paths.First()!;
                if (!string.IsNullOrEmpty(returnUrl) && !IsLocalUrl(returnUrl))
                {
                    returnUrl = "/";
                }
            }
            else
            {
                returnUrl = "/";
            }
        }

        /// <summary>
        /// Resolves the candidate against the app's base address and accepts it only if the result
        /// still starts with that base, compared without regard to case. A relative path such as
        /// account/settings resolves under the base and passes. An absolute or scheme-relative
        /// address naming another host resolves outside the base and fails, as does text that
        /// cannot form a URI.
        /// </summary>
        private bool IsLocalUrl(string url)
        {
            var baseUri = new Uri(NavManager.BaseUri);
            if (!Uri.TryCreate(baseUri, url, out var target))
            {
                return false;
            }

            return target.AbsoluteUri.StartsWith(baseUri.AbsoluteUri, StringComparison.OrdinalIgnoreCase);
        }

        private void CheckFormValidityStatus()
        {
            // Clearing here means a rejection message from the server disappears as soon as the
            // user edits either field.
            credentialValidationErrors.Clear();
            isButtonDisabled = string.IsNullOrWhiteSpace(loginModel.Password) ||
                string.IsNullOrWhiteSpace(loginModel.Email);
        }

        private async Task HandleLoginAsync()
        {
            // Set first so the button shows its loading state during the awaited submit; each
            // early return below resets it so the button is not left loading.
            isLoading = true;
            credentialValidationErrors.Clear();

            // Blank fields are reported one at a time: with both blank, only the email message
            // appears.
            if (string.IsNullOrWhiteSpace(loginModel.Email))
            {
                credentialValidationErrors.Add("Email is required");
                isLoading = false;
                return;
            }

            if (string.IsNullOrWhiteSpace(loginModel.Password))
            {
                credentialValidationErrors.Add("Password is required");
                isLoading = false;
                return;
            }

            // Both fields are non-blank at this point, so this call only refreshes the disabled
            // flag, and its clearing of errors removes nothing.
            CheckFormValidityStatus();
            if (isButtonDisabled)
            {
                isLoading = false;
                return;
            }

            // The format check runs locally before any request, and its error messages are shown
            // as returned.
            ValidationDto emailValidationResult = EmailUtility.ValidateEmail(loginModel.Email);
            if (!emailValidationResult.IsValid)
            {
                credentialValidationErrors.AddRange(emailValidationResult.Errors);
                isLoading = false;
                return;
            }

            await SubmitLoginAsync();
            isLoading = false;
        }

        private async Task SubmitLoginAsync()
        {
            try
            {
                // A false result means the service rejected the credentials. Exceptions go to the
                // catch below and are only logged, including an InvalidCastException from the
                // provider cast.
                if (await AuthService.LoginAsync(loginModel))
                {
                    //User login was successful
                    authStateProvider = (AuthStateProvider)AuthStateProvider;
                    await authStateProvider.GetAuthenticationStateAsync();

                    //Redirect back to the last site the user has been before loggin in, if applicable
                    if (!string.IsNullOrEmpty(returnUrl))
                    {
                        // forceLoad true reloads the app from the server at the target instead of
                        // routing in place, so the whole app starts again with the new login
                        // state.
                        NavManager.NavigateTo(returnUrl, true);
                    }
                    else
                    {
                        NavManager.NavigateTo("/account", true);
                    }
                }
                else
                {
                    //Show validation error message
                    credentialValidationErrors.Add("The email and password combination did not work");
                    // Requests a render so the rejection message appears.
                    StateHasChanged();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Unable to submit login");
            }
        }

        private void OpenModal()
        {
            // Opening only sets the flag; the next render passes it to both the modal wrapper and
            // the inner modal.
            IsModalVisible = true;
        }

        private void EmailChanged(string email)
        {
            loginModel.Email = email;
            CheckFormValidityStatus();
        }

        private void PasswordChanged(string password)
        {
            loginModel.Password = password;
            CheckFormValidityStatus();
        }
    }
}
