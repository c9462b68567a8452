using Microsoft.AspNetCore.Components;

namespace MineZo.Client.Shared.Components;

/// <example>
/// <ModalWrapper 
///     Title="Modal Title"
///     IsModalVisible="@IsModalVisible"
///     IsModalVisibleChanged="ModalDidChange">
///   <ChildContent>
///     <p style="color: white">This is the content in the modal wrapper component.</p>
///   </ChildContent>
/// </ModalWrapper>
/// </example>
public partial class ModalWrapper
{
    [Parameter]
    public RenderFragment ChildContent { get; set; }

    // Title string for modal head element text.
    [Parameter]
    public string Title { get; set; }

    // Footer text string for modal footer element.
    [Parameter]
    public string FooterText { get; set; }

    // CSS string to change the backdrop color of the modal.
    [Parameter]
    public string BackdropColor { get; set; } = "#000a";

    // CSS string to change the entire content container from its default value.
    [Parameter]
    public string CSSContentStyles { get; set; } = "";

    // CSS string to change the header from its default value.
    [Parameter]
    public string CSSHeaderStyles { get; set; } = "";

    // CSS string to change the close button from its default value.
    [Parameter]
    public string CSSCloseButtonStyles { get; set; } = "";

    // CSS string to change the body of the modal from its default value.
    [Parameter]
    public string CSSBodyStyles { get; set; } = "";
    // CSS string to change the footer of the modal from its default value.
    [Parameter]
    public string CSSFooterStyles { get; set; } = "";

    // Set to `true` if you want the modal to render/display.
    [Parameter]
    public bool IsModalVisible { get; set; }

    // Set to `true` if you want no header element. You will need to create a custom component to render in as the content `<ChildContent>...</ChildContent>` if this option is used
    [Parameter]
    public bool NoHeader { get; set; }

    // Set to `true` if you want no footer element.
    [Parameter]
    public bool NoFooter { get; set; }

    // Re-render notification for when the visibility of the modal changes.
    [Parameter]
    public EventCallback<bool> IsModalVisibleChanged { get; set; }

    /// <summary>
    /// Used to control the <see href="https://www.w3schools.com/cssref/pr_class_display.php">Display Property</see> of the modal to prevent invisible click events from blocking entire viewport.
    /// </summary>
    /// <remarks>
    /// Will assign <see langword="none"/> if <see cref="FirstRender"/> or <see cref="IsModalVisible"/> is <see langword="false"/>.
    /// </remarks>
    public string ParentStyle => $"display: {(FirstRender || !IsModalVisible ? "none" : "flex")};";

    /// <summary>
    /// The element stays in the DOM while hidden so the fade classes can animate both ways.
    /// </summary>
    private string ModalClass => $"modal-wrapper {(IsModalVisible ? "fadeIn" : "fadeOut")}";
    
    private string ModalBGClass => $"modal-bg-wrapper {(IsModalVisible ? "fadeIn" : "fadeOut")}";
    
    /// <summary>
    /// While hidden, pointer-events are off so the transparent layers do not swallow clicks.
    /// </summary>
    private string ModalStyle => $"pointer-events: {(IsModalVisible ? "unset" : "none")};";

    private string ModalBgStyle => $"background-color: {BackdropColor}; pointer-events: {(IsModalVisible ? "unset" : "none")};";

    /// <summary>
    /// Stays true until after the first render, which keeps the wrapper at display: none on load.
    /// </summary>
    public bool FirstRender { get; set; } = true;

    protected override void OnAfterRender(bool firstRender)
    {
        if (firstRender)
        {
            FirstRender = false;
            // The first render always produces display: none. A modal that starts visible needs a
            // second render to switch to flex.
            if (IsModalVisible) StateHasChanged();
        }
    }

    private void CloseModal()
    {
        IsModalVisible = false;
        // Lets a parent bound through IsModalVisibleChanged see the close. The returned task is
        // not awaited.
        IsModalVisibleChanged.InvokeAsync(IsModalVisible);
    }
}
