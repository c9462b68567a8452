/*
 * Renders a password-reset request panel that shows either an email form or, once a request
 * succeeds, a confirmation message, chosen by passwordResetRequestHasBeenSent. Typed input flows
 * from the InputTextField callback into HandleEmailChanged, which stores the value and revalidates
 * it through EmailUtility. The result sets emailIsValid, which enables the submit button, and
 * fills emailErrors, which are listed under the field. Clicking the button runs
 * HandleForgotPassword, which validates again, calls AuthService and records whether the request
 * went through. OnParametersSet resets the email, loading and sent state each time parameters
 * arrive, so the form view returns whenever the parent renders this component again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MineZo.Client.Dtos;
using MineZo.Client.Interfaces;
using MineZo.Client.Shared.Elements;
using MineZo.Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;

namespace MineZo.Client.Shared.Sections
{
    public class ForgotPasswordModal : ComponentBase
    {
        private const string Title = "Enter an email address";
        private const string Description = "If there is an account associated with this email address, you will receive an email containing a link to reset your password.";
        private const string EmailInputLabelText = "Email address";
        private const string ButtonText = "Request password reset";
        private const string RequestSentTitle = "Request sent!";
        private const string RequestSentDescription = "If there is an account associated with the requested email address, you will receive an email containing a link to reset your password.";
        [Inject]
        private ILogger<ForgotPasswordModal> Logger { get; set; }
        [Inject]
        private IAuthService AuthService { get; set; }
        [Inject]
        private IAccountService AccountService { get; set; }
        [Parameter]
        public bool IsForgotPasswordOpen { get; set; }

        /// <summary>
        /// Filled from EmailUtility's error list on each failed validation and cleared before every
        /// check, so only the messages for the latest input are rendered.
        /// </summary>
        private List<string> emailErrors = new List<string>();

        /// <summary>
        /// Current field value: it is sent to InputTextField as InputBindValue and replaced by
        /// HandleEmailChanged on each input change.
        /// </summary>
        private string email = string.Empty;
        private bool isLoading = false;
        private bool emailIsValid = false;
        private bool passwordResetRequestHasBeenSent = false;
        private bool isModalVisible = false;

        /// <summary>
        /// Sequence numbers given to the builder are fixed per source position and let Blazor diff
        /// one render against the next. Each call therefore keeps its own number, even inside the
        /// error loop, where every iteration reuses 37 to 43. The scope attribute on each element
        /// lets the component's isolated CSS match it.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "forgot-password-content-wrapper");
            builder.AddAttribute(2, "b-egnobranze");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "b-egnobranze");

            // After a successful request the heading and text switch to the confirmation, and the
            // form is not rendered at all.
            if (passwordResetRequestHasBeenSent)
            {
                builder.OpenElement(5, "h1");
                builder.AddAttribute(6, "b-egnobranze");
                builder.AddContent(7, RequestSentTitle);
                builder.CloseElement();
                builder.AddMarkupContent(8, "\r\n            ");
                builder.OpenElement(9, "p");
                builder.AddAttribute(10, "b-egnobranze");
                builder.AddContent(11, RequestSentDescription);
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(12, "h1");
                builder.AddAttribute(13, "b-egnobranze");
                builder.AddContent(14, Title);
                builder.CloseElement();
                builder.AddMarkupContent(15, "\r\n            ");
                builder.OpenElement(16, "p");
                builder.AddAttribute(17, "b-egnobranze");
                builder.AddContent(18, Description);
                builder.CloseElement();
                builder.AddMarkupContent(19, "\r\n            ");

                // Child content of the EditForm, rebuilt on every render so the field value, error
                // list, disabled flag and loading flag passed below reflect the current state.
                RenderFragment<EditContext> formContent = context => formBuilder =>
                {
                    formBuilder.OpenComponent<DataAnnotationsValidator>(23);
                    formBuilder.CloseComponent();
                    formBuilder.AddMarkupContent(24, "\r\n                ");
                    formBuilder.OpenComponent<ValidationSummary>(25);
                    formBuilder.CloseComponent();
                    formBuilder.AddMarkupContent(26, "\r\n                ");

                    formBuilder.OpenElement(27, "div");
                    formBuilder.AddAttribute(28, "class", "form-floating forgot-password-input-container");
                    formBuilder.AddAttribute(29, "b-egnobranze");
                    formBuilder.OpenComponent<InputTextField>(30);
                    formBuilder.AddComponentParameter(31, "IsAutoFocus", true);
                    formBuilder.AddComponentParameter(32, "ContainerId", "forgot-password-request-email");
                    formBuilder.AddComponentParameter(33, "LabelText", EmailInputLabelText);
                    formBuilder.AddComponentParameter(34, "InputBindValue", email);
                    formBuilder.AddComponentParameter(35, "ContainerCssStyle", "margin-bottom:10px;");
                    formBuilder.AddComponentParameter(36, "OnInputValueChanged", EventCallback.Factory.Create<string>(this, HandleEmailChanged));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    // Emits one error paragraph per message; with no errors nothing is emitted
                    // here.
                    foreach (string error in emailErrors)
                    {
                        formBuilder.OpenElement(37, "div");
                        formBuilder.AddAttribute(38, "class", "form-floating");
                        formBuilder.AddAttribute(39, "b-egnobranze");
                        formBuilder.OpenElement(40, "p");
                        formBuilder.AddAttribute(41, "class", "error-msg");
                        formBuilder.AddAttribute(42, "b-egnobranze");
                        formBuilder.AddContent(43, error);
                        formBuilder.CloseElement();
                        formBuilder.CloseElement();
                    }

                    formBuilder.OpenComponent<CtaButton>(44);
                    // The button stays disabled until the latest validation passed, and shows its
                    // loading state while HandleForgotPassword awaits the service.
                    formBuilder.AddComponentParameter(45, "isDisabled", !emailIsValid);
                    formBuilder.AddComponentParameter(46, "isLoading", isLoading);
                    formBuilder.AddComponentParameter(47, "ButtonType", "submit");
                    formBuilder.AddComponentParameter(48, "ButtonText", ButtonText);
                    formBuilder.AddComponentParameter(49, "OnButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleForgotPassword));
                    formBuilder.CloseComponent();
                };

                builder.OpenComponent<EditForm>(20);
                // The component instance itself is the form model.
                builder.AddComponentParameter(21, "Model", this);
                builder.AddAttribute(22, "ChildContent", formContent);
                builder.CloseComponent();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Runs before the first OnParametersSet and validates the empty starting value, so
        /// emailIsValid and emailErrors match it on first render.
        /// </summary>
        protected override void OnInitialized()
        {
            base.OnInitialized();
            ValidateEmailInput(email);
        }

        /// <summary>
        /// Blazor calls this on first render and again whenever the parent re-renders this
        /// component with parameters, such as a new IsForgotPasswordOpen value, so each call brings
        /// back the empty form view.
        /// </summary>
        protected override void OnParametersSet()
        {
            base.OnParametersSet();
            SetDefaults();
        }

        private void SetDefaults()
        {
            email = string.Empty;
            isLoading = false;
            passwordResetRequestHasBeenSent = false;
        }

        /// <summary>
        /// Invoked through an EventCallback, so Blazor re-renders after it returns, and the button
        /// and error list update with each input change.
        /// </summary>
        private void HandleEmailChanged(string updatedEmail)
        {
            email = updatedEmail;
            ValidateEmailInput(email);
        }

        /// <summary>
        /// Resets the flag and errors first, so a failed check never keeps an earlier pass or
        /// earlier messages. The valid path returns before StateHasChanged, while the invalid path
        /// copies the returned errors and requests a render.
        /// </summary>
        private bool ValidateEmailInput(string inputEmail)
        {
            emailIsValid = false;
            emailErrors.Clear();

            ValidationDto emailValidationResult = EmailUtility.ValidateEmail(inputEmail);
            if (emailValidationResult.IsValid)
            {
                emailIsValid = true;
                return true;
            }

            emailErrors.AddRange(emailValidationResult.Errors);

            StateHasChanged();
            return false;
        }

        /// <summary>
        /// While the awaited service call is pending, the EventCallback render after the first
        /// yield shows the loading button. Once the call completes, the next render shows the
        /// confirmation when the service returned true, or the form again when it returned false or
        /// threw.
        /// </summary>
        private async Task HandleForgotPassword()
        {
            isLoading = true;
            passwordResetRequestHasBeenSent = false;

            // Checked again because the button can be clicked without a fresh input event; on
            // failure loading is turned off and nothing is sent.
            if (!ValidateEmailInput(email))
            {
                isLoading = false;
                return;
            }

            try
            {
                passwordResetRequestHasBeenSent = await AuthService.RequestPasswordResetAsync(email);
            }
            catch (Exception e)
            {
                Logger.LogError(e, "Unable to request password reset");
                passwordResetRequestHasBeenSent = false;
            }

            isLoading = false;
        }
    }
}
