/*
 * Code-behind for a modal video embed whose visibility is a two-way parameter pair, IsModalVisible
 * with IsModalVisibleChanged.
 */
using Microsoft.AspNetCore.Components;

namespace MineZo.Client.Shared.Components;

public partial class YouTubeEmbed : ComponentBase
{
    #region Parameters

    [Parameter]
    public bool IsModalVisible { get; set; } = default!;

    [Parameter]
    public bool NoBorder { get; set; } = default!;

    [Parameter]
    public EventCallback<bool> IsModalVisibleChanged { get; set; }

    [Parameter]
    public string BgColor { get; set; } = "var(--brown-300)";

    [Parameter]
    public string BorderColor { get; set; } = "var(--brown-700)";

    [Parameter]
    public string CSSEmbedContainerStyles { get; set; } = "";

    [Parameter]
    public string CSSVideoFrameStyles { get; set; } = "";

    [Parameter]
    public string Id { get; set; } = "";

    [Parameter]
    public string Title { get; set; } = "";

    [Parameter]
    public string URL { get; set; } = "";

    #endregion

    #region Properties

    /// <summary>
    /// Yields URL only while the modal is visible and an empty string otherwise, with ?? also
    /// turning a null URL into an empty string.
    /// </summary>
    private string srcString => (IsModalVisible ? URL : "") ?? "";

    #endregion

    private void CloseModal()
    {
        IsModalVisible = false;
        // Reports the new value to the parent so its bound field updates; the call is not awaited.
        IsModalVisibleChanged.InvokeAsync(IsModalVisible);
    }
}
