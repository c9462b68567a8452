/*
 * Code-behind for the update-password screen. The two field handlers store the typed passwords and
 * clear any earlier error. UpdatePasswordAsync sends both passwords to the auth service and turns
 * its boolean result into isPasswordUpdated and errorText. isLoading is set before that call and
 * cleared after it returns.
 */
using MineZo.Client.Interfaces;
using MineZo.Shared.Models.Auth;
using Microsoft.AspNetCore.Components;

namespace MineZo.Client.Shared.Sections.Account;

public partial class UpdatePasswordScreen
{
    private const string Title = "UPDATE PASSWORD";
    private const string CurrentPasswordLabelText = "Current password";
    private const string NewPasswordLabelText = "New password";
    private const string UpdateButtonText = "Update Password";
    private const string SuccessText = "Your password has been updated.";
    private const string FailureText = "Unable to update password. Please check your current password and try again.";
    private const string ReturnText = "Return to account";

    [Inject]
    private IAuthService AuthService { get; set; } = default!;

    [Parameter]
    public bool IsUpdatePasswordScreenOpen { get; set; }

    [Parameter]
    public EventCallback OnReturnToAccountPage { get; set; }

    private string currentPassword = "";
    private string newPassword = "";
    private bool isNewPasswordValid;
    private bool isLoading;
    private bool isPasswordUpdated;
    private string? errorText;

    private void CurrentPasswordChanged(string password)
    {
        currentPassword = password;
        // Editing either field clears errorText, so the failure message goes away as soon as the
        // user retypes.
        errorText = null;
    }

    private void NewPasswordChanged(string password)
    {
        newPassword = password;
        errorText = null;
    }

    private void NewPasswordValidityChanged(bool isValid)
    {
        isNewPasswordValid = isValid;
    }

    private async Task UpdatePasswordAsync()
    {
        isLoading = true;
        isPasswordUpdated = await AuthService.UpdateAccountPasswordAsync(new UpdatePasswordRequest
        {
            OldPassword = currentPassword,
            NewPassword = newPassword
        });
        // A false result shows FailureText and a true one clears it. isPasswordUpdated keeps the
        // same result for the markup.
        errorText = isPasswordUpdated ? null : FailureText;
        isLoading = false;
    }
}
