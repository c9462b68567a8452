/*
 * Code-behind for a text input that can be read-only, masked, auto-focused or copyable. Each
 * keystroke updates InputBindValue and forwards the text to the parent through
 * OnInputValueChanged. The copy action hands the current value to the injected clipboard service
 * and records whether it succeeded.
 */
using MineZo.Client.Services;
using Microsoft.AspNetCore.Components;

namespace MineZo.Client.Shared.Elements;

public partial class InputTextField
{
    [Inject]
    private ClipboardService ClipboardService { get; set; } = default!;

    [Parameter]
    public string? InputBindValue { get; set; }

    [Parameter]
    public EventCallback<string> OnInputValueChanged { get; set; }

    [Parameter]
    public string? LabelText { get; set; }

    [Parameter]
    public string? ContainerId { get; set; }

    [Parameter]
    public string? ContainerCssClass { get; set; }

    [Parameter]
    public string? ContainerCssStyle { get; set; }

    [Parameter]
    public bool IsReadOnly { get; set; }

    [Parameter]
    public bool IsPasswordField { get; set; }

    [Parameter]
    public bool IsCopyToClipboard { get; set; }

    [Parameter]
    public bool IsAutoFocus { get; set; }

    private bool showPassword;
    private bool isCopied;

    /// <summary>
    /// The input id is the container id plus "-input", so "email" gives "email-input"; with no
    /// container id the input has no id.
    /// </summary>
    private string? InputId => ContainerId == null ? null : ContainerId + "-input";

    private async Task OnInput(ChangeEventArgs e)
    {
        // A null event value becomes "", so the parent never receives null.
        InputBindValue = e.Value?.ToString() ?? "";
        await OnInputValueChanged.InvokeAsync(InputBindValue);
    }

    private async Task CopyToClipboard()
    {
        isCopied = await ClipboardService.CopyToClipboard(InputBindValue ?? "");
    }
}
