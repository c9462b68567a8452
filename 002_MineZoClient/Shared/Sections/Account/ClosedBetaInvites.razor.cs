/*
 * Code-behind for a Razor component that shows the user's closed beta invite details and lets them
 * claim an access code. Typing updates the input and enables the claim button only for non-blank
 * codes within the shared length limits. Claiming runs the validator and then calls the account
 * service, turning the returned HTTP status into a success callback or an error message.
 * Parent-supplied parameters carry the invite data, and each parameter update clears the busy flag
 * and the error.
 */
using MineZo.Client.Interfaces;
using MineZo.Client.Utilities;
using MineZo.Shared.Models.Accounts;
using MineZo.Shared.Validation.BetaInvites;
using Microsoft.AspNetCore.Components;
using System.Net;

namespace MineZo.Client.Shared.Sections.Account
{
    public partial class ClosedBetaInvites
    {
        // Section Labels
        private const string Title = "CLOSED BETA INVITATIONS";
        private const string LoadingText = "Loading closed beta details...";
        private const string Instruction = "Send an invite code to a friend to give them access to The Bazaar closed beta.  Each invite code can only be claimed once.";
        private const string Description = "Once a code is redeemed, the user will be added to your invitee list below.";
        private const string UnverifiedMessage = "Your account email is not yet verified. Please verify your email to access closed beta invites.";
        private const string NoAvailableInvitesMessage = "You have no available closed beta invites to send out.  Closed beta invites can be obtained through founders pack purchases.";
        private const string BetaAccessConfirmed = "Closed Beta access confirmed ✔";
        private const string CSSFieldStyles = "flex: 1; margin-bottom:10px;";

        // Alternate Stats Results/s
        private const string AvailableInvitesText = "Available invites: ";
        private const string SentInvitesText = "Sent invites ";
        private const string CompletedInvitesText = "Completed invites ";
        private const string BetaInviteCodeInputLabel = "Closed Beta Access Code Claim";

        // Button texts
        private const string SendClaimBetaInviteButtonText = "Claim";
        private const string LoadingStateKeyInvite = "invite";
        private const string LoadingStateKeyCancel = "cancel";
        private const string LoadingStateKeyResend = "resend";
        private const string InviteCodeFieldText = "Invite Codes";

        // Button Animations visiblity
        private bool isClaimCodeButtonDisabled = true;
        private bool isClaimCodeButtonLoading = false;

        // claiming invite codes input
        private string inputBetaCodeToClaim = "";

        // error message for claiming codes
        private string? BetaInviteCodeClaimError;
        /// <summary>
        /// Created in OnInitialized from the criteria below; field initializers run first, so
        /// validationCriteria is already set when it is used.
        /// </summary>
        private BetaInviteUtils betaInviteUtils;
        private BetaInviteValidationCriteria validationCriteria = new BetaInviteValidationCriteria();


        /// <summary>
        /// Names longer than this are cut by TruncateName.
        /// </summary>
        private const int InvitedNameCharacterLimit = 18;

        protected override void OnInitialized()
        {
            base.OnInitialized();
            betaInviteUtils = new BetaInviteUtils(validationCriteria);
            isClaimCodeButtonLoading = false;
            BetaInviteCodeClaimError = null;
        }

        /// <summary>
        /// Runs whenever the parent passes parameters again, for example after the success callback
        /// makes the parent re-render. It clears any in-flight flag and stale error so the form
        /// starts fresh.
        /// </summary>
        protected override void OnParametersSet()
        {
            base.OnParametersSet();
            isClaimCodeButtonLoading = false;
            BetaInviteCodeClaimError = null;
        }


        [Parameter]
        public bool IsLoading { get; set; } = false;
        [Parameter]
        public GetBetaInvitesServiceResponse BetaInvites { get; set; } = default!;
        [Parameter]
        public bool AccountEmailIsVerified { get; set; } = default!;
        [Parameter]
        public int BetaInviteCodeClaimAttempts { get; set; }
        [Parameter]
        public EventCallback OnInviteCodeClaimSuccess { get; set; }


        /// <summary>
        /// Clears the error on every edit so an old message doesn't stay beside new input. The
        /// button is disabled for whitespace-only text and for lengths outside the min and max
        /// constraints. This is only a length check; content rules are applied later, in
        /// HandleSendBetaInviteClaim.
        /// </summary>
        private void InputCodeChanged(string inputInviteCode)
        {
            BetaInviteCodeClaimError = null;
            inputBetaCodeToClaim = inputInviteCode;
            if (string.IsNullOrWhiteSpace(inputBetaCodeToClaim))
            {
                isClaimCodeButtonDisabled = true;
                return;
            }
            if (inputBetaCodeToClaim.Length < BetaInviteValidationConstraints.BetaInviteCodeMinLength || inputBetaCodeToClaim.Length > BetaInviteValidationConstraints.BetaInviteCodeMaxLength)
            {
                isClaimCodeButtonDisabled = true;
                return;
            }
            isClaimCodeButtonDisabled = false;
        }

        private async void HandleSendBetaInviteClaim()
        {
            // Stops a second click from sending a duplicate request while the first one is still
            // running.
            if (isClaimCodeButtonLoading) { return; }

            isClaimCodeButtonLoading = true;
            BetaInviteCodeClaimError = null;

            // validate input text
            if (string.IsNullOrWhiteSpace(inputBetaCodeToClaim))
            {
                BetaInviteCodeClaimError = "Code cannot be empty";
                isClaimCodeButtonLoading = false;
                return;
            }

            // Applies the full validation criteria beyond length, so an invalid code gets its
            // message without any server call.
            var validateInviteCode = betaInviteUtils.ValidateInviteCode(inputBetaCodeToClaim);

            if ( validateInviteCode.IsValid == false )
            {
                BetaInviteCodeClaimError = validateInviteCode.ErrorMessage;
                isClaimCodeButtonLoading = false;
                return;
            }
            

    		// The service result is converted to an integer so the ranges below can be compared
    		// numerically.
    		int statusCode = (int)await AccountService.ProcessBetaInviteAsync(new ProcessInviteRequest { InviteId = inputBetaCodeToClaim });

            if (statusCode >= 200 && statusCode < 300)
            {
                // Success is left to the parent through this callback. No local message is set
                // here.
                await OnInviteCodeClaimSuccess.InvokeAsync();
                isClaimCodeButtonLoading = false;
            }
            else
            {
                // 422 is checked before the general 4xx range. Without that order, a 422 would get
                // the 'unable to be redeemed' text instead of the 'try again later' text. A 404
                // falls through to that 4xx message, and a 503 gets the server-error message.
                if (statusCode == (int)HttpStatusCode.UnprocessableEntity)
                {
                    BetaInviteCodeClaimError = "Unable to process code.  Please try again later.";
                }
                else if (statusCode >= 400 && statusCode < 500)
                {
                    BetaInviteCodeClaimError = "The code entered is unable to be redeemed. It may be invalid or already claimed.";
                }
                else if (statusCode >= 500 && statusCode < 600)
                {
                    BetaInviteCodeClaimError = "Error processing code. Please try again later.";
                }
                else
                {
                    BetaInviteCodeClaimError = "An unexpected error occurred. Please try again.";
                }
                isClaimCodeButtonLoading = false;
                // Needed because the method resumes after an await. Without it, the error message
                // and the re-enabled button might not render.
                StateHasChanged();
            }
        }

        /// <summary>
        /// An 18-character name is returned unchanged. A 20-character name becomes its first 18
        /// characters plus "...", 21 characters in total.
        /// </summary>
        private string TruncateName(string name)
            => name.Length <= InvitedNameCharacterLimit ? name : name.Substring(0, InvitedNameCharacterLimit) + "...";
    }
}
