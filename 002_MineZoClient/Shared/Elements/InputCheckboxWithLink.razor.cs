/*
 * Code-behind for a labelled checkbox with an optional link. It uses the Checked and
 * CheckedChanged pair, so a parent can bind it two-way.
 */
using Microsoft.AspNetCore.Components;

namespace MineZo.Client.Shared.Elements;

public partial class InputCheckboxWithLink
{
    [Parameter]
    public string Id { get; set; } = "";

    [Parameter]
    public string DescriptionId { get; set; } = "";

    [Parameter]
    public string LabelText { get; set; } = "";

    [Parameter]
    public string? LinkText { get; set; }

    [Parameter]
    public string? LinkUrl { get; set; }

    [Parameter]
    public bool Checked { get; set; }

    [Parameter]
    public EventCallback<bool> CheckedChanged { get; set; }

    private async Task OnChange(ChangeEventArgs e)
    {
        // Only a boolean true checks the box. Null or any other value, even the string "true",
        // leaves it unchecked, and the parent is then told the new state.
        Checked = e.Value is true;
        await CheckedChanged.InvokeAsync(Checked);
    }
}
