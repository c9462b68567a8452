/*
 * Draws a second fixed single-path icon at 30 by 30 pixels, built the same way as the other simple
 * icons. FillColor and CssStyles are the only values that reach the output, and the path is passed
 * through as raw markup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared.Graphics;
public class SpeechBubble : ComponentBase
{
    [Parameter]
    public string CssStyles { get; set; } = "";
    [Parameter]
    public string FillColor { get; set; } = "white";
    [Parameter]
    public bool NoBorder { get; set; } = false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Each frame's sequence number is a literal that must stay unique and ascending within
        // this method for render diffing to match frames correctly.
        builder.OpenElement(0, "svg");
        builder.AddAttribute(1, "version", "1.1");
        builder.AddAttribute(2, "xmlns", "http://www.w3.org/2000/svg");
        builder.AddAttribute(3, "xmlns:xlink", "http://www.w3.org/1999/xlink");
        builder.AddAttribute(4, "x", "0px");
        builder.AddAttribute(5, "y", "0px");
        builder.AddAttribute(6, "viewBox", "0 0 23.1 23.1");
        builder.AddAttribute(7, "xml:space", "preserve");
        // With the 23.1-unit square viewBox, 30px gives a scale of about 1.3 pixels per unit, so
        // the whole drawing area is used without letterboxing.
        builder.AddAttribute(8, "width", "30px");
        builder.AddAttribute(9, "height", "30px");
        // The path declares no fill, so it takes this color from the svg.
        builder.AddAttribute(10, "fill", FillColor);
        builder.AddAttribute(11, "style", CssStyles);
        builder.AddAttribute(12, "role", "img");
        // The single-argument overload writes the attribute with no value.
        builder.AddAttribute(13, "alt");
        builder.AddMarkupContent(14, "<path d=\"M11.7,2.7c-5.8,0-10.5,3.7-10.5,8.2c0,1.4,0.5,2.8,1.4,4c0.2,0.3,0.5,0.7,0.8,0.9C3.8,16.3,4.2,17,4,17.7\r\n            c-0.1,0.5-0.6,1-1.4,1.4c-0.3,0.2-0.5,0.5-0.4,0.9c0.1,0.3,0.3,0.6,0.7,0.6c0.1,0,0.6,0.1,1.4,0.1c1.9,0,4.4-0.3,5.6-1.9\r\n            c0.6,0.1,1.2,0.1,1.8,0.1c5.8,0,10.5-3.7,10.5-8.2C22.2,6.3,17.5,2.7,11.7,2.7z M4.7,14.8l-0.1-0.1c-0.3-0.3-0.5-0.5-0.7-0.8\r\n            c-0.7-0.9-1.1-2-1.1-3.1c0-3.6,4-6.6,8.9-6.6s8.9,2.9,8.9,6.6c0,3.6-4,6.6-8.9,6.6c-0.7,0-1.4-0.1-2.1-0.2\r\n            c-0.3-0.1-0.7,0.1-0.8,0.4c-0.6,1.1-2.5,1.4-3.7,1.5c0.2-0.3,0.4-0.7,0.4-1C5.8,17.1,5.5,16,4.7,14.8z\"></path>");
        builder.CloseElement();
    }
}
