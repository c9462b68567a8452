/*
 * Renders an X (Twitter) link with the same anchor-and-SVG structure, parameters and per-instance
 * random title id as the other social icon components, but draws its logo from a single path.
 */
using Microsoft.AspNetCore.Components;

namespace MineZo.Client.Shared.Graphics.SocialIcons;

public class TwitterSVG : ComponentBase
{
  [Parameter] public string CssHoverClass { get; set; }
  [Parameter] public string CssStyles { get; set; } = ""; 
  [Parameter] public string CssStylesSVG { get; set; } = "";
  [Parameter] public string FillColor { get; set; } = "white";
  [Parameter] public string HrefLink { get; set; } = "";

  private string uniqueId = Path.GetRandomFileName() + "-twitterBtn";

  protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
  {
    // Sequence numbers are fixed so Blazor can diff this tree between renders; keep them unique
    // and stable when adding frames.
    __builder.OpenElement(0, "a");
    __builder.AddAttribute(1, "href", HrefLink);
    __builder.AddAttribute(2, "target", "_blank");
    __builder.AddAttribute(3, "class", "logo-btn logo-btn-social");
    __builder.AddAttribute(4, "style", CssStyles);
    __builder.AddAttribute(5, "aria-label", "View The Bazaar Twitter");
    __builder.AddMarkupContent(6, "\r\n    <?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n    ");
    __builder.OpenElement(7, "svg");
    __builder.AddAttribute(8, "version", "1.1");
    __builder.AddAttribute(9, "xmlns", "http://www.w3.org/2000/svg");
    __builder.AddAttribute(10, "xmlns:xlink", "http://www.w3.org/1999/xlink");
    __builder.AddAttribute(11, "x", "0px");
    __builder.AddAttribute(12, "y", "0px");
    // The path's coordinates run from 0 to about 300. A 600-unit box starting at -150 leaves 150
    // units of margin on each side, so the logo fills the middle half (300/600) of whatever box
    // the 100% width and height give it.
    __builder.AddAttribute(13, "viewBox", "-150 -150 600 600");
    __builder.AddAttribute(14, "xml:space", "preserve");
    __builder.AddAttribute(15, "width", "100%");
    __builder.AddAttribute(16, "height", "100%");
    __builder.AddAttribute(17, "fill", FillColor);
    __builder.AddAttribute(18, "style", CssStylesSVG);
    __builder.AddAttribute(19, "class", CssHoverClass);
    __builder.AddAttribute(20, "role", "img");
    // Ties the svg's accessible name to the title element, which carries this instance's random
    // id.
    __builder.AddAttribute(21, "aria-labelledby", uniqueId);
    __builder.OpenElement(22, "title");
    __builder.AddAttribute(23, "id", uniqueId);
    __builder.AddContent(24, "X (Twitter) | Play The Bazaar");
    __builder.CloseElement();
    __builder.AddMarkupContent(25, "\r\n    <path d=\"M178.57 127.15 290.27 0h-26.46l-97.03 110.38L89.34 0H0l117.13 166.93L0 300.25h26.46l102.4-116.59 81.8\r\n          116.59h89.34M36.01 19.54H76.66l187.13 262.13h-40.66\"></path>");
    __builder.CloseElement();
    __builder.CloseElement();
  }
}
