/*
 * Wraps an InputTextField for a username and reports each typed value to the parent at once. It
 * validates the value after typing pauses for 400 ms and shows the result message below the field.
 * Validation clears the previous state, rejects null or whitespace input locally, and otherwise
 * asks a UserNameUtils built over IAuthService. Each outcome is pushed to the parent through
 * OnUserNameValidityChanged. A single CancellationTokenSource is replaced on every keystroke so
 * only the latest pending delay survives, and Dispose cancels it.
 */
using MineZo.Client.Interfaces;
using MineZo.Client.Shared.Elements;
using MineZo.Client.Utilities;
using MineZo.Shared.Validation.UserName;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

namespace MineZo.Client.Shared.Components;

public class InputTextUserName : ComponentBase, IDisposable
{
    [Inject]
    private ILogger<InputTextUserName> Logger { get; set; } = default!;

    [Inject]
    private IJSRuntime JSRuntime { get; set; } = default!;

    [Inject]
    private IAuthService AuthService { get; set; } = default!;

    [Parameter]
    public string? ContainerId { get; set; }

    [Parameter]
    public string? ContainerCssClass { get; set; }

    [Parameter]
    public string? ContainerCssStyle { get; set; }

    [Parameter]
    public string LabelText { get; set; } = "Username";

    [Parameter]
    public string? InputBindValue { get; set; }

    [Parameter]
    public EventCallback<bool> OnUserNameValidityChanged { get; set; }

    [Parameter]
    public EventCallback<string> OnUserNameChanged { get; set; }

    private UserNameValidationCriteria validationCriteria = new UserNameValidationCriteria();
    private UserNameUtils userNameUtils;

    private bool isUserNameValid;

    private string UserNameValidationErrorMessage = string.Empty;

    private const int DebounceDelayMs = 400;
    private const string ClassInvalid = "username-validation-criteria-invalid";
    private const string ClassValid = "username-validation-criteria-valid";

    private CancellationTokenSource _debounceToken;

    protected override async Task OnInitializedAsync()
    {
        // Validating once at start means an empty initial value shows the empty-username message
        // at once and reports invalid to the parent.
        userNameUtils = new UserNameUtils(AuthService, validationCriteria);
        await ValidateInputUserNameAsync();
    }

    private async Task OnInputChanged(string value)
    {
        // The parent gets the raw value before the debounce, so it stays current even while
        // validation is pending or after it is cancelled.
        InputBindValue = value;
        await OnUserNameChanged.InvokeAsync(InputBindValue);
        await DebounceAndValidate();
    }

    private async Task DebounceAndValidate()
    {
        // For example, typing a and then ab within 400 ms cancels the first delay; that first call
        // ends in the catch below, and only ab gets validated.
        _debounceToken?.Cancel();
        _debounceToken?.Dispose();
        _debounceToken = new CancellationTokenSource();

        try
        {
            await Task.Delay(DebounceDelayMs, _debounceToken.Token);
            await ValidateInputUserNameAsync();
        }
        catch (TaskCanceledException e)
        {
            // Cancellation is the expected outcome for every superseded keystroke, so it is logged
            // at debug level only.
            Logger.LogDebug(e, "Task canceled, which should be fine.");
        }
    }

    private async Task ValidateInputUserNameAsync()
    {
        UserNameValidationErrorMessage = string.Empty;
        // Resetting first means an empty or failed check never leaves an earlier valid result on
        // screen.
        isUserNameValid = false;
        if (String.IsNullOrWhiteSpace(InputBindValue))
        {
            UserNameValidationErrorMessage = "Username cannot be empty";
            await NotifyUserNameValidityChanged(isUserNameValid);
            return;
        }

        (isUserNameValid, UserNameValidationErrorMessage) = await userNameUtils.ValidateIdentityUserNameAsync(InputBindValue);
        await NotifyUserNameValidityChanged(isUserNameValid);
    }

    private async Task NotifyUserNameValidityChanged(bool isValid)
    {
        await OnUserNameValidityChanged.InvokeAsync(isValid);
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        int __seq = 0;
        __builder.OpenElement(__seq++, "div");
        // OnInputChanged is an EventCallback bound to this component, so Blazor re-renders once
        // its awaited validation finishes, which updates the message and its class.
        __builder.OpenComponent<InputTextField>(__seq++);
        __builder.AddComponentParameter(__seq++, "ContainerId", ContainerId);
        __builder.AddComponentParameter(__seq++, "ContainerCssClass", ContainerCssClass);
        __builder.AddComponentParameter(__seq++, "ContainerCssStyle", ContainerCssStyle);
        __builder.AddComponentParameter(__seq++, "LabelText", LabelText);
        __builder.AddComponentParameter(__seq++, "InputBindValue", InputBindValue);
        __builder.AddComponentParameter(__seq++, "OnInputValueChanged",
            EventCallback.Factory.Create<string>(this, OnInputChanged));
        __builder.CloseComponent();
        __builder.AddMarkupContent(__seq++, "\r\n    ");
        __builder.OpenElement(__seq++, "div");
        __builder.AddAttribute(__seq++, "class", "username-validation-criteria-container");
        __builder.OpenElement(__seq++, "p");
        // The message paragraph switches between the valid and invalid style classes according to
        // isUserNameValid.
        __builder.AddAttribute(__seq++, "class", isUserNameValid ? ClassValid : ClassInvalid);
        __builder.AddContent(__seq++, UserNameValidationErrorMessage);
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }

    /// <summary>
    /// Cancelling the pending delay stops a validation and a parent notification from running after
    /// the component is removed.
    /// </summary>
    public void Dispose()
    {
        _debounceToken?.Cancel();
        _debounceToken?.Dispose();
    }
}
