/*
 * Renders a logo as an inline SVG wrapped in a link that opens a fixed external site in a new tab.
 * The svg's accessible name comes from a title element. The title is tied to the svg by an id that
 * is generated randomly for each component instance. Width, height, fill color and the link's
 * inline style are parameters, while the logo paths are fixed raw markup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.IO;

namespace MineZo.Client.Shared.Graphics;
//-------------------------------------------------------------------
/// <summary>
/// Studio logo linking to the studio website.
/// </summary>
public class TempoLogo : ComponentBase
{
    [Parameter]
    public string CssStyles { get; set; } = "";

    [Parameter]
    public string FillColor { get; set; } = "white";

    [Parameter]
    public string SVGHeight { get; set; } = "18px";

    [Parameter]
    public string SVGWidth { get; set; } = "110px";

    /// <summary>
    /// This id is generated once per instance and used twice: as the title's id and as the svg's
    /// aria-labelledby. Separate instances therefore never point at each other's titles.
    /// </summary>
    private string uniqueId = Path.GetRandomFileName() + "-TempoLogo";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "a");
        builder.AddAttribute(1, "href", "https://kestrelgames.example/");
        builder.AddAttribute(2, "class", "logo-btn");
        builder.AddAttribute(3, "style", CssStyles);
        builder.AddAttribute(4, "aria-label", "View Kestrel Games website");
        // Opens the link in a new browsing context instead of replacing the current page.
        builder.AddAttribute(5, "target", "_blank");
        builder.AddMarkupContent(6, "\r\n  <?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n  ");
        builder.OpenElement(7, "svg");
        builder.AddAttribute(8, "version", "1.1");
        builder.AddAttribute(9, "xmlns", "http://www.w3.org/2000/svg");
        builder.AddAttribute(10, "xmlns:xlink", "http://www.w3.org/1999/xlink");
        builder.AddAttribute(11, "x", "0px");
        builder.AddAttribute(12, "y", "0px");
        // With the default 110 by 18 pixel size, SVG's default aspect-ratio handling scales by
        // min(110/402.8, 18/67.5) ≈ 0.267. The logo is then about 107px wide, full height,
        // centered horizontally. Changing SVGWidth or SVGHeight alone does not stretch it.
        builder.AddAttribute(13, "viewBox", "0 0 402.8 67.5");
        builder.AddAttribute(14, "xml:space", "preserve");
        builder.AddAttribute(15, "width", SVGWidth);
        builder.AddAttribute(16, "height", SVGHeight);
        builder.AddAttribute(17, "fill", FillColor);
        builder.AddAttribute(18, "role", "img");
        // Points at the title element below, so assistive technology reads the title text as the
        // image's name.
        builder.AddAttribute(19, "aria-labelledby", uniqueId);
        builder.OpenElement(20, "title");
        // This must match the aria-labelledby value above, which is why both come from the same
        // field.
        builder.AddAttribute(21, "id", uniqueId);
        builder.AddContent(22, "Kestrel Games");
        builder.CloseElement();
        builder.AddMarkupContent(23, "\r\n  ");
        // None of these paths or polygons sets a fill, so every shape inherits FillColor from the
        // svg.
        builder.AddMarkupContent(24, "<g><g><path d=\"M74.5,2.4c-1.3,0-2,1.7-1.1,2.8L93.1,32H72.5c-1,0-1.6,1.4-0.9,2.3l23.2,30.8c0.2,0.3,0.6,0.5,0.9,0.5l39.5,0\r\n        V49.3h-28.1l-5.8-7.2h32.3V25.9h-21.2l-5.5-7.2l28.2,0V2.4L74.5,2.4z\"></path>\r\n      <polygon points=\"206.8,2.2 206.8,2.2 191,32.4 175.2,2.2 175.2,2.2 175.2,2.2 145.5,2.2 145.5,65.4 169,65.4 169,31\r\n        186.7,65.4 195.4,65.4 213.1,31 213.2,65.4 236.6,65.4 236.6,2.2 206.8,2.2\"></polygon>\r\n      <path d=\"M247.7,2.2v63.1h23.4V49.1h17.8c1.6,0,3.1-0.8,4.2-2.1l29.6-40c1.8-2.6,0.7-4.8-2.3-4.8H247.7z M281.8,29.9\r\n        c-1.1,1.3-2.6,2.1-4.2,2.1h-6.5V19.4h18.7L281.8,29.9z\"></path>\r\n      <path d=\"M358.5,1.3L358.5,1.3c-16.5,0-21.7,1.8-23.5,3.7l-18.6,25.1c-0.8,1-1.3,2.3-1.3,3.6c0,0,0,0,0,0\r\n        c0,32.4,29.2,32.4,43.2,32.4h0.1c14,0,43.2,0,43.2-32.4S372.5,1.3,358.5,1.3z M358.5,48.3L358.5,48.3c-7.9,0-18.5,0-18.5-14.6\r\n        s10.6-14.6,18.5-14.6h0c7.9,0,18.5,0,18.5,14.6S366.4,48.3,358.5,48.3z\"></path></g>\r\n    <path d=\"M74.8,22.4L60.7,3c-0.3-0.4-0.7-0.6-1.1-0.6H58H2.2c-1,0-1.5,1.4-0.8,2.2L15.5,22c0.2,0.3,0.5,0.4,0.8,0.4\r\n\t    h12.3v43.2h23.4V22.4L74.8,22.4z\"></path></g>");
        builder.CloseElement();
        builder.CloseElement();
    }
}
