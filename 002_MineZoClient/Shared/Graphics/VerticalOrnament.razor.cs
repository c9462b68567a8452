/*
 * Draws a fixed decorative vertical flourish as an inline SVG with a constant pixel size.
 * FillColor and CssStyles are the only inputs. The graphic is marked hidden from assistive
 * technology because it carries no content.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared.Graphics;
//-------------------------------------------------------------------
/// <summary>
/// Vertical Ornament graphic for providing flourishes.
/// </summary>
public class VerticalOrnament : ComponentBase
{
    [Parameter]
    public string CssStyles { get; set; } = "";
    [Parameter]
    public string FillColor { get; set; } = "var(--bazaar-orange)";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "svg");
        builder.AddAttribute(1, "version", "1.1");
        builder.AddAttribute(2, "xmlns", "http://www.w3.org/2000/svg");
        builder.AddAttribute(3, "xmlns:xlink", "http://www.w3.org/1999/xlink");
        builder.AddAttribute(4, "x", "0px");
        builder.AddAttribute(5, "y", "0px");
        builder.AddAttribute(6, "viewBox", "0 0 10.5 52");
        builder.AddAttribute(7, "xml:space", "preserve");
        builder.AddAttribute(8, "width", "20px");
        // The viewBox is 10.5 by 52 and the box is 20 by 100 pixels, so the default aspect-ratio
        // handling scales by min(20/10.5, 100/52) ≈ 1.905. That gives a drawing about 99px tall
        // and a full 20px wide.
        builder.AddAttribute(9, "height", "100px");
        builder.AddAttribute(10, "fill", FillColor);
        builder.AddAttribute(11, "style", CssStyles);
        builder.AddAttribute(12, "role", "img");
        // Hidden from assistive technology because the graphic is purely decorative, so it needs
        // no title or label.
        builder.AddAttribute(13, "aria-hidden", "true");
        // The path has no fill of its own and takes FillColor from the svg.
        builder.AddMarkupContent(14, "<path d=\"M8.9,23.6H8.7l-1.1,1.6l-2-3.7h0V0H4.9v21.6h0l-2,3.7l-1.1-1.6H1.6c-0.8,0-1.5,1-1.5,2.4c0,1.3,0.7,2.4,1.5,2.4 \r\n        h0.2l1.1-1.6l2,3.7h0V52h0.8V30.5h0l2-3.7l1.1,1.6h0.2c0.8,0,1.5-1,1.5-2.4C10.4,24.7,9.7,23.6,8.9,23.6z M1.5,27.6 \r\n        c-0.3-0.2-0.6-0.8-0.6-1.6c0-0.8,0.3-1.4,0.6-1.6l1,1.6L1.5,27.6z M5.3,29.6L3.4,26l0,0l0,0l1.9-3.5L7.2,26l0,0l0,0L5.3,29.6z \r\n        M9.1,27.6L8,26l1-1.6c0.3,0.2,0.6,0.8,0.6,1.6C9.6,26.8,9.4,27.4,9.1,27.6z\"></path>");
        builder.CloseElement();
    }
}
