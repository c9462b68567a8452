/*
 * Renders the PvP section as a fixed tree: a fading page break, a text block with the section
 * number, title and description, a screenshot inside a border, and a robot image pinned to the
 * left. Each piece sits in its own ObserverWrapper. Only the robot's wrapper is given a ClassName
 * and ThresholdValue, and the others use the wrapper's defaults. The three string parameters are
 * read inside child-content lambdas at render time, and the section number shows "05" when a
 * parent sets none.
 */
using MineZo.Client.Shared.Components;
using MineZo.Client.Shared.Graphics;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared.Sections.Game;

public class PvPCombat : ComponentBase
{
    [Parameter] public string SectionNumber { get; set; } = "05";
    [Parameter] public string Title { get; set; } = "";
    [Parameter] public string Description { get; set; } = "";

    /// <summary>
    /// Sequence numbers run from 0 to 44 in source order and must stay fixed per call site, since
    /// the renderer matches old and new nodes by them when it updates.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "pvp-container");
        __builder.AddAttribute(2, "b-dhq1mvusoo");
        __builder.OpenComponent<global::MineZo.Client.Shared.Graphics.PagebreakFade>(3);
        // This FadeColor and the ScoopedBorder BgColor further down both read --brown-200, so a
        // retheme should change them together.
        __builder.AddAttribute(4, "FadeColor", "var(--brown-200)");
        __builder.CloseComponent();
        __builder.AddMarkupContent(5, "\r\n    ");
        __builder.OpenElement(6, "div");
        __builder.AddAttribute(7, "class", "pvp-text-container");
        __builder.AddAttribute(8, "b-dhq1mvusoo");
        __builder.OpenComponent<global::MineZo.Client.Shared.Components.ObserverWrapper>(9);
        __builder.AddAttribute(10, "ChildContent", (RenderFragment)((__builder2) => {
            __builder2.OpenComponent<global::MineZo.Client.Shared.Graphics.SectionNumber>(11);
            // The parameter is forwarded as-is, so whatever string the parent gives, such as "05",
            // is the number displayed.
            __builder2.AddAttribute(12, "DisplayNumber", this.SectionNumber);
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(13, "\r\n        ");
        __builder.OpenComponent<global::MineZo.Client.Shared.Components.ObserverWrapper>(14);
        __builder.AddAttribute(15, "ChildContent", (RenderFragment)((__builder2) => {
            __builder2.OpenElement(16, "h1");
            __builder2.AddAttribute(17, "b-dhq1mvusoo");
            // Title goes in as encoded text, so markup in it is shown literally rather than
            // parsed.
            __builder2.AddContent(18, this.Title);
            __builder2.CloseElement();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(19, "\r\n        ");
        __builder.OpenComponent<global::MineZo.Client.Shared.Components.ObserverWrapper>(20);
        __builder.AddAttribute(21, "ChildContent", (RenderFragment)((__builder2) => {
            __builder2.OpenComponent<global::MineZo.Client.Shared.Graphics.VerticalOrnament>(22);
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(23, "\r\n        ");
        __builder.OpenComponent<global::MineZo.Client.Shared.Components.ObserverWrapper>(24);
        __builder.AddAttribute(25, "ChildContent", (RenderFragment)((__builder2) => {
            __builder2.OpenElement(26, "p");
            __builder2.AddAttribute(27, "b-dhq1mvusoo");
            __builder2.AddContent(28, this.Description);
            __builder2.CloseElement();
        }));
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.AddMarkupContent(29, "\r\n    ");
        __builder.OpenComponent<global::MineZo.Client.Shared.Components.ObserverWrapper>(30);
        __builder.AddAttribute(31, "CSSStyles", "display: flex; justify-content: center;");
        __builder.AddAttribute(32, "ChildContent", (RenderFragment)((__builder2) => {
            __builder2.OpenComponent<global::MineZo.Client.Shared.Graphics.ScoopedBorder>(33);
            // The border container is capped at 1600px, so the 1400-wide screenshot inside it fits
            // without hitting the cap.
            __builder2.AddAttribute(34, "CSSBorderContainerStyles", "max-width: 1600px;");
            __builder2.AddAttribute(35, "BgColor", "var(--brown-200)");
            __builder2.AddAttribute(36, "ChildContent", (RenderFragment)((__builder3) => {
                // The width and height attributes let the browser reserve the image's box before
                // the file loads; CSS on pvp-image may still resize it.
                __builder3.AddMarkupContent(37, "<img draggable=\"false\" src=\"/images/pvp_screen.webp\" alt=\"PvP combat start screen\" class=\"pvp-image\" width=\"1400\" height=\"697\" b-dhq1mvusoo>");
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(38, "\r\n    ");
        __builder.OpenComponent<global::MineZo.Client.Shared.Components.ObserverWrapper>(39);
        // position: absolute with left: 0 takes the robot out of flow and pins it to the left edge
        // of the nearest positioned ancestor, so where it lands depends on the styles around
        // pvp-container.
        __builder.AddAttribute(40, "CSSStyles", "position: absolute; left: 0;");
        __builder.AddAttribute(41, "ClassName", "observer-fadeInSlideFromLeft");
        // This ThresholdValue of 0.5 differs from the defaults the other wrappers in this section
        // use.
        __builder.AddAttribute(42, "ThresholdValue", 0.5f);
        __builder.AddAttribute(43, "ChildContent", (RenderFragment)((__builder2) => {
            __builder2.AddMarkupContent(44, "<img draggable=\"false\" src=\"/images/robot_flying.webp\" alt=\"Flying robot\" class=\"pvp-robot\" width=\"500\" height=\"739\" b-dhq1mvusoo>");
        }));
        __builder.CloseComponent();
        // Closes pvp-container; it must be the last Close so the robot wrapper stays inside it.
        __builder.CloseElement();
    }
}
