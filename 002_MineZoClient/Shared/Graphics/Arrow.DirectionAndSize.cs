/*
 * Part of the Arrow component that holds its parameters and enums. On initialization it stores the
 * result of GetArrowDirection in the direction field. OnInitialized runs once per component
 * instance, so a later change to Direction does not update that field.
 */
using Microsoft.AspNetCore.Components;

namespace MineZo.Client.Shared.Graphics;

public partial class Arrow : ComponentBase
{
    private string direction;

    [Parameter]
    public ArrowDirection Direction { get; set; }

    [Parameter]
    public ArrowSize Size { get; set; }

    [Parameter]
    public string Width { get; set; }

    [Parameter]
    public string Height { get; set; }

    [Parameter]
    public bool GlowOnHover { get; set; }

    protected override void OnInitialized()
    {
        direction = GetArrowDirection();
    }

    /// <summary>
    /// Returns "0 0 24 24" for every enum value, and for any value outside the enum.
    /// </summary>
    private string GetArrowDirection()
    {
        switch (Direction)
        {
            case ArrowDirection.Up:
                return "0 0 24 24";
            case ArrowDirection.Right:
                return "0 0 24 24";
            case ArrowDirection.Down:
                return "0 0 24 24";
            case ArrowDirection.Left:
                return "0 0 24 24";
            default:
                return "0 0 24 24";
        }
    }
}

public enum ArrowDirection
{
    Up,
    Right,
    Down,
    Left
}

public enum ArrowSize
{
    Small,
    Large,
}
