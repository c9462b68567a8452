/*
 * Wraps child content in a container div and, unless NoBorder is set, first draws a bordered layer
 * holding four corner divs. The colour parameters feed inline styles, so each instance can
 * recolour its border and corners. The sb-* class names leave shape and placement to stylesheet
 * rules.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared.Graphics;

public class ScoopedBorder : ComponentBase
{
    [Parameter] public bool NoBorder { get; set; } = false;

    [Parameter] public String BgColor { get; set; } = "var(--brown-300)";

    [Parameter] public String BorderColor { get; set; } = "var(--brown-700)";
    [Parameter] public String CSSBorderContainerStyles { get; set; } = "";

    [Parameter] public RenderFragment ChildContent { get; set; }

    private static readonly string[] CornerIds =
    {
        "sb-top-left-corner",
        "sb-top-right-corner",
        "sb-bottom-left-corner",
        "sb-bottom-right-corner"
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "sb-main-container");
        builder.AddAttribute(2, "style", CSSBorderContainerStyles);
        if (!NoBorder)
        {
            // Corners get both colours. With the defaults this yields "border-color:
            // var(--brown-700); background-color: var(--brown-300)".
            string cornerStyle = "border-color: " + BorderColor + "; background-color: " + BgColor;
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "sb-scooped-border");
            builder.AddAttribute(5, "style", "border-color: " + BorderColor + ";");
            for (int i = 0; i < CornerIds.Length; i++)
            {
                // Whitespace goes only between corners, so four corners get three separators.
                if (i > 0)
                {
                    builder.AddMarkupContent(6, "\r\n        ");
                }
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "id", CornerIds[i]);
                builder.AddAttribute(9, "class", "sb-corner");
                builder.AddAttribute(10, "style", cornerStyle);
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        // Child content sits after the border layer inside the outer div, and it renders whether
        // or not NoBorder is set.
        builder.AddContent(11, ChildContent);
        builder.CloseElement();
    }
}
