/*
 * Renders a clickable Discord icon: an anchor that opens HrefLink in a new browsing context and
 * holds an inline SVG drawn on a 72-unit square canvas. Callers style the link and the SVG
 * separately through CssStyles and CssStylesSVG, and set the colour through FillColor. They can
 * also add a hover class to the svg element. A per-instance title element gives the image its
 * accessible name.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared.Graphics.SocialIcons;

public class DiscordSVG : ComponentBase
{
    [Parameter] public String CssHoverClass { get; set; }
    [Parameter] public String CssStyles { get; set; } = "";

    [Parameter] public String CssStylesSVG { get; set; } = "";

    [Parameter] public String FillColor { get; set; } = "white";

    [Parameter] public String HrefLink { get; set; } = "";

    /// <summary>
    /// Path.GetRandomFileName returns a random name, and this initializer runs once per component
    /// instance. The id therefore stays fixed across re-renders yet differs between icons on the
    /// same page, so each aria-labelledby points at its own title.
    /// </summary>
    private string uniqueId = Path.GetRandomFileName() + "-discordBtn";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "a");
        builder.AddAttribute(1, "href", HrefLink);
        builder.AddAttribute(2, "target", "_blank");
        builder.AddAttribute(3, "class", "logo-btn logo-btn-social");
        builder.AddAttribute(4, "style", CssStyles);
        builder.AddAttribute(5, "aria-label", "View The Bazaar Discord");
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
        // The path in the markup below carries no fill of its own, so it takes this colour, which
        // defaults to white.
        builder.AddAttribute(17, "fill", FillColor);
        builder.AddAttribute(18, "style", CssStylesSVG);
        builder.AddAttribute(19, "class", CssHoverClass);
        builder.AddAttribute(20, "role", "img");
        builder.AddAttribute(21, "aria-labelledby", uniqueId);

        builder.OpenElement(22, "title");
        builder.AddAttribute(23, "id", uniqueId);
        builder.AddContent(24, "Discord | The Bazaar");
        builder.CloseElement();

        // Raw markup is inserted without escaping and becomes a single frame, so the whole path
        // string is compared as one value when re-rendering.
        builder.AddMarkupContent(25, "\r\n    <path d=\"M29.9,19.2c0.4,0.8,0.8,1.6,1.2,2.4c3.3-0.5,6.5-0.5,9.8,0c0.4-0.8,0.8-1.6,1.2-2.4\r\n            c1.1,0.3,2.2,0.4,3.3,0.8c1.8,0.6,3.5,1.2,5.3,1.9c0.3,0.1,0.6,0.4,0.8,0.7c3,4.6,5.1,9.7,5.9,15.2c0.5,3,0.5,6.1,0.3,9.2\r\n            c0,0.2-0.1,0.4-0.3,0.5c-3.3,2.4-6.8,4.3-10.7,5.4c0,0,0,0-0.2,0c-0.7-1.2-1.5-2.5-2.3-3.8c1.3-0.6,2.5-1.2,3.8-1.8\r\n            c-0.4-0.3-0.6-0.5-0.9-0.7c-7.3,3.3-14.6,3.3-21.9,0c-0.1,0.1-0.3,0.2-0.4,0.3c-0.1,0.1-0.2,0.2-0.4,0.4c0.6,0.3,1.2,0.7,1.8,0.9\r\n            c0.6,0.3,1.2,0.5,1.9,0.9c-0.8,1.3-1.6,2.6-2.4,4c-1.3-0.5-2.5-0.9-3.7-1.4c-2.5-1-4.8-2.4-6.9-4c-0.2-0.1-0.4-0.4-0.4-0.6\r\n            C14,41.4,14.6,36.1,16.4,31c1.1-3,2.5-5.9,4.3-8.6c0.1-0.2,0.3-0.4,0.5-0.5C24,20.6,26.8,19.7,29.9,19.2z M28.7,42\r\n            c0.8,0,1.5-0.2,2.1-0.7c2-1.5,2.4-4.8,0.8-6.7c-1.6-1.9-4.4-1.8-5.8,0.3c-1.1,1.6-1.1,3.8-0.1,5.4C26.4,41.3,27.4,42,28.7,42z\r\n            M47,37.8c0-1.2-0.3-2.1-0.8-2.9c-1.5-2.1-4.4-2.2-6-0.1c-1.3,1.8-1.2,4.4,0.3,6c1.5,1.6,4,1.6,5.4-0.1C46.7,39.8,47,38.8,47,37.8z\"></path>");
        builder.CloseElement();

        builder.CloseElement();
    }
}
