/*
 * Draws a banner shape with a text label on top, as an inline SVG. FillColor paints the banner,
 * TextColor paints the text, and DisplayNumber is the text shown. CSSStyles goes onto the svg
 * element. The text position and size are fixed in viewBox units and are not fitted to the label's
 * length.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared.Graphics;
//-------------------------------------------------------------------
/// <summary>
/// SectionNumber svg that shows a number on a colored banner.
/// </summary>
public class SectionNumber : ComponentBase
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
        builder.AddAttribute(6, "viewBox", "0 0 349.5 374.1");
        builder.AddAttribute(7, "xmlSpace", "preserve");
        // Read as CSS clamp(min, preferred, max), this resolves to 50px unless 5vw is smaller, and
        // never below 30px. At an 800px viewport, 5vw is 40px, giving 40px; at 400px, 5vw is 20px,
        // which is raised to 30px.
        builder.AddAttribute(8, "height", "clamp(30px, 50px, 5vw)");
        builder.AddAttribute(9, "style", CSSStyles);
        // The points trace the full viewBox rectangle but cut the bottom edge up into a V. The V's
        // tip is at (174.8, 303.8), the horizontal midpoint of the 349.5-unit width.
        builder.OpenElement(10, "polygon");
        builder.AddAttribute(11, "fill", FillColor);
        builder.AddAttribute(12, "points", "349.5,374.1 174.8,303.8 0,374.1 0,0 349.5,0 ");
        builder.CloseElement();
        // Whitespace text between the polygon and the group; it has no visual effect.
        builder.AddMarkupContent(13, "\r\n  ");
        builder.OpenElement(14, "g");
        builder.OpenElement(15, "text");
        // An identity matrix with translation moves the text baseline origin to (82, 225) in
        // viewBox units.
        builder.AddAttribute(16, "transform", "matrix(1 0 0 1 82 225)");
        // TextColor is spliced in as the fill value, so any CSS color or var() works. The default
        // produces "fill: var(--brown-300); ...".
        builder.AddAttribute(17, "style", "fill: " + TextColor + "; font-family: 'SudWebRegular', Helvetica, sans-serif; font-size: 150px;");
        // Plain content is escaped by the renderer, so DisplayNumber shows as literal text even if
        // it contains markup characters.
        builder.AddContent(18, DisplayNumber);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
