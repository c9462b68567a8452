/*
 * Parameters of a call-to-action button, all set by its parent: the label, a button type
 * defaulting to "button", an optional title, inline styles for the button and its container,
 * loading and disabled flags, and the click callback.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace MineZo.Client.Shared.Elements;

public partial class CtaButton
{
    [Parameter]
    public string ButtonText { get; set; } = "";

    [Parameter]
    public string ButtonType { get; set; } = "button";

    [Parameter]
    public string? ButtonTitleText { get; set; }

    [Parameter]
    public string? ButtonCssStyle { get; set; }

    [Parameter]
    public string? ContainerCssStyle { get; set; }

    [Parameter]
    public bool isLoading { get; set; }

    [Parameter]
    public bool isDisabled { get; set; }

    [Parameter]
    public EventCallback<MouseEventArgs> OnButtonClick { get; set; }
}
