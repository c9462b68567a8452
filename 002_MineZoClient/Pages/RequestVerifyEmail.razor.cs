/*
 * Renders the verification reminder page and lets the visitor request a new verification email.
 * The resend button runs HandleResendVerification, which sets isLoading so the next render swaps
 * the button for a spinner. It then reads the current authentication state and either sends
 * signed-out visitors to the login page or asks the account service to send the email. Errors from
 * the account service are only logged. isLoading is cleared afterwards, so the button comes back.
 */
using MineZo.Client.Authentication;
using MineZo.Client.Interfaces;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;

namespace MineZo.Client.Pages;

/// <summary>
/// Reachable without signing in. The resend handler decides what to do based on whether the visitor
/// is authenticated.
/// </summary>
[AllowAnonymous, Route("/request-verify-email")]
public class RequestVerifyEmail : ComponentBase
{
	private const string Title = "Verify Your Account";
	private const string Subtitle = "One last step!";
	private const string Description = "To complete account setup, please ";
	private const string DescriptionBold = "verify your email address.";
	private const string Instruction = "Check your email address for a verification email, and click the link inside.  Your verification email will expire in 1 hour.";
	private const string ResendText = "Didn't get the verification email?";
	private const string ResendLinkText = "Resend Verification";

	[Inject] private NavigationManager NavManager { get; set; } = default!;
	[Inject] private AuthenticationStateProvider AuthStateProvider { get; set; } = default!;
	[Inject] private ILogger<RequestVerifyEmail> Logger { get; set; } = default!;
	[Inject] private IAuthService AuthService { get; set; } = default!;
	[Inject] private IAccountService AccountService { get; set; } = default!;

	/// <summary>
	/// Acts as both the spinner switch and a guard against a second resend while one is still
	/// running.
	/// </summary>
	private bool isLoading;
	private bool isResendConfirmEmailSuccess;
	private AuthStateProvider? authStateProvider;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "req-verify-email-container");
		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "req-verify-email-wrapper");

		builder.OpenElement(4, "p");
		builder.AddAttribute(5, "class", "subtitle");
		builder.AddContent(6, Subtitle);
		builder.CloseElement();

		builder.OpenElement(7, "h1");
		builder.AddContent(8, Title);
		builder.CloseElement();

		builder.OpenElement(9, "p");
		builder.AddContent(10, Description);
		builder.AddContent(11, " ");
		builder.OpenElement(12, "strong");
		builder.AddContent(13, DescriptionBold);
		builder.CloseElement();
		builder.CloseElement();

		builder.OpenElement(14, "p");
		builder.AddContent(15, Instruction);
		builder.CloseElement();

		// While a resend is in progress, the resend prompt and button are replaced by a small
		// spinner.
		if (isLoading)
		{
			builder.AddMarkupContent(16, "<div class=\"req-verify-email-lower\"><div class=\"spinner-border spinner-border-sm\" role=\"status\" aria-hidden=\"true\"></div></div>");
		}
		else
		{
			builder.OpenElement(17, "div");
			builder.AddAttribute(18, "class", "req-verify-email-lower");
			builder.OpenElement(19, "p");
			builder.AddContent(20, ResendText);
			builder.CloseElement();
			builder.OpenElement(21, "button");
			// Blazor re-renders the component when the handler's task first yields and again when
			// it completes. That is what shows and then hides the spinner.
			builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleResendVerification));
			builder.AddContent(23, ResendLinkText);
			builder.CloseElement();
			builder.CloseElement();
		}

		builder.CloseElement();
		builder.CloseElement();
	}

	protected override void OnInitialized()
	{
		isLoading = false;
	}

	private async Task HandleResendVerification()
	{
		// Ignores clicks that arrive before the previous request has finished.
		if (isLoading) return;
		isLoading = true;
		// The injected provider must be this project's AuthStateProvider type. Any other
		// registration makes this cast throw.
		authStateProvider = (AuthStateProvider)AuthStateProvider;
		var state = await authStateProvider.GetAuthenticationStateAsync();
		var user = state.User;

		// A missing identity or a signed-out user goes to login instead of calling the account
		// service.
		if (user.Identity == null || user.Identity.IsAuthenticated == false)
		{
			NavigateToLogin();
		}
		else
		{
			await ResendEmailVerification();
		}

		isLoading = false;
	}

	private async Task ResendEmailVerification()
	{
		// Reset first, so a thrown exception leaves the result false instead of an earlier value.
		isResendConfirmEmailSuccess = false;
		try
		{
			isResendConfirmEmailSuccess = await AccountService.SendConfirmEmailAddressAsync();
		}
		catch (Exception e)
		{
			Logger.LogError(e, "Unable to resend email verification");
		}
	}

	private void NavigateToLogin()
	{
		// Client-side navigation without a full page reload. It adds a history entry rather than
		// replacing the current one.
		NavManager.NavigateTo("/login", false, false);
	}
}
