/*
 * Renders the Telegram icon: an anchor to HrefLink that opens in a new tab, containing an svg on a
 * 0 0 72 72 viewBox sized to 100% of its box. The svg carries the caller's fill colour, inline
 * style and optional class. A title element, linked by a per-instance id, names it for screen
 * readers. Its single path arrives as raw markup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared.Graphics.SocialIcons;

public class TelegramSVG : ComponentBase
{
    [Parameter] public String CssHoverClass { get; set; }
    [Parameter] public String CssStyles { get; set; } = "";

    [Parameter] public String CssStylesSVG { get; set; } = "";

    [Parameter] public String FillColor { get; set; } = "white";

    [Parameter] public String HrefLink { get; set; } = "";

    /// <summary>
    /// The id is random per instance, so placing several Telegram icons on one page does not
    /// produce duplicate title ids.
    /// </summary>
    private string uniqueId = Path.GetRandomFileName() + "-telegramBtn";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "a");
        builder.AddAttribute(1, "href", HrefLink);
        builder.AddAttribute(2, "target", "_blank");
        builder.AddAttribute(3, "class", "logo-btn logo-btn-social");
        builder.AddAttribute(4, "style", CssStyles);
        // aria-label names the link itself, separately from the svg's title, which names the image
        // inside it.
        builder.AddAttribute(5, "aria-label", "View The Bazaar Telegram");
        builder.AddMarkupContent(6, "\r\n  <?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n  ");

        builder.OpenElement(7, "svg");
        builder.AddAttribute(8, "version", "1.1");
        builder.AddAttribute(9, "xmlns", "http://www.w3.org/2000/svg");
        builder.AddAttribute(10, "xmlns:xlink", "http://www.w3.org/1999/xlink");
        builder.AddAttribute(11, "x", "0px");
        builder.AddAttribute(12, "y", "0px");
        builder.AddAttribute(13, "viewBox", "0 0 72 72");
        builder.AddAttribute(14, "xml:space", "preserve");
        builder.AddAttribute(15, "width", "100%");
        builder.AddAttribute(16, "height", "100%");
        builder.AddAttribute(17, "fill", FillColor);
        builder.AddAttribute(18, "style", CssStylesSVG);
        builder.AddAttribute(19, "class", CssHoverClass);
        builder.AddAttribute(20, "role", "img");
        builder.AddAttribute(21, "aria-labelledby", uniqueId);

        builder.OpenElement(22, "title");
        builder.AddAttribute(23, "id", uniqueId);
        builder.AddContent(24, "Telegram | Play The Bazaar News");
        builder.CloseElement();

        // Markup is inserted as-is. Blazor does not parse or check the path string, so any edit to
        // it shows up only in the browser.
        builder.AddMarkupContent(25, "\r\n            <path d=\"M37.2,45c-1.4,1.4-2.8,2.7-4.2,4c-0.5,0.4-0.9,0.9-1.7,0.8c0-0.8,0.1-1.5,0.1-2.3c0.1-2,0.3-3.9,0.4-5.9\r\n                c0-0.5,0.2-0.8,0.5-1.1c5.1-4.5,10.1-9.1,15.1-13.6c0.2-0.2,0.4-0.4,0.6-0.6c0-0.1,0-0.1-0.1-0.2c-0.2,0-0.5-0.1-0.7,0\r\n                c-0.4,0.1-0.7,0.3-1,0.5c-6.2,3.9-12.5,7.9-18.7,11.8c-0.4,0.2-0.7,0.3-1.1,0.1c-2.6-0.8-5.2-1.7-7.8-2.5\r\n                c-0.3-0.1-0.6-0.2-0.9-0.4c-0.7-0.4-0.8-1-0.2-1.5c0.5-0.4,1-0.7,1.6-0.9c2-0.8,4.1-1.6,6.2-2.4C34.2,27.4,43,24,51.8,20.6\r\n                c0.1,0,0.2-0.1,0.3-0.1c0.7-0.3,1.4-0.4,2,0.2c0.6,0.5,0.8,1.3,0.6,2c-0.3,1.6-0.7,3.3-1,4.9c-1.5,7.2-3.1,14.5-4.6,21.7\r\n                c-0.1,0.5-0.2,0.9-0.4,1.3c-0.4,0.9-1.1,1.2-2,0.9c-0.4-0.1-0.8-0.3-1.1-0.6c-2.6-1.9-5.1-3.8-7.7-5.7\r\n                C37.6,45.3,37.4,45.1,37.2,45z\"></path>");
        builder.CloseElement();

        // Closes the anchor opened at sequence 0; the svg was closed just above.
        builder.CloseElement();
    }
}
