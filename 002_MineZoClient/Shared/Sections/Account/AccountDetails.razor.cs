/*
 * Backs an account details section: the parent supplies a loading flag, a username and a
 * password-update callback. Private flags drive a show/hide password toggle and a collapsible
 * password-update section whose button label changes along with it.
 */
using MineZo.Client.Interfaces;
using Microsoft.AspNetCore.Components;

namespace MineZo.Client.Shared.Sections.Account;

public partial class AccountDetails
{
    private const string ACCOUNT = "ACCOUNT DETAILS";
    private const string LoadingText = "Loading account details...";
    private const string UserNameInputLabelText = "Username";
    private const string UpdatePasswordButtonText = "Update Password";

    [Parameter]
    public bool IsLoading { get; set; }

    [Parameter]
    public string UserName { get; set; }

    [Parameter]
    public EventCallback OnUpdatePassword { get; set; }

    [Inject]
    private IAccountService AccountService { get; set; }

    private bool showPassword { get; set; }

    private bool isPasswordValid = true;
        
    private bool isUpdatePasswordSectionVisible;

    private List<string> passwordErrors = new List<string>();

    private string passwordSectionToggleText = "Update Password";

    /// <summary>
    /// Both this and iconClass follow showPassword, so a single toggle switches the field between
    /// masked and plain text and swaps its icon; true gives "text" with "fa fa-eye".
    /// </summary>
    private string inputType => showPassword ? "text" : "password";

    private string iconClass => showPassword ? "fa fa-eye" : "fas fa-eye-slash";

    private void TogglePasswordVisibility()
    {
        showPassword = !showPassword;
    }

    private void ShowPasswordSection()
    {
        isUpdatePasswordSectionVisible = true;
        passwordSectionToggleText = "Hide Password Section";
    }
        
    /// <summary>
    /// Visibility and label always change together; after hiding, the label reads "Show Password
    /// Section" rather than the initial "Update Password".
    /// </summary>
    private void HidePasswordSection()
    {
        isUpdatePasswordSectionVisible = false;
        passwordSectionToggleText = "Show Password Section";
    }
}
