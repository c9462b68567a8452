/*
 * The one parameter of a copy-text component: its text value, which may be null.
 */
using Microsoft.AspNetCore.Components;

namespace MineZo.Client.Shared.Components;

public partial class CopyTextComponent
{
    [Parameter]
    public string? TextBoxValue { get; set; }
}
