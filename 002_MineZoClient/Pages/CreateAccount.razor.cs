/*
 * Renders a two-step signup page and registers the account. In the first step the user enters an
 * email, which is revalidated on every change; "Continue" then opens a modal that loads reCAPTCHA.
 * A successful captcha result moves the page to the second step, which collects a username, a
 * password and consent checkboxes. Every change to an input or checkbox calls
 * CheckFormValidityStatus, which enables or disables the single submit button for the current
 * step. On submit, the page sends a RegistrationRequest through IAuthService, awaits the
 * authentication state provider and then navigates to the verify-email page.
 */
using MineZo.Client.Authentication;
using MineZo.Client.Dtos;
using MineZo.Client.Interfaces;
using MineZo.Client.Shared.Components;
using MineZo.Client.Shared.Elements;
using MineZo.Client.Utilities;
using MineZo.Shared.Models;
using MineZo.Shared.Models.Auth;
using MineZo.Shared.Validation.UserName;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Logging;

namespace MineZo.Client.Pages;

/// <summary>
/// Blazor routes the relative path "/signup" to this component.
/// </summary>
[Route("/signup")]
public class CreateAccount : ComponentBase
{
    private const string PageTitle = "The Bazaar | Signup";
    private const string EmailInputLabelText = "Email address";
    private const string PasswordInputLabelText = "Password";
    private const string UserNameInputLabelText = "Username";

    // Checkbox Constants
    private const string GooglePrivacyPolicyLink = "https://policies.google.com/privacy";
    private const string GooglePrivacyPolicyText = "Privacy Policy";
    private const string GoogleTermsLink = "https://policies.google.com/terms";
    private const string GoogleTermsText = "Terms of Service";

    private const string TempoPrivacyPolicyLink = "https://larkspur.example/privacy-policy/";
    private const string TempoPrivacyPolicyText = "The Bazaar Online Privacy Policy";
    private const string TempoPrivacyPolicyId = "tempo-privacy-policy";
    private const string TempoPrivacyPolicyDescriptionId = "tempo-privacy-policy-description";

    private const string TempoTermsLink = "https://larkspur.example/terms-and-conditions/";
    private const string TempoTermsText = "The Bazaar End User License Agreement";
    private const string TempoTermsId = "tempo-terms";
    private const string TempoTermsDescriptionId = "tempo-terms-description";

    private const string AgeConfirmationText = "I am over the age of 16";
    private const string AgeConfirmationId = "age-confirmation";
    private const string AgeConfirmationDescriptionId = "age-confirmation-description";

    private const string ReceiveMarketingText = "I would like to receive Larkspur and The Bazaar marketing materials";
    private const string ReceiveMarketingId = "receive-marketing";
    private const string ReceiveMarketingDescriptionId = "receive-marketing-description";
    private const string AcknowledgementText = "I have read and acknowledge";

    /// <summary>
    /// Shown under the required checkboxes whenever any of the three required boxes is unchecked
    /// during the second step.
    /// </summary>
    private const string CheckboxRequirementText = "You must confirm all three to continue";

    // Scoped CSS attribute of this page
    private const string ScopeAttribute = "b-94uslxbful";

    /// <summary>
    /// reCaptchaErrorText is rendered only when it is non-null. requiredCheckboxErrorText is
    /// rendered only when it is not whitespace. registrationErrorText is always rendered, as an
    /// empty paragraph when it is null.
    /// </summary>
    private string reCaptchaErrorText;
    private string requiredCheckboxErrorText;
    private string registrationErrorText;
    /// <summary>
    /// Holds only the three required consent flags that gate the submit button. None of them are
    /// copied into the RegistrationRequest.
    /// </summary>
    private CreateAccountRequestDto createAccountModel = new();
    /// <summary>
    /// Serves as the EditForm model and is the source of every field sent in the registration
    /// request.
    /// </summary>
    private RegistrationRequestValidated RegistrationForm = new();
    /// <summary>
    /// Stays null unless the query string carries a "referral" value that parses as a Guid.
    /// </summary>
    private Guid? referralCode;

    [Inject]
    private NavigationManager NavManager { get; set; }

    [Inject]
    private AuthenticationStateProvider AuthStateProvider { get; set; }

    [Inject]
    private ILogger<CreateAccount> Logger { get; set; }

    [Inject]
    private IAuthService AuthService { get; set; }

    [Inject]
    private IAccountService AccountService { get; set; }

    private List<string> emailErrors = new();

    /// <summary>
    /// Starts as true, so "Continue" stays inactive until EmailChanged reports a valid address.
    /// </summary>
    private bool isButtonDisabled = true;
    private bool isLoading = false;
    private UserNameValidationCriteria validationCriteria = new();

    /// <summary>
    /// Bound two-way with ModalWrapper, so the modal can close itself and write false back here.
    /// </summary>
    private bool IsModalVisible;

    public enum RegistrationStep
    {
        EmailCollection,
        SubmitRegistration,
        CompletedRegistration
    }

    private AuthStateProvider authStateProvider;
    private UserNameUtils userNameUtils;
    /// <summary>
    /// Controls which inputs RenderFormContent draws and which rule CheckFormValidityStatus
    /// applies.
    /// </summary>
    private RegistrationStep registrationCurrentStep = RegistrationStep.EmailCollection;
    private bool areAllBoxesChecked = true;
    private bool isCaptchaConsent = false;
    private bool isCaptchaSuccess = false;
    private bool isEmailValid = false;
    private bool isUserNameValid = false;
    private bool isPasswordValid = false;

    /// <summary>
    /// Builds the markup by hand. Each call site uses a fixed sequence number so the renderer can
    /// match elements between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Microsoft.AspNetCore.Components.Web.PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, PageTitle)));
        builder.CloseComponent();

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "create-account-container");
        // Every element receives the scoped-CSS attribute so that the page's scoped style
        // selectors match it.
        builder.AddAttribute(5, ScopeAttribute);

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "create-account-wrapper");
        builder.AddAttribute(8, ScopeAttribute);
        builder.AddMarkupContent(9, $"<div {ScopeAttribute}><h1 {ScopeAttribute}>CREATE A LARKSPUR ACCOUNT</h1></div>");

        builder.OpenComponent<EditForm>(10);
        builder.AddComponentParameter(11, "Model", RegistrationForm);
        // The EditContext argument is ignored. The form body is always produced by
        // RenderFormContent.
        builder.AddAttribute(12, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<ModalWrapper>(13);
        builder.AddComponentParameter(14, "NoHeader", true);
        builder.AddComponentParameter(15, "NoFooter", true);
        builder.AddComponentParameter(16, "CSSContentStyles", "background: transparent; padding: 0;");
        builder.AddComponentParameter(17, "CSSBodyStyles", "display: flex; justify-content: center;");
        builder.AddComponentParameter(18, "IsModalVisible", IsModalVisible);
        builder.AddComponentParameter(19, "IsModalVisibleChanged", EventCallback.Factory.Create<bool>(this, value => IsModalVisible = value));
        // The modal's content is empty until isCaptchaConsent is set, so reCAPTCHA does not load
        // before the user clicks "Continue".
        builder.AddAttribute(20, "ChildContent", (RenderFragment)RenderCaptcha);
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// Draws the inputs for the current step, then the shared error line and button. The second
    /// step shows "Create Account" and the first step shows "Continue".
    /// </summary>
    private void RenderFormContent(RenderTreeBuilder builder)
    {
        if (registrationCurrentStep == RegistrationStep.EmailCollection)
        {
            RenderEmailCollectionStep(builder);
        }
        else if (registrationCurrentStep == RegistrationStep.SubmitRegistration)
        {
            RenderSubmitRegistrationStep(builder);
        }

        builder.OpenElement(0, "p");
        builder.AddAttribute(1, "class", "registration-error");
        builder.AddAttribute(2, ScopeAttribute);
        builder.AddContent(3, registrationErrorText);
        builder.CloseElement();

        builder.OpenComponent<CtaButton>(4);
        builder.AddComponentParameter(5, "isDisabled", isButtonDisabled);
        builder.AddComponentParameter(6, "isLoading", isLoading);
        builder.AddComponentParameter(7, "ButtonType", "submit");
        builder.AddComponentParameter(8, "ButtonText", registrationCurrentStep == RegistrationStep.SubmitRegistration ? "Create Account" : "Continue");
        // Every click goes through AdvanceRegistrationStep, which rechecks validity itself instead
        // of trusting the rendered disabled state.
        builder.AddComponentParameter(9, "OnButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, AdvanceRegistrationStep));
        builder.CloseComponent();

        if (registrationCurrentStep == RegistrationStep.EmailCollection)
        {
            builder.AddMarkupContent(10, $"<div class=\"email-check\" {ScopeAttribute}><span {ScopeAttribute}>Please double-check your email before clicking continue.</span></div>");
        }
    }

    /// <summary>
    /// Renders the email input, any errors from the last "Continue" attempt, and the reCAPTCHA
    /// consent notice with links to Google's policies.
    /// </summary>
    private void RenderEmailCollectionStep(RenderTreeBuilder builder)
    {
        builder.OpenComponent<InputTextField>(0);
        builder.AddComponentParameter(1, "ContainerId", "email");
        builder.AddComponentParameter(2, "LabelText", EmailInputLabelText);
        builder.AddComponentParameter(3, "InputBindValue", RegistrationForm.Email);
        builder.AddComponentParameter(4, "ContainerCssStyle", "padding-bottom:10px;");
        // EmailChanged runs on every input change, so the button's enabled state follows the email
        // as it is typed.
        builder.AddComponentParameter(5, "OnInputValueChanged", EventCallback.Factory.Create<string>(this, EmailChanged));
        builder.CloseComponent();

        // emailErrors is filled only by CheckEmailCollectionStep and cleared at the start of each
        // attempt, so typing alone never shows these messages.
        foreach (var error in emailErrors)
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "form-floating");
            builder.AddAttribute(8, ScopeAttribute);
            builder.OpenElement(9, "p");
            builder.AddAttribute(10, "class", "error-msg");
            builder.AddAttribute(11, ScopeAttribute);
            builder.AddContent(12, error);
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "captcha-consent-wrapper");
        builder.AddAttribute(15, ScopeAttribute);

        builder.OpenElement(16, "p");
        builder.AddAttribute(17, "class", "captcha-consent");
        builder.AddAttribute(18, ScopeAttribute);
        builder.AddContent(19, "To protect against spam, this site uses Google's reCAPTCHA service. By clicking 'Continue', you consent to loading reCAPTCHA, which is subject to Google's ");
        RenderExternalLink(builder, 20, GooglePrivacyPolicyLink, GooglePrivacyPolicyText);
        builder.AddContent(21, " and ");
        RenderExternalLink(builder, 22, GoogleTermsLink, GoogleTermsText);
        builder.AddContent(23, ".");
        builder.CloseElement();

        if (reCaptchaErrorText != null)
        {
            builder.OpenElement(24, "p");
            builder.AddAttribute(25, "class", "form-error");
            builder.AddAttribute(26, ScopeAttribute);
            builder.AddContent(27, reCaptchaErrorText);
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Uses five consecutive sequence numbers, from sequence to sequence + 4. target="_blank" opens
    /// the link in a new browsing context.
    /// </summary>
    private void RenderExternalLink(RenderTreeBuilder builder, int sequence, string url, string text)
    {
        builder.OpenElement(sequence, "a");
        builder.AddAttribute(sequence + 1, "href", url);
        builder.AddAttribute(sequence + 2, "target", "_blank");
        builder.AddAttribute(sequence + 3, ScopeAttribute);
        builder.AddContent(sequence + 4, text);
        builder.CloseElement();
    }

    /// <summary>
    /// Renders username and password inputs whose validity is reported by the child components
    /// through separate callbacks, followed by the consent checkboxes.
    /// </summary>
    private void RenderSubmitRegistrationStep(RenderTreeBuilder builder)
    {
        builder.OpenComponent<InputTextUserName>(0);
        builder.AddComponentParameter(1, "ContainerId", "username");
        builder.AddComponentParameter(2, "LabelText", UserNameInputLabelText);
        builder.AddComponentParameter(3, "InputBindValue", RegistrationForm.Username);
        builder.AddComponentParameter(4, "ContainerCssStyle", "margin-block: 4px;");
        builder.AddComponentParameter(5, "OnUserNameChanged", EventCallback.Factory.Create<string>(this, UsernameChanged));
        builder.AddComponentParameter(6, "OnUserNameValidityChanged", EventCallback.Factory.Create<bool>(this, UserNameValidityChanged));
        builder.CloseComponent();

        builder.OpenComponent<InputTextPassword>(7);
        builder.AddComponentParameter(8, "ContainerId", "password");
        builder.AddComponentParameter(9, "LabelText", PasswordInputLabelText);
        builder.AddComponentParameter(10, "InputBindValue", RegistrationForm.Password);
        builder.AddComponentParameter(11, "IsPasswordField", true);
        builder.AddComponentParameter(12, "ContainerCssStyle", "margin-block: 4px;");
        builder.AddComponentParameter(13, "OnPasswordChanged", EventCallback.Factory.Create<string>(this, PasswordChanged));
        builder.AddComponentParameter(14, "OnPasswordValidityChanged", EventCallback.Factory.Create<bool>(this, PasswordValidityChanged));
        builder.CloseComponent();

        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "required-checkbox-container");
        builder.AddAttribute(17, ScopeAttribute);

        // Checkbox sequence bases are spaced ten apart because RenderCheckbox uses offsets up to
        // +7. The bases are 20, 30, 40 and 60.
        RenderCheckbox(builder, 20, TempoPrivacyPolicyId, TempoPrivacyPolicyDescriptionId, AcknowledgementText,
            TempoPrivacyPolicyText, TempoPrivacyPolicyLink, createAccountModel.HasAgreedToPrivacyPolicy);
        RenderCheckbox(builder, 30, TempoTermsId, TempoTermsDescriptionId, AcknowledgementText,
            TempoTermsText, TempoTermsLink, createAccountModel.HasAgreedToUserLicenseAgreement);
        RenderCheckbox(builder, 40, AgeConfirmationId, AgeConfirmationDescriptionId, AgeConfirmationText,
            null, null, createAccountModel.IsOver16);

        // Shows the requirement message that CheckFormValidityStatus sets or clears.
        if (!string.IsNullOrWhiteSpace(requiredCheckboxErrorText))
        {
            builder.OpenElement(50, "p");
            builder.AddAttribute(51, "class", "form-error-checkboxes");
            builder.AddAttribute(52, ScopeAttribute);
            builder.AddContent(53, requiredCheckboxErrorText);
            builder.CloseElement();
        }

        builder.CloseElement();

        builder.AddMarkupContent(54, $"<hr style=\"color:#FFFFFF66\" {ScopeAttribute}>");

        // The marketing checkbox sits outside the required container and never affects the button
        // state. It writes straight to RegistrationForm.MarketingOptIn, which OnInitialized
        // presets to true.
        RenderCheckbox(builder, 60, ReceiveMarketingId, ReceiveMarketingDescriptionId, ReceiveMarketingText,
            null, null, RegistrationForm.MarketingOptIn);
    }

    /// <summary>
    /// The link parameters are passed only when linkText is non-null. The checkbox id is captured
    /// in the callback so that CheckboxChanged knows which flag to update.
    /// </summary>
    private void RenderCheckbox(RenderTreeBuilder builder, int sequence, string id, string descriptionId,
        string labelText, string linkText, string linkUrl, bool isChecked)
    {
        builder.OpenComponent<InputCheckboxWithLink>(sequence);
        builder.AddComponentParameter(sequence + 1, "Id", id);
        builder.AddComponentParameter(sequence + 2, "DescriptionId", descriptionId);
        builder.AddComponentParameter(sequence + 3, "LabelText", labelText);
        if (linkText != null)
        {
            builder.AddComponentParameter(sequence + 4, "LinkText", linkText);
            builder.AddComponentParameter(sequence + 5, "LinkUrl", linkUrl);
        }
        builder.AddComponentParameter(sequence + 6, "Checked", isChecked);
        builder.AddComponentParameter(sequence + 7, "CheckedChanged",
            EventCallback.Factory.Create<bool>(this, changed => CheckboxChanged(changed, id)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Rendered inside the modal only after CheckEmailCollectionStep sets isCaptchaConsent. The
    /// component receives the current email, and its result arrives through
    /// OnRecaptchaTokenGenerated.
    /// </summary>
    private void RenderCaptcha(RenderTreeBuilder builder)
    {
        if (isCaptchaConsent)
        {
            builder.OpenComponent<ReCAPTCHA>(0);
            builder.AddComponentParameter(1, "OnTokenGenerated", EventCallback.Factory.Create<GenericHttpResponse>(this, OnRecaptchaTokenGenerated));
            builder.AddComponentParameter(2, "InputEmail", RegistrationForm.Email);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Reads the referral code before the first render and pre-checks marketing opt-in.
    /// </summary>
    protected override void OnInitialized()
    {
        base.OnInitialized();
        SetReferralCodeFromQuery();
        RegistrationForm.MarketingOptIn = true;
        userNameUtils = new(AuthService, validationCriteria);
    }

    /// <summary>
    /// Only stores the value and clears the last server error. Button state changes when
    /// UserNameValidityChanged arrives.
    /// </summary>
    private void UsernameChanged(string username)
    {
        registrationErrorText = null;
        RegistrationForm.Username = username;
    }

    private void UserNameValidityChanged(bool isValid)
    {
        isUserNameValid = isValid;
        CheckFormValidityStatus();
    }

    /// <summary>
    /// Like UsernameChanged, it leaves the button state to PasswordValidityChanged.
    /// </summary>
    private void PasswordChanged(string password)
    {
        registrationErrorText = null;
        RegistrationForm.Password = password;
    }

    private void PasswordValidityChanged(bool isValid)
    {
        isPasswordValid = isValid;
        CheckFormValidityStatus();
    }

    /// <summary>
    /// Stores the email and recomputes the button state. Validation messages are not shown here;
    /// they wait for "Continue".
    /// </summary>
    private void EmailChanged(string email)
    {
        RegistrationForm.Email = email;
        var emailValidation = EmailUtility.ValidateEmail(RegistrationForm.Email);
        isEmailValid = emailValidation.IsValid;
        CheckFormValidityStatus();
    }

    /// <summary>
    /// Routes the toggle to the flag that matches the captured id. An unknown id changes nothing
    /// but still triggers a recompute.
    /// </summary>
    private void CheckboxChanged(bool isChecked, string checkboxId)
    {
        switch (checkboxId)
        {
            case TempoPrivacyPolicyId:
                createAccountModel.HasAgreedToPrivacyPolicy = isChecked;
                break;
            case TempoTermsId:
                createAccountModel.HasAgreedToUserLicenseAgreement = isChecked;
                break;
            case AgeConfirmationId:
                createAccountModel.IsOver16 = isChecked;
                break;
            case ReceiveMarketingId:
                RegistrationForm.MarketingOptIn = isChecked;
                break;
        }

        CheckFormValidityStatus();
    }

    /// <summary>
    /// Sets isButtonDisabled for the current step and clears any previous server error. For
    /// example, in the second step with all three boxes checked, a valid username and an invalid
    /// password, the button is disabled and no checkbox message is shown.
    /// </summary>
    private void CheckFormValidityStatus()
    {
        registrationErrorText = null;
        switch (registrationCurrentStep)
        {
            case RegistrationStep.EmailCollection:
                isButtonDisabled = !isEmailValid;
                break;
            case RegistrationStep.SubmitRegistration:
                // handle checkboxes
                if (!createAccountModel.HasAgreedToPrivacyPolicy ||
                    !createAccountModel.HasAgreedToUserLicenseAgreement ||
                    !createAccountModel.IsOver16)
                {
                    // Breaking here skips the username and password checks, so the checkbox
                    // message takes priority over field validity.
                    isButtonDisabled = true;
                    requiredCheckboxErrorText = CheckboxRequirementText;
                    break;
                }

                // checkboxes pass so start checking username and password.
                isButtonDisabled = !isUserNameValid || !isPasswordValid;
                requiredCheckboxErrorText = null;
                break;
        }
    }

    /// <summary>
    /// Validates the email again at click time. On success it grants captcha consent and opens the
    /// modal; otherwise it lists the validation errors under the input.
    /// </summary>
    private void CheckEmailCollectionStep()
    {
        emailErrors.Clear();
        reCaptchaErrorText = null;
        var emailValidation = EmailUtility.ValidateEmail(RegistrationForm.Email);
        if (emailValidation.IsValid)
        {
            isCaptchaConsent = true;
            OpenCaptchaModal();
        }
        else
        {
            emailErrors.AddRange(emailValidation.Errors);
        }
    }

    /// <summary>
    /// The username and password comparison is ordinal and case-sensitive. "Alice" and "alice" pass
    /// this check, while identical strings stop the submission before any network call.
    /// </summary>
    private async Task SubmitRegistrationForm()
    {
        if (RegistrationForm.Username == RegistrationForm.Password)
        {
            registrationErrorText = "Account creation failed.  Username cannot match password.";
            return;
        }

        // The consent flags from createAccountModel are not part of the request. Only the form
        // fields and the referral code are sent.
        var request = new RegistrationRequest
        {
            Password = RegistrationForm.Password,
            Username = RegistrationForm.Username,
            Email = RegistrationForm.Email,
            MarketingOptIn = RegistrationForm.MarketingOptIn,
            ReferralCode = referralCode,
        };

        try
        {
            var registrationSuccess = await AuthService.RegisterAsync(request);

            if (registrationSuccess)
            {
                // The cast assumes the registered provider is AuthStateProvider. If it is not, the
                // exception is handled by the catch block below.
                authStateProvider = (AuthStateProvider)AuthStateProvider;
                // Awaited before navigating, so whatever the provider does on this call finishes
                // before the verify-email page loads.
                await authStateProvider.GetAuthenticationStateAsync();

                // Client-side navigation without a full reload, adding a history entry rather than
                // replacing the signup entry.
                NavManager.NavigateTo("/request-verify-email", false, false);
            }
            else
            {
                registrationErrorText = "Account creation failed.  Please try again later or contact support if this issue persists.";
            }
        }
        catch (Exception ex)
        {
            // The exception is logged, but the user sees only a generic message.
            Logger.LogError(ex, "Unable to register account");
            registrationErrorText = "Error submitting account registration.  Please try again later or contact support if this issue persists.";
        }
    }

    /// <summary>
    /// Sets the loading flag, recomputes validity, and acts only if the current step's rule passes.
    /// In the first step it opens the captcha modal; in the second step it awaits the registration
    /// call.
    /// </summary>
    private async Task AdvanceRegistrationStep()
    {
        isLoading = true;
        CheckFormValidityStatus();
        if (isButtonDisabled)
        {
            return;
        }

        switch (registrationCurrentStep)
        {
            case RegistrationStep.EmailCollection:
                CheckEmailCollectionStep();
                break;
            case RegistrationStep.SubmitRegistration:
                await SubmitRegistrationForm();
                break;
        }

        isLoading = false;
    }

    private void SetReferralCodeFromQuery()
    {
        // The query parameter "referral=abc" fails to parse and leaves referralCode null. A
        // repeated referral parameter also fails, because StringValues.ToString joins the values
        // with commas.
        if (QueryHelpers.ParseQuery(NavManager.ToAbsoluteUri(NavManager.Uri).Query).TryGetValue("referral", out var referral)
            && Guid.TryParse(referral.ToString(), out var parsedReferral))
        {
            referralCode = parsedReferral;
        }
    }

    /// <summary>
    /// Handles the result reported by the ReCAPTCHA component. Success moves the page to the second
    /// step; failure stores the message and stays on the email step. Either way, the modal is
    /// closed.
    /// </summary>
    private void OnRecaptchaTokenGenerated(GenericHttpResponse response)
    {
        isCaptchaSuccess = response.IsSuccessStatusCode;
        if (isCaptchaSuccess)
        {
            // Validated and is not a bot.
            SetRegistrationStep(RegistrationStep.SubmitRegistration);
        }
        else
        {
            reCaptchaErrorText = response.ErrorMessage;
            SetRegistrationStep(RegistrationStep.EmailCollection);
        }
        CloseCaptchaModal();
    }

    /// <summary>
    /// Recomputes the button state right after the step changes. On entering the second step with
    /// the boxes unchecked, the button is disabled and the checkbox message appears immediately.
    /// </summary>
    private void SetRegistrationStep(RegistrationStep step)
    {
        registrationCurrentStep = step;
        CheckFormValidityStatus();
    }

    /// <summary>
    /// Setting IsModalVisible to true makes the next render show the ModalWrapper, which hosts the
    /// captcha.
    /// </summary>
    private void OpenCaptchaModal()
    {
        IsModalVisible = true;
    }

    private void CloseCaptchaModal()
    {
        IsModalVisible = false;
    }
}
