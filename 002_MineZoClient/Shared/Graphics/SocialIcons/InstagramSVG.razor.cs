/*
 * Renders the Instagram icon link: an anchor opening HrefLink in a new tab, wrapped around an SVG
 * with a 72-by-72 viewBox that stretches to fill its container. It uses the same anchor-then-svg
 * layout and parameters as DiscordSVG, and differs in its labels, id suffix and drawing. The svg's
 * fill attribute colours the group of paths supplied as raw markup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared.Graphics.SocialIcons;

public class InstagramSVG : ComponentBase
{
    [Parameter] public String CssHoverClass { get; set; }
    [Parameter] public String CssStyles { get; set; } = "";

    [Parameter] public String CssStylesSVG { get; set; } = "";

    [Parameter] public String FillColor { get; set; } = "white";

    [Parameter] public String HrefLink { get; set; } = "";

    /// <summary>
    /// The random prefix keeps this id distinct per instance, and the "-instagramBtn" suffix
    /// separates it from ids generated by the sibling icon components.
    /// </summary>
    private string uniqueId = Path.GetRandomFileName() + "-instagramBtn";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "a");
        builder.AddAttribute(1, "href", HrefLink);
        builder.AddAttribute(2, "target", "_blank");
        builder.AddAttribute(3, "class", "logo-btn logo-btn-social");
        builder.AddAttribute(4, "style", CssStyles);
        builder.AddAttribute(5, "aria-label", "View The Bazaar Instagram");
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
        // CssHoverClass has no default, so it is null when left unset. Blazor omits a null-valued
        // attribute on an element, so the svg then has no class attribute at all.
        builder.AddAttribute(19, "class", CssHoverClass);
        // role="img" together with aria-labelledby makes assistive technology treat the svg as one
        // image, named by the title text, rather than reading out its parts.
        builder.AddAttribute(20, "role", "img");
        builder.AddAttribute(21, "aria-labelledby", uniqueId);

        builder.OpenElement(22, "title");
        builder.AddAttribute(23, "id", uniqueId);
        builder.AddContent(24, "Instagram | Play The Bazaar");
        builder.CloseElement();

        // The whitespace and the path group go in as two separate markup frames, each with its own
        // sequence number, 25 and 26.
        builder.AddMarkupContent(25, "\r\n    ");
        builder.AddMarkupContent(26, "<g><path d=\"M35.9,54.8c-3,0-6,0-8.9,0c-5.5,0-9.8-4.3-9.8-9.8c0-6,0-12,0-17.9c0-5.5,4.3-9.8,9.8-9.8c6,0,12,0,18,0\r\n                c5.4,0,9.8,4.3,9.8,9.7c0,6,0,12.1,0,18.1c0,5.4-4.4,9.7-9.8,9.7C42,54.8,39,54.8,35.9,54.8z M20.5,36c0,3,0,6,0,8.9\r\n                c0,3.7,2.8,6.6,6.4,6.6c6,0,12,0,18.1,0c3.7,0,6.6-2.9,6.6-6.6c0-5.7,0-11.3,0-17c0-0.8,0-1.6-0.2-2.4c-0.7-3.1-3.2-5.1-6.5-5.1\r\n                c-5.9,0-11.8,0-17.8,0c-0.5,0-1,0-1.4,0.1c-3.1,0.7-5.2,3.2-5.2,6.5C20.5,30.1,20.5,33,20.5,36z\"></path>\r\n        <path d=\"M45.4,36c0,5.2-4.2,9.4-9.5,9.4c-5.1,0-9.3-4.3-9.3-9.4c0-5.1,4.3-9.4,9.4-9.4C41.2,26.6,45.4,30.9,45.4,36z\r\n\t\t\t    M42.5,36c0-3.6-2.9-6.5-6.5-6.5c-3.5,0-6.4,2.9-6.4,6.5c0,3.5,2.9,6.4,6.4,6.4C39.6,42.5,42.5,39.6,42.5,36z\"></path>\r\n        <path d=\"M46.4,27.8c-1.2,0-2.2-1-2.1-2.2c0-1.2,1-2.2,2.2-2.2c1.2,0,2.2,1,2.2,2.2C48.6,26.8,47.6,27.8,46.4,27.8z\"></path></g>");
        builder.CloseElement();

        builder.CloseElement();
    }
}
