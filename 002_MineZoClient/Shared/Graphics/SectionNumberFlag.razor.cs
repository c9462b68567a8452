/*
 * Draws a flag shape with a text label, as an inline SVG. The svg sets no width or height, so its
 * size comes from CSSStyles or the surrounding layout. The label's position and its whole inline
 * style are parameters, which lets callers move and restyle the text without touching the shape.
 * FillColor applies only to the flag polygon.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared.Graphics;
//-------------------------------------------------------------------
/// <summary>
/// SectionNumberFlag svg that shows a number on a colored flag.
/// </summary>
public class SectionNumberFlag : ComponentBase
{
    [Parameter]
    public string DisplayNumber { get; set; } = "01";
    [Parameter]
    public string FillColor { get; set; } = "var(--bazaar-orange)";
    [Parameter]
    public string TextColor { get; set; } = "var(--brown-300)";
    [Parameter]
    public string TextTransform { get; set; } = "matrix(1 0 0 1 24 8.3)";
    [Parameter]
    public string CSSStyles { get; set; } = "overflow: visible;";
    [Parameter]
    public string CSSStylesText { get; set; } = "fill: var(--brown-300); font-family: 'SudWebRegular', Helvetica, sans-serif; font-size: 6px;";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "svg");
        builder.AddAttribute(1, "version", "1.1");
        builder.AddAttribute(2, "xmlns", "http://www.w3.org/2000/svg");
        builder.AddAttribute(3, "xmlnsXlink", "http://www.w3.org/1999/xlink");
        builder.AddAttribute(4, "x", "0px");
        builder.AddAttribute(5, "y", "0px");
        builder.AddAttribute(6, "viewBox", "0 0 38.7 12.7");
        builder.AddAttribute(7, "xmlSpace", "preserve");
        // The default overflow: visible lets anything drawn outside the 38.7 by 12.7 viewBox still
        // show, such as a label that is wider than the flag.
        builder.AddAttribute(8, "style", CSSStyles);
        builder.OpenElement(9, "polygon");
        builder.AddAttribute(10, "fill", FillColor);
        // The points are the viewBox rectangle with the right edge pushed in to a point at (33.8,
        // 6.4), about halfway down the 12.7-unit height. This forms a swallowtail notch.
        builder.AddAttribute(11, "points", "38.7,12.7 0,12.7 0,0 38.7,0 33.8,6.4 ");
        builder.CloseElement();
        builder.AddMarkupContent(12, "\r\n  ");
        builder.OpenElement(13, "g");
        builder.OpenElement(14, "text");
        // The default translation (24, 8.3) places the text inside the flag body, left of the
        // notch at x 33.8.
        builder.AddAttribute(15, "transform", TextTransform);
        // This string replaces the text's entire style, including its fill and font. A caller who
        // overrides it must supply the color and font as well.
        builder.AddAttribute(16, "style", CSSStylesText);
        builder.AddContent(17, DisplayNumber);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
