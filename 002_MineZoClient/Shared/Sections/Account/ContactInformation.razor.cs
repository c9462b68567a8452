/*
 * Code-behind for the contact section, which shows the account details and email-verification
 * state passed in by the parent. Editing toggles a save button whose slide-in or slide-out class
 * follows a single flag. RequestVerifyEmail checks the current authentication state, asks the
 * account service to send a confirmation email, and navigates according to the result.
 */
using MineZo.Client.Authentication;
using MineZo.Client.Interfaces;
using MineZo.Shared.Models.Accounts;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using System.Security.Claims;

namespace MineZo.Client.Shared.Sections.Account
{
    public partial class ContactInformation
    {
        private const string ContactText = "CONTACT INFORMATION";
        private const string LoadingText = "Loading contact info...";
        private const string UnverifiedEmailText = "Your email is currently unverified.";
        private const string EmailInputLabelText = "Email address";

        private bool isSaveContactButtonVisible = false;
        private string saveButtonText = "Save";
        private AuthStateProvider authStateProvider = default!;

        [Parameter]
        public MineZo.Shared.Models.Accounts.AccountDetails AccountInfo { get; set; } = default!;
        [Parameter]
        public bool AccountEmailIsVerified { get; set; } = default!;
        [Parameter]
        public bool IsLoading { get; set; } = false;

        /// <summary>
        /// DisplaySaveContactButton sets the flag to true, which gives "slide-in".
        /// SaveContactInformation resets it, which gives "slide-out", so the button animates away.
        /// </summary>
        private string slideClass => isSaveContactButtonVisible ? "slide-in" : "slide-out";
        private string AccessToken { get; set; } = default!;

        private void DisplaySaveContactButton()
        {
            isSaveContactButtonVisible = true;
        }

        private void SaveContactInformation()
        {
            isSaveContactButtonVisible = false;
        }

        private async Task RequestVerifyEmail()
        {
            // Casts the injected provider to the concrete AuthStateProvider type. An
            // InvalidCastException is thrown if it is registered as another type.
            authStateProvider = (AuthStateProvider)AuthStateProvider;
            var authState = await authStateProvider.GetAuthenticationStateAsync();
            var user = authState.User;
            // Unauthenticated users go to login before any service call is made.
            if (user.Identity == null || !user.Identity.IsAuthenticated)
            {
                NavManager.NavigateTo("/login", forceLoad: false);
                return;
            }

            // Stays false if the call throws, so a failed request takes the same login redirect as
            // a false result.
            var isVerifyEmailRequested = false;
            try
            {
                isVerifyEmailRequested = await AccountService.SendConfirmEmailAddressAsync();
            }
            catch (Exception e)
            {
                Console.WriteLine($"Could not request verify email: {e}");
            }
            if (isVerifyEmailRequested == true)
            {
                NavManager.NavigateTo("/request-verify-email", forceLoad: false);
            }
            else
            {
                NavManager.NavigateTo("/login", forceLoad: false);
            }
        }
    }
}
