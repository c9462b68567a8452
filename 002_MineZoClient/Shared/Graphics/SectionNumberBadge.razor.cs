/*
 * Draws a badge outline with a text label over it, as an inline SVG. FillColor paints the single
 * badge path, while TextColor is inserted into the text's inline style. DisplayNumber supplies the
 * text, and CSSStyles styles the svg element. The badge geometry and the text placement are fixed,
 * so long labels are not shrunk or wrapped to fit.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared.Graphics;
//-------------------------------------------------------------------
/// <summary>
/// SectionNumberBadge svg that shows a number on a colored badge.
/// </summary>
public class SectionNumberBadge : ComponentBase
{
    [Parameter]
    public string DisplayNumber { get; set; } = "01";
    [Parameter]
    public string FillColor { get; set; } = "var(--bazaar-orange)";
    [Parameter]
    public string TextColor { get; set; } = "var(--brown-300)";
    [Parameter]
    public string CSSStyles { get; set; } = "margin: 20px;";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "svg");
        builder.AddAttribute(1, "version", "1.1");
        builder.AddAttribute(2, "xmlns", "http://www.w3.org/2000/svg");
        builder.AddAttribute(3, "xmlnsXlink", "http://www.w3.org/1999/xlink");
        builder.AddAttribute(4, "x", "0px");
        builder.AddAttribute(5, "y", "0px");
        builder.AddAttribute(6, "viewBox", "0 0 56.4 67.6");
        builder.AddAttribute(7, "xmlSpace", "preserve");
        // As CSS clamp, this gives 50px unless 20vw is smaller, with a floor of 40px. At a 300px
        // viewport, 20vw is 60px, so the result is 50px; at 150px, 20vw is 30px, which is raised
        // to 40px.
        builder.AddAttribute(8, "height", "clamp(40px, 50px, 20vw)");
        builder.AddAttribute(9, "style", CSSStyles);
        builder.OpenElement(10, "path");
        // Only the path gets this fill. The text below takes its color from its own style, so the
        // two colors are independent.
        builder.AddAttribute(11, "fill", FillColor);
        builder.AddAttribute(12, "d", "M56.4,28.2l-9.7-9.7V3.2H31.4L28.2,0L25,3.2H9.7v15.3L0,28.2l9.7,9.7v10.7l18.5,19l18.5-19V37.9L56.4,28.2z\r\n\t M44.7,5.2v11.3L33.4,5.2H44.7z M11.7,5.2H23L11.7,16.5V5.2z M44.7,47.8L28.2,64.7L11.7,47.8v-7.9l16.5,16.5l16.5-16.5V47.8z");
        builder.CloseElement();
        builder.AddMarkupContent(13, "\r\n  ");
        builder.OpenElement(14, "g");
        builder.OpenElement(15, "text");
        // Translates the text origin to (11, 36) within the 56.4 by 67.6 viewBox.
        builder.AddAttribute(16, "transform", "matrix(1 0 0 1 11 36)");
        // At 26 units, the font is large relative to the 56.4-unit-wide badge, so labels longer
        // than a couple of characters can run past the shape.
        builder.AddAttribute(17, "style", "fill: " + TextColor + "; font-family: 'SudWebRegular', Helvetica, sans-serif; font-size: 26px;");
        builder.AddContent(18, DisplayNumber);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
