/*
 * Renders the tradeable-collectibles section: a container with a background image and a page
 * break, then a subcontainer holding a text column and a video framed by four corner divs. The
 * section number, title and description wrappers, and the media wrapper, each put z-index: 1 in
 * their CSSStyles. Only the media wrapper also gets a ClassName and ThresholdValue. Defaults give
 * "04" as the section number and an empty title and description, and the parameters are read in
 * lambdas at render time.
 */
using MineZo.Client.Shared.Components;
using MineZo.Client.Shared.Graphics;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared.Sections.Game;

public class TradeableCollectibles : ComponentBase
{
    [Parameter] public string SectionNumber { get; set; } = "04";
    [Parameter] public string Title { get; set; } = "";
    [Parameter] public string Description { get; set; } = "";

    /// <summary>
    /// Sequence numbers run from 0 to 36 and must stay fixed per call site, because the renderer
    /// diffs trees by them.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "tradeable-container");
        __builder.AddAttribute(2, "style", "background-image: url(/images/bgArt_beigeSewer.webp);");
        __builder.AddAttribute(3, "b-vu2c0dstrf");
        // The page break is raw, unencoded markup placed first inside the outer container and
        // before the subcontainer, so it renders above the text and media.
        __builder.AddMarkupContent(4, "<img draggable=\"false\" src=\"/images/pagebreak_brown.webp\" alt class=\"pagebreak-art\" b-vu2c0dstrf>\r\n  ");
        __builder.OpenElement(5, "div");
        __builder.AddAttribute(6, "class", "tradeable-subcontainer");
        __builder.AddAttribute(7, "b-vu2c0dstrf");
        __builder.OpenElement(8, "div");
        __builder.AddAttribute(9, "class", "tradeable-text-container");
        __builder.AddAttribute(10, "b-vu2c0dstrf");
        __builder.OpenComponent<global::MineZo.Client.Shared.Components.ObserverWrapper>(11);
        // z-index takes effect only on positioned elements or on flex and grid items, so whether
        // these wrappers stack above their siblings depends on the surrounding CSS.
        __builder.AddAttribute(12, "CSSStyles", "z-index: 1;");
        __builder.AddAttribute(13, "ChildContent", (RenderFragment)((__builder2) => {
            __builder2.OpenComponent<global::MineZo.Client.Shared.Graphics.SectionNumber>(14);
            __builder2.AddAttribute(15, "DisplayNumber", this.SectionNumber);
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(16, "\r\n      ");
        __builder.OpenComponent<global::MineZo.Client.Shared.Components.ObserverWrapper>(17);
        __builder.AddAttribute(18, "CSSStyles", "z-index: 1;");
        __builder.AddAttribute(19, "ChildContent", (RenderFragment)((__builder2) => {
            __builder2.OpenElement(20, "h1");
            __builder2.AddAttribute(21, "b-vu2c0dstrf");
            __builder2.AddContent(22, this.Title);
            __builder2.CloseElement();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(23, "\r\n      ");
        __builder.OpenComponent<global::MineZo.Client.Shared.Components.ObserverWrapper>(24);
        __builder.AddAttribute(25, "CSSStyles", "z-index: 1;");
        __builder.AddAttribute(26, "ChildContent", (RenderFragment)((__builder2) => {
            __builder2.OpenElement(27, "p");
            __builder2.AddAttribute(28, "b-vu2c0dstrf");
            // Description is written as encoded text, like Title, so HTML in it is not parsed.
            __builder2.AddContent(29, this.Description);
            __builder2.CloseElement();
        }));
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.AddMarkupContent(30, "\r\n    ");
        __builder.OpenComponent<global::MineZo.Client.Shared.Components.ObserverWrapper>(31);
        // width: 60vw ties the media column to the viewport rather than to its container; on a
        // 1920px-wide window that is 1152px.
        __builder.AddAttribute(32, "CSSStyles", "display: flex; flex-direction: column; align-items: center; width: 60vw; z-index: 1;");
        __builder.AddAttribute(33, "ClassName", "observer-fadeInSlide-delay01");
        __builder.AddAttribute(34, "ThresholdValue", 0.0f);
        __builder.AddAttribute(35, "ChildContent", (RenderFragment)((__builder2) => {
            // The four corner divs are empty, with distinct ids and a shared class, so all of
            // their appearance comes from CSS. The video is muted so autoplay is allowed, and its
            // query string is separate from the board video's.
            __builder2.AddMarkupContent(36, "<div class=\"tradeable-media-container\" b-vu2c0dstrf><div class=\"tradeable-media-border\" b-vu2c0dstrf><div id=\"tradeable-media-border-top-left-corner\" class=\"tradeable-media-border-corner\" b-vu2c0dstrf></div>\r\n          <div id=\"tradeable-media-border-top-right-corner\" class=\"tradeable-media-border-corner\" b-vu2c0dstrf></div>\r\n          <div id=\"tradeable-media-border-bottom-left-corner\" class=\"tradeable-media-border-corner\" b-vu2c0dstrf></div>\r\n          <div id=\"tradeable-media-border-bottom-right-corner\" class=\"tradeable-media-border-corner\" b-vu2c0dstrf></div></div>\r\n        <video autoplay controls muted loop b-vu2c0dstrf><source src=\"/videos/hero-select.mp4?v=1.1\" type=\"video/mp4\" b-vu2c0dstrf></video></div>");
        }));
        __builder.CloseComponent();
        // Closes the subcontainer and then the outer container, in the reverse of the order they
        // were opened.
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
