/*
 * Renders a fixed emblem as an inline SVG: an outer outline path plus a group of four inner paths,
 * all emitted as raw markup. Only the fill color and inline style come from parameters; the
 * geometry, viewBox and pixel size are constant. Because none of the paths declares its own fill,
 * a single FillColor colors every part.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared.Graphics;
//-------------------------------------------------------------------
/// <summary>
/// Quartrefoil svg that allows for customizable css and fill color.
/// </summary>
public class Quartrefoil : ComponentBase
{
    [Parameter]
    public string CssStyles { get; set; } = "";
    [Parameter]
    public string FillColor { get; set; } = "white";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "svg");
        builder.AddAttribute(1, "version", "1.1");
        builder.AddAttribute(2, "xmlns", "http://www.w3.org/2000/svg");
        builder.AddAttribute(3, "xmlns:xlink", "http://www.w3.org/1999/xlink");
        builder.AddAttribute(4, "x", "0px");
        builder.AddAttribute(5, "y", "0px");
        builder.AddAttribute(6, "viewBox", "0 0 448.9 448.9");
        builder.AddAttribute(7, "xml:space", "preserve");
        // The box is 58 by 50 pixels but the viewBox is square, so under SVG's default
        // aspect-ratio handling the drawing scales by the smaller ratio, 50 / 448.9 ≈ 0.111. That
        // gives a 50px square centered horizontally, with about 4px of empty space on each side.
        builder.AddAttribute(8, "width", "58px");
        builder.AddAttribute(9, "height", "50px");
        // Inherited by all five paths in the two markup blocks below, since none of them overrides
        // fill.
        builder.AddAttribute(10, "fill", FillColor);
        builder.AddAttribute(11, "style", CssStyles);
        builder.AddAttribute(12, "role", "img");
        builder.AddAttribute(13, "alt");
        // Raw markup is inserted without escaping or parsing by the renderer. A malformed edit to
        // this string breaks the SVG rather than raising an error here.
        builder.AddMarkupContent(14, "<path d=\"M224.4,27c17.5,0,34.2,5.6,48.1,16.2C286,53.4,296,68,300.7,84.1l5.7,19.4h20.2h18.7v18.7v20.2l19.4,5.7\r\n\t\tc16.1,4.7,30.7,14.8,40.9,28.2c10.6,13.9,16.2,30.5,16.2,48.1s-5.6,34.2-16.2,48.1c-10.3,13.5-24.8,23.5-40.9,28.2l-19.4,5.7v20.2\r\n\t\tv18.7h-18.7h-20.2l-5.7,19.4c-4.7,16.1-14.8,30.7-28.2,40.9c-13.9,10.6-30.5,16.2-48.1,16.2s-34.2-5.6-48.1-16.2\r\n\t\tc-13.5-10.3-23.5-24.8-28.2-40.9l-5.7-19.4h-20.2h-18.7v-18.7v-20.2l-19.4-5.7C67.9,296,53.4,286,43.1,272.5\r\n\t\tC32.6,258.6,27,242,27,224.4s5.6-34.2,16.2-48.1c10.3-13.5,24.8-23.5,40.9-28.2l19.4-5.7v-20.2v-18.7h18.7h20.2l5.7-19.4\r\n\t\tc4.7-16.1,14.8-30.7,28.2-40.9C190.3,32.6,206.9,27,224.4,27 M224.4,0C176,0,135.2,32.3,122.2,76.5H76.5v45.7\r\n\t\tC32.3,135.2,0,176,0,224.4s32.3,89.3,76.5,102.2v45.7h45.7c13,44.2,53.8,76.5,102.2,76.5s89.3-32.3,102.2-76.5h45.7v-45.7\r\n\t\tc44.2-13,76.5-53.8,76.5-102.2s-32.3-89.3-76.5-102.2V76.5h-45.7C313.7,32.3,272.8,0,224.4,0L224.4,0z\"></path>\r\n\t");
        // The four inner paths sit inside one group. They have no attributes of their own, so the
        // svg's fill and style reach them unchanged.
        builder.AddMarkupContent(15, "<g><path d=\"M220.6,126l-66.8,94.4c-0.3,0.4,0,1,0.5,1h66.7c0.3,0,0.6-0.3,0.6-0.6l0.2-94.4\r\n\t\t\tC221.7,125.8,221,125.5,220.6,126z\"></path>\r\n\t\t<path d=\"M228.2,126l66.8,94.4c0.3,0.4,0,1-0.5,1h-66.7c-0.3,0-0.6-0.3-0.6-0.6l-0.2-94.4\r\n\t\t\tC227.2,125.8,227.9,125.5,228.2,126z\"></path>\r\n\t\t<path d=\"M228.2,322.9l66.8-94.4c0.3-0.4,0-1-0.5-1h-66.7c-0.3,0-0.6,0.3-0.6,0.6l-0.2,94.4\r\n\t\t\tC227.2,323.1,227.9,323.4,228.2,322.9z\"></path>\r\n\t\t<path d=\"M220.6,322.9l-66.8-94.4c-0.3-0.4,0-1,0.5-1h66.7c0.3,0,0.6,0.3,0.6,0.6l0.2,94.4\r\n\t\t\tC221.7,323.1,221,323.4,220.6,322.9z\"></path></g>");
        builder.CloseElement();
    }
}
