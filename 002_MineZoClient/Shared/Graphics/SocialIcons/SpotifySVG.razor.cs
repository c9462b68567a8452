/*
 * Renders the Spotify icon link in the same anchor-around-svg form as the other icons. Its drawing
 * uses a much larger coordinate system and sets both stroke and fill from FillColor. One path is
 * drawn as an outline in the stroke colour and the other as a filled shape, so a single parameter
 * recolours both.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared.Graphics.SocialIcons;

public class SpotifySVG : ComponentBase
{
    [Parameter] public String CssHoverClass { get; set; }
    [Parameter] public String CssStyles { get; set; } = "";

    [Parameter] public String CssStylesSVG { get; set; } = "";

    [Parameter] public String FillColor { get; set; } = "white";

    [Parameter] public String HrefLink { get; set; } = "";

    private string uniqueId = Path.GetRandomFileName() + "-spotifyBtn";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "a");
        builder.AddAttribute(1, "href", HrefLink);
        builder.AddAttribute(2, "target", "_blank");
        builder.AddAttribute(3, "class", "logo-btn logo-btn-social");
        builder.AddAttribute(4, "style", CssStyles);
        builder.AddAttribute(5, "aria-label", "View The Bazaar Spotify");
        builder.AddMarkupContent(6, "\r\n  <?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n  ");

        builder.OpenElement(7, "svg");
        builder.AddAttribute(8, "version", "1.1");
        builder.AddAttribute(9, "xmlns", "http://www.w3.org/2000/svg");
        builder.AddAttribute(10, "xmlns:xlink", "http://www.w3.org/1999/xlink");
        builder.AddAttribute(11, "x", "0px");
        builder.AddAttribute(12, "y", "0px");
        // The viewBox starts at -150,-170 and spans 800 units each way, which moves the canvas
        // origin inward from the top-left edge. Changing these numbers shifts or scales the whole
        // icon.
        builder.AddAttribute(13, "viewBox", "-150 -170 800 800");
        builder.AddAttribute(14, "xml:space", "preserve");
        builder.AddAttribute(15, "width", "100%");
        builder.AddAttribute(16, "height", "100%");
        // Stroke is set for this icon because its first path is outline-only. The extra attribute
        // shifts every later sequence number up by one compared with the other icons.
        builder.AddAttribute(17, "stroke", FillColor);
        builder.AddAttribute(18, "fill", FillColor);
        builder.AddAttribute(19, "style", CssStylesSVG);
        builder.AddAttribute(20, "class", CssHoverClass);
        builder.AddAttribute(21, "role", "img");
        builder.AddAttribute(22, "aria-labelledby", uniqueId);

        builder.OpenElement(23, "title");
        builder.AddAttribute(24, "id", uniqueId);
        builder.AddContent(25, "Spotify | The Bazaar");
        builder.CloseElement();

        // The first path's inline style forces a transparent fill with stroke-width 30, so it
        // shows only in the svg's stroke colour. The second path uses fill: inherit to take the
        // svg's fill.
        builder.AddMarkupContent(26, "\r\n    <path style=\"fill: transparent !important;\" stroke-width=\"30\" d=\"M248 8a248 248 0 1 0 0 496 248 248 0 0 0 0-496Z\"></path>\r\n    <path style=\"fill: inherit\" d=\"M407 231c-6 0-9-1-13-4-71-42-199-53-281-30-4 2-8 3-13 3-13 0-23-10-23-24 0-13 8-21 17-23 35-11 75-16 118-16 73 0 149 16 205 48 8 5 13 11 13 23 0 13-11 23-23 23zm-31 76c-6 0-9-2-13-4-62-37-155-52-238-29l-12 2c-11 0-20-8-20-19s6-18 16-21c28-8 56-13 98-13 65 0 127 16 177 45 8 5 11 11 11 20 0 11-8 19-19 19zm-27 66c-4 0-7-1-11-4-62-37-135-39-207-24l-12 2c-9 0-15-7-15-15 0-11 6-16 13-17 82-18 166-17 237 26 6 4 10 7 10 16s-7 16-15 16z\"></path>");
        builder.CloseElement();

        builder.CloseElement();
    }
}
