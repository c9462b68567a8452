/*
 * Renders a Twitch link as an anchor that wraps an inline SVG logo, built call by call on
 * RenderTreeBuilder. The parent sets the link target, fill colour and extra styles through
 * parameters. Each instance makes its own random id once, so the SVG's title element can label the
 * graphic for screen readers without clashing with other icons on the page.
 */
using Microsoft.AspNetCore.Components;

namespace MineZo.Client.Shared.Graphics.SocialIcons;

public class TwitchSVG : ComponentBase
{
  [Parameter] public string CssHoverClass { get; set; }
  [Parameter] public string CssStyles { get; set; } = ""; 
  [Parameter] public string CssStylesSVG { get; set; } = "";
  [Parameter] public string FillColor { get; set; } = "white";
  [Parameter] public string HrefLink { get; set; } = "";

  /// <summary>
  /// Path.GetRandomFileName serves only as a short random string here. As a field initializer it
  /// runs once per component instance, so the id stays the same across re-renders but differs
  /// between two icons on one page.
  /// </summary>
  private string uniqueId = Path.GetRandomFileName() + "-twitchBtn";

  /// <summary>
  /// Each integer is a sequence number that Blazor uses to match frames between renders, so keep
  /// each one fixed and unique within this method and append new numbers rather than renumbering.
  /// Attributes must come right after their OpenElement and before any child content or the next
  /// element.
  /// </summary>
  protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
  {
    __builder.OpenElement(0, "a");
    __builder.AddAttribute(1, "href", HrefLink);
    __builder.AddAttribute(2, "target", "_blank");
    __builder.AddAttribute(3, "class", "logo-btn logo-btn-social");
    __builder.AddAttribute(4, "style", CssStyles);
    __builder.AddAttribute(5, "aria-label", "View Larkfield\'s Twitch");
    __builder.AddMarkupContent(6, "\r\n  <?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n  ");
    __builder.OpenElement(7, "svg");
    __builder.AddAttribute(8, "version", "1.1");
    __builder.AddAttribute(9, "xmlns", "http://www.w3.org/2000/svg");
    __builder.AddAttribute(10, "xmlns:xlink", "http://www.w3.org/1999/xlink");
    __builder.AddAttribute(11, "x", "0px");
    __builder.AddAttribute(12, "y", "0px");
    __builder.AddAttribute(13, "viewBox", "0 0 72 72");
    __builder.AddAttribute(14, "xml:space", "preserve");
    __builder.AddAttribute(15, "width", "100%");
    __builder.AddAttribute(16, "height", "100%");
    // Set on the svg element, this fill is inherited by the paths below, which have no fill of
    // their own.
    __builder.AddAttribute(17, "fill", FillColor);
    __builder.AddAttribute(18, "style", CssStylesSVG);
    __builder.AddAttribute(19, "class", CssHoverClass);
    __builder.AddAttribute(20, "role", "img");
    // This must name the same id as the title element below, since both read the one uniqueId
    // field.
    __builder.AddAttribute(21, "aria-labelledby", uniqueId);
    __builder.OpenElement(22, "title");
    __builder.AddAttribute(23, "id", uniqueId);
    __builder.AddContent(24, "Twitch | Larkfield");
    __builder.CloseElement();
    __builder.AddMarkupContent(25, "\r\n    ");
    __builder.AddMarkupContent(26, "<g><path d=\"M21.1,18.6c10.7,0,21.5,0,32.3,0c0,0.2,0,0.4,0,0.7c0,7.1,0,14.2,0,21.4c0,0.4-0.1,0.7-0.4,0.9\r\n                c-2.9,2.9-5.8,5.9-8.7,8.8c-0.3,0.3-0.6,0.4-1,0.4c-1.9,0-3.9,0-5.8,0c-0.5,0-0.8,0.1-1.1,0.5c-1.2,1.3-2.5,2.5-3.7,3.8\r\n                c-0.2,0.3-0.5,0.4-0.9,0.4c-1.5,0-2.9,0-4.5,0c0-1.5,0-3,0-4.6c-2.9,0-5.8,0-8.7,0c0-0.3,0-0.5,0-0.7c0-8.2,0-16.4,0-24.6\r\n                c0-0.4,0.1-0.7,0.2-1.1c0.6-1.7,1.3-3.5,2-5.2C20.9,19,21,18.8,21.1,18.6z M31.5,44.9c0,1.5,0,3,0,4.6c0.2-0.2,0.4-0.3,0.5-0.5\r\n                c1.2-1.2,2.4-2.4,3.6-3.7c0.3-0.3,0.6-0.4,1-0.4c2.5,0,5.1,0,7.6,0c0.4,0,0.6-0.1,0.9-0.4c1.5-1.6,3.1-3.1,4.6-4.7\r\n                c0.3-0.3,0.4-0.6,0.4-1c0-5.4,0-10.8,0-16.3c0-0.2,0-0.4,0-0.7c-8.7,0-17.2,0-25.8,0c0,7.7,0,15.3,0,23\r\n                C26.6,44.9,29,44.9,31.5,44.9z\"></path>\r\n        <path d=\"M32.7,28.2c1.1,0,2.1,0,3.2,0c0,3.2,0,6.4,0,9.6c-1.1,0-2.1,0-3.2,0C32.7,34.6,32.7,31.4,32.7,28.2z\"></path>\r\n        <path d=\"M44.7,37.8c-1.1,0-2.2,0-3.2,0c0-3.2,0-6.4,0-9.6c1.1,0,2.1,0,3.2,0C44.7,31.4,44.7,34.6,44.7,37.8z\"></path></g>");
    __builder.CloseElement();
    __builder.CloseElement();
  }
}
