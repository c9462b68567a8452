/*
 * Draws a fixed single-path icon as an inline SVG 30 pixels square, with the fill color and inline
 * style taken from parameters. The path is written as one raw markup block, so the renderer
 * compares it only as a whole string between renders. Only the outer svg element carries
 * attributes that can change.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared.Graphics;
//-------------------------------------------------------------------
/// <summary>
/// Profile svg that allows for customizable css and fill color.
/// </summary>
public class Profile : ComponentBase
{
    [Parameter]
    public string CssStyles { get; set; } = "";
    [Parameter]
    public string FillColor { get; set; } = "white";
    [Parameter]
    public bool NoBorder { get; set; } = false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are literal constants that the renderer uses to match frames across
        // renders. Any added attribute needs its own fixed number in source order, never a
        // computed one.
        builder.OpenElement(0, "svg");
        builder.AddAttribute(1, "version", "1.1");
        builder.AddAttribute(2, "xmlns", "http://www.w3.org/2000/svg");
        builder.AddAttribute(3, "xmlns:xlink", "http://www.w3.org/1999/xlink");
        builder.AddAttribute(4, "x", "0px");
        builder.AddAttribute(5, "y", "0px");
        builder.AddAttribute(6, "viewBox", "0 0 23.1 23.1");
        builder.AddAttribute(7, "xml:space", "preserve");
        // A 23.1-unit square viewBox drawn at 30px makes each unit about 1.3px (30 / 23.1), so the
        // drawing fills the box exactly.
        builder.AddAttribute(8, "width", "30px");
        builder.AddAttribute(9, "height", "30px");
        // The path sets no fill of its own, so it inherits this value and FillColor colors the
        // whole icon.
        builder.AddAttribute(10, "fill", FillColor);
        builder.AddAttribute(11, "style", CssStyles);
        builder.AddAttribute(12, "role", "img");
        // This overload takes no value and emits the attribute name alone.
        builder.AddAttribute(13, "alt");
        builder.AddMarkupContent(14, "<path d=\"M20,18.7c0-2.8-1.4-5.4-3.8-6.9c1.2-1.2,2-2.9,2-4.6c0-3.5-2.9-6.4-6.4-6.4S5.4,3.6,5.4,7.1\r\n            c0,1.7,0.7,3.4,2,4.6c-2.4,1.5-3.8,4.1-3.8,6.9v2.7c0,0,0,0,0,0v0.9H20v-0.9c0,0,0,0,0,0V18.7z M5.4,18.7c0-2.6,1.6-5,4-5.9\r\n            C9.7,12.6,10,12.3,10,12c0-0.3-0.2-0.7-0.4-0.8c-1.4-0.8-2.3-2.3-2.3-4c0-2.5,2.1-4.6,4.6-4.6s4.6,2.1,4.6,4.6c0,1.6-0.9,3.2-2.3,4\r\n            c-0.3,0.2-0.5,0.5-0.4,0.8c0,0.3,0.2,0.6,0.6,0.8c2.4,1,4,3.3,4,5.9v1.7H5.4V18.7z\"></path>");
        builder.CloseElement();
    }
}
