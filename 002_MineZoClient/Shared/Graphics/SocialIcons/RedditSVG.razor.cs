/*
 * Renders the Reddit icon as a new-tab link wrapping a scalable inline SVG on a 72-unit viewBox.
 * Build order matters: attributes must be added right after their OpenElement and before any child
 * content. That is why the anchor's attributes, then the svg's, come before the title and path
 * markup. Each OpenElement is paired with a CloseElement, closing the title first, then the svg,
 * then the anchor.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared.Graphics.SocialIcons;

public class RedditSVG : ComponentBase
{
    [Parameter] public String CssHoverClass { get; set; }
    [Parameter] public String CssStyles { get; set; } = "";

    [Parameter] public String CssStylesSVG { get; set; } = "";

    [Parameter] public String FillColor { get; set; } = "white";

    [Parameter] public String HrefLink { get; set; } = "";

    /// <summary>
    /// Generated once when the component is created. The same value is written to the title's id
    /// and to the svg's aria-labelledby, and the two must match for the label to resolve.
    /// </summary>
    private string uniqueId = Path.GetRandomFileName() + "-redditBtn";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals per call site so Blazor's diff can line up frames
        // between renders. Here they rise in source order from 0 to 26.
        builder.OpenElement(0, "a");
        builder.AddAttribute(1, "href", HrefLink);
        builder.AddAttribute(2, "target", "_blank");
        builder.AddAttribute(3, "class", "logo-btn logo-btn-social");
        builder.AddAttribute(4, "style", CssStyles);
        builder.AddAttribute(5, "aria-label", "View The Bazaar Reddit");
        // The text between the anchor's start tag and the svg, including an XML declaration, is
        // emitted as raw markup, not as escaped text.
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
        // FillColor reaches only the fill attribute here. The drawing takes its colour from it
        // unless CssStylesSVG or a stylesheet rule sets fill, since CSS overrides an SVG
        // presentation attribute.
        builder.AddAttribute(17, "fill", FillColor);
        builder.AddAttribute(18, "style", CssStylesSVG);
        builder.AddAttribute(19, "class", CssHoverClass);
        builder.AddAttribute(20, "role", "img");
        builder.AddAttribute(21, "aria-labelledby", uniqueId);

        builder.OpenElement(22, "title");
        builder.AddAttribute(23, "id", uniqueId);
        // AddContent escapes this text, unlike the AddMarkupContent calls, so the pipe character
        // and spaces appear literally.
        builder.AddContent(24, "Reddit | Play The Bazaar");
        builder.CloseElement();

        builder.AddMarkupContent(25, "\r\n    ");
        builder.AddMarkupContent(26, "<g><path d=\"M30.6,42.3c1.7,0,3-1.3,3-3c0-1.6-1.4-3-3-3c-1.6,0-3.1,1.4-3,3.1C27.6,41,28.9,42.3,30.6,42.3z\"></path>\r\n        <path d=\"M59,31.4c-0.8-1.4-2-2.3-3.6-2.7c-2.3-0.6-4.2,0.1-5.9,1.6c-3.7-2.1-7.7-3-11.9-3.3c0.8-2.4,1.6-4.7,2.4-7\r\n                c2.2,0.6,4.3,1.3,6.4,1.9c0.7,3.3,2.3,5,4.9,5.2c2.5,0.1,4.7-1.3,5.4-3.6c0.7-2.2-0.1-4.7-2.1-6c-1-0.7-2.1-1-3.3-0.9\r\n                c-1.7,0.2-3,1-3.9,2.3c-2.5-0.7-5-1.4-7.5-2.2c-1.3-0.4-1.9-0.1-2.3,1.2c-0.9,2.5-1.7,5.1-2.6,7.6c-0.2,0.5-0.3,0.9-0.5,1.4\r\n                c-4.2,0.3-8.2,1.2-11.8,3.3c-2.3-1.6-3.1-1.9-4.7-1.8c-1.8,0.1-3.3,0.9-4.4,2.3c-1,1.3-1.4,2.7-1.2,4.3c0.2,2,1.3,3.5,3,4.6\r\n                c-0.6,4.5,1.6,7.7,3.9,9.8c1.4,1.3,3,2.4,4.7,3.2c5.7,2.7,11.7,3.3,17.9,2.2c3.8-0.7,7.2-2.1,10.3-4.4c2.3-1.8,4-4,4.7-6.9\r\n                c0.3-1.3,0.4-2.5,0.2-3.8C60.2,37.7,60.5,33.9,59,31.4z M51.7,19.7c1.2,0,2.2,1.1,2.1,2.3c0,1.2-1.1,2.2-2.3,2.1\r\n                c-1.2-0.1-2.2-1.1-2.1-2.3C49.5,20.6,50.5,19.6,51.7,19.7z M15.8,32.7c1-1.3,2.8-1.6,4-0.5c-1.5,1.3-2.7,2.7-3.6,4.4\r\n                C15.2,36.1,14.8,34.1,15.8,32.7z M51.8,46.3c-1.9,2.3-4.4,3.7-7.2,4.6c-6.7,2.1-13.2,1.9-19.6-1c-1.4-0.6-2.6-1.5-3.7-2.5\r\n                c-4.1-3.7-4.1-8.8,0-12.5c2.3-2.1,5-3.3,8-4.1c2.2-0.6,4.5-0.8,7.6-0.8c3.4,0,7.4,0.8,11.1,2.8c1.6,0.9,3,2,4.1,3.4\r\n                C54.5,39.5,54.4,43.3,51.8,46.3z M55.8,36.6c-0.9-1.8-2.1-3.2-3.6-4.4c1.1-1,2.9-0.8,3.9,0.4C57.1,33.8,57,35.6,55.8,36.6z\"></path>\r\n        <path d=\"M42.5,44.4c-1.8,1.2-3.8,1.8-5.9,1.9c-2.6,0.1-4.9-0.5-7.1-2c-1-0.7-2.1-0.2-2.4,0.9c-0.2,0.7,0.2,1.2,0.7,1.6\r\n\t\t        c2.4,1.7,5.2,2.5,8.3,2.6c0.5,0,1.1-0.1,1.8-0.2c2.3-0.3,4.4-1.1,6.3-2.4c0.8-0.6,1-1.5,0.5-2.2C44.2,43.9,43.3,43.8,42.5,44.4z\"></path>\r\n        <path d=\"M43.5,36c-1.6,0-3,1.4-3,3c0,1.7,1.3,3,3,3c1.7,0,3-1.4,3-3C46.5,37.3,45.1,36,43.5,36z\"></path></g>");
        builder.CloseElement();

        builder.CloseElement();
    }
}
