using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using MineZo.Client.Shared.Graphics;

namespace MineZo.Client.Shared.Navigation;

public class Footer : ComponentBase
{
  /// <summary>
  /// This is the CSS isolation scope marker. It is added as a bare attribute on the built elements
  /// and is also written literally inside the raw markup strings below, so changing it here alone
  /// would leave those strings outside the scoped styles.
  /// </summary>
  private const string ScopeAttribute = "b-jbjnyziql7";
  private const string AccentColor = "var(--bazaar-orange)";

  /// <summary>
  /// Read from the local clock once, when the component instance is created, so an instance that
  /// lives across a year change keeps showing the old year.
  /// </summary>
  private string copyrightYear = DateTime.Now.Year.ToString();

  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenElement(0, "footer");
    // This overload takes only a name and adds the attribute with no value, which is what scoped
    // CSS selectors match on.
    builder.AddAttribute(1, ScopeAttribute);

    builder.OpenElement(2, "div");
    builder.AddAttribute(3, "class", "footer-container");
    builder.AddAttribute(4, "style", "background-image: url(/images/bgArt_brownFooter.webp)");
    builder.AddAttribute(5, ScopeAttribute);

    builder.OpenElement(6, "div");
    builder.AddAttribute(7, "class", "footer-top");
    builder.AddAttribute(8, ScopeAttribute);

    builder.OpenElement(9, "div");
    builder.AddAttribute(10, "class", "footer-topLeft");
    builder.AddAttribute(11, ScopeAttribute);
    builder.AddMarkupContent(12,
      "<a href=\"/\" b-jbjnyziql7><img draggable=\"false\" class=\"footer-logo-btn\" src=\"/images/bazaarLogo_small.webp\" "
      + "alt=\"The Bazaar logo\" width=\"429\" height=\"200\" b-jbjnyziql7></a>\r\n                ");
    builder.OpenComponent<TempoLogo>(13);
    // The logo component and the social links both get the same CSS variable as their fill, so the
    // stylesheet decides the actual colour.
    builder.AddComponentParameter(14, "FillColor", AccentColor);
    builder.CloseComponent();
    builder.CloseElement();

    builder.AddMarkupContent(15, "\r\n            ");

    builder.OpenElement(16, "div");
    builder.AddAttribute(17, "class", "footer-topRight");
    builder.AddAttribute(18, ScopeAttribute);
    builder.OpenComponent<SocialLinks>(19);
    builder.AddComponentParameter(20, "FillColor", AccentColor);
    // Five of the SocialLinks flags are set to true here, and SocialLinks alone decides what each
    // one changes.
    builder.AddComponentParameter(21, "HideInsta", true);
    builder.AddComponentParameter(22, "HideReddit", true);
    builder.AddComponentParameter(23, "HideSpotify", true);
    builder.AddComponentParameter(24, "HideTelegram", true);
    builder.AddComponentParameter(25, "HideTwitch", true);
    builder.CloseComponent();
    builder.CloseElement();

    // Closes footer-top, which leaves footer-container open for the bottom row.
    builder.CloseElement();

    builder.AddMarkupContent(26, "\r\n        ");

    builder.OpenElement(27, "div");
    builder.AddAttribute(28, "class", "footer-bottom");
    builder.AddAttribute(29, ScopeAttribute);
    builder.AddMarkupContent(30,
      "<div class=\"footer-bottom-leftColsContainer\" b-jbjnyziql7><div class=\"footer-bottom-leftCols\" b-jbjnyziql7><h2 class=\"footer-borderBottom\" b-jbjnyziql7>BROWSE</h2>\r\n"
      + "                    <a href=\"/\" b-jbjnyziql7>Bazaar Home</a>\r\n"
      + "                    <a href=\"/game\" b-jbjnyziql7>Game</a>\r\n"
      + "                    <a href=\"/faq\" b-jbjnyziql7>FAQ</a>\r\n"
      + "                    <a href=\"/community\" b-jbjnyziql7>Community</a>\r\n"
      + "                    <a href=\"/press\" b-jbjnyziql7>Press</a></div>\r\n"
      + "                <div class=\"footer-bottom-leftCols\" b-jbjnyziql7><h2 class=\"footer-borderBottom\" b-jbjnyziql7>RESOURCES</h2>\r\n"
      + "                    <a href=\"https://dranero.com/\" target=\"_blank\" b-jbjnyziql7>Larkfield Home</a>\r\n"
      + "                    <a href=\"https://dranero.com/careers/\" target=\"_blank\" b-jbjnyziql7>Careers</a>\r\n"
      + "                    <a href=\"mailto:support@evdanex.com\" target=\"_blank\" b-jbjnyziql7>Support</a></div></div>\r\n\r\n            ");

    builder.OpenElement(31, "div");
    builder.AddAttribute(32, ScopeAttribute);

    builder.OpenElement(33, "p");
    builder.AddAttribute(34, "class", "footer-borderBottom");
    builder.AddAttribute(35, "style", "padding-left: 20px;");
    builder.AddAttribute(36, ScopeAttribute);
    builder.AddMarkupContent(37, "© ");
    // AddContent HTML-encodes the year, unlike the AddMarkupContent strings, which go in as raw
    // HTML.
    builder.AddContent(38, copyrightYear);
    builder.AddContent(39, " RALMEDOR Entertainment, Inc. All rights reserved.");
    builder.CloseElement();

    builder.AddMarkupContent(40, "\r\n                ");
    builder.AddMarkupContent(41,
      "<div class=\"footer-bottom-legalLinks\" b-jbjnyziql7><a href=\"https://dranero.com/privacy-policy/\" target=\"_blank\" b-jbjnyziql7>Privacy Policy</a>\r\n"
      + "                    <a href=\"/terms-and-conditions\" target=\"_blank\" b-jbjnyziql7>Terms of Service</a>\r\n"
      + "                    <a href=\"https://dranero.com/cookie-policy/\" target=\"_blank\" b-jbjnyziql7>Cookie Policy</a>\r\n"
      + "                    <a href=\"https://dranero.com/contacts/\" target=\"_blank\" b-jbjnyziql7>Contact Us</a></div>");

    // These four closes unwind, in order, the unnamed div, footer-bottom, footer-container and the
    // footer element.
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();
  }
}
