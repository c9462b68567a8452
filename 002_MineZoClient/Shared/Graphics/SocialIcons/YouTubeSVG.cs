/*
 * Renders a YouTube link as an anchor holding an inline SVG, with the same parameter set and
 * render steps as the other social icons. The caller chooses the href, fill and styles, while the
 * aria label and title text are fixed in the code.
 */
using Microsoft.AspNetCore.Components;

namespace MineZo.Client.Shared.Graphics.SocialIcons;

public class YouTubeSVG : ComponentBase
{
  [Parameter] public string CssHoverClass { get; set; }
  [Parameter] public string CssStyles { get; set; } = ""; 
  [Parameter] public string CssStylesSVG { get; set; } = "";
  [Parameter] public string FillColor { get; set; } = "white";
  [Parameter] public string HrefLink { get; set; } = "";  

  /// <summary>
  /// This is created once per instance, so it is stable across re-renders and distinct from the id
  /// of any other icon on the page.
  /// </summary>
  private string uniqueId = Path.GetRandomFileName() + "-youtubeBtn";

  /// <summary>
  /// Sequence numbers must stay constant and unique here because Blazor uses them to diff frames;
  /// any new frame needs a number not used elsewhere in the method.
  /// </summary>
  protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
  {
    __builder.OpenElement(0, "a");
    __builder.AddAttribute(1, "href", HrefLink);
    __builder.AddAttribute(2, "target", "_blank");
    __builder.AddAttribute(3, "class", "logo-btn logo-btn-social");
    __builder.AddAttribute(4, "style", CssStyles);
    __builder.AddAttribute(5, "aria-label", "View The Bazaar YouTube");
    __builder.AddMarkupContent(6, "\r\n  <?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n  ");
    __builder.OpenElement(7, "svg");
    __builder.AddAttribute(8, "version", "1.1");
    __builder.AddAttribute(9, "xmlns", "http://www.w3.org/2000/svg");
    __builder.AddAttribute(10, "xmlns:xlink", "http://www.w3.org/1999/xlink");
    __builder.AddAttribute(11, "x", "0px");
    __builder.AddAttribute(12, "y", "0px");
    // A 72-unit square that the 100% width and height stretch to fill the parent anchor.
    __builder.AddAttribute(13, "viewBox", "0 0 72 72");
    __builder.AddAttribute(14, "xml:space", "preserve");
    __builder.AddAttribute(15, "width", "100%");
    __builder.AddAttribute(16, "height", "100%");
    __builder.AddAttribute(17, "fill", FillColor);
    __builder.AddAttribute(18, "style", CssStylesSVG);
    __builder.AddAttribute(19, "class", CssHoverClass);
    __builder.AddAttribute(20, "role", "img");
    __builder.AddAttribute(21, "aria-labelledby", uniqueId);
    __builder.OpenElement(22, "title");
    __builder.AddAttribute(23, "id", uniqueId);
    __builder.AddContent(24, "YouTube | Play The Bazaar");
    __builder.CloseElement();
    // The path goes in as raw markup, so Blazor inserts it unescaped and treats it as one frame
    // instead of diffing its attributes.
    __builder.AddMarkupContent(25, "\r\n    <path d=\"M36.2,52.4c-4.8-0.2-9.4-0.3-14-0.5c-0.9,0-1.8-0.2-2.7-0.4c-2.1-0.5-3.5-1.7-4.1-3.8\r\n        c-0.6-1.6-0.8-3.4-0.8-5.1c-0.1-3.8-0.2-7.7-0.1-11.5c0-2.1,0.2-4.3,0.8-6.4c0.8-2.8,2.5-4.4,5.5-4.6c3.1-0.2,6.1-0.4,9.2-0.5\r\n        c4.1-0.1,8.2-0.1,12.3,0c3.1,0.1,6.1,0.2,9.2,0.5c3,0.2,4.8,1.7,5.5,4.6c0.4,1.6,0.6,3.2,0.7,4.8c0.1,3.6,0.2,7.2,0.1,10.8\r\n        c0,2.3-0.2,4.6-0.8,6.8c-0.6,2.1-1.8,3.7-4,4.3c-0.9,0.3-1.9,0.3-2.9,0.4C45.3,52,40.7,52.2,36.2,52.4z M30.7,28c0,5.4,0,10.6,0,16\r\n        c4.5-2.7,8.9-5.3,13.3-8C39.5,33.3,35.1,30.6,30.7,28z\"></path>");
    __builder.CloseElement();
    __builder.CloseElement();
  }
}
