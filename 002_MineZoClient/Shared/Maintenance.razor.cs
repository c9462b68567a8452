/*
 * Renders the maintenance notice inside one container div: a text block with a heading and a
 * paragraph, a framed SocialLinks strip, and an illustration. Every element carries the same
 * valueless scope attribute, so the component's isolated stylesheet selectors match it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MineZo.Client.Shared.Graphics;

namespace MineZo.Client.Shared;

public class Maintenance : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "maintenance-content-container");
        builder.AddAttribute(2, "b-mrv4drpi09");
        // The static text goes out as a single markup frame and is not diffed element by element,
        // so any change to it means replacing the whole string.
        builder.AddMarkupContent(3, "<div class=\"maintenance-text-container\" b-mrv4drpi09><h1 b-mrv4drpi09>PARDON THE DUST</h1>\r\n        <p b-mrv4drpi09>\r\n            We are currently undergoing maintenance, but we'll be right back! For now, check us out on\r\n            <a href=\"https://studio.example/\" target=\"_blank\" b-mrv4drpi09>Example Studio</a>.\r\n        </p></div>\r\n    ");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "style", "background-image: url(/images/border_brownScoopedThick.webp); background-size: contain; background-repeat: no-repeat; background-position: center;");
        builder.AddAttribute(6, "b-mrv4drpi09");
        // The border image sits on the wrapper div, not on SocialLinks. The component gets a fill
        // color, an inline style and five Hide flags set to true.
        builder.OpenComponent<SocialLinks>(7);
        builder.AddComponentParameter(8, "FillColor", "var(--bazaar-orange)");
        builder.AddComponentParameter(9, "CssStyles", "margin: 20px; padding-inline: 20px;");
        builder.AddComponentParameter(10, "HideInsta", true);
        builder.AddComponentParameter(11, "HideReddit", true);
        builder.AddComponentParameter(12, "HideSpotify", true);
        builder.AddComponentParameter(13, "HideTelegram", true);
        builder.AddComponentParameter(14, "HideTwitch", true);
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(15, "\r\n    <img class=\"maintenance-image\" src=\"/images/forklift.webp\" alt width=\"931\" height=\"660\" b-mrv4drpi09>");
        builder.CloseElement();
    }
}
