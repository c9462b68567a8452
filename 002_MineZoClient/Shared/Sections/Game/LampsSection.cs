/*
 * Renders a game page section as a fixed tree: a container with a background image holding three
 * stacked lamp images, then a page-break image, then a text block with the section number, title
 * and description, and last a looping video inside a border. Each visible piece sits in its own
 * ObserverWrapper. Some wrappers are given a ClassName, CSSStyles or ThresholdValue, and the rest
 * fall back to that component's defaults. The three string parameters are the only inputs, and
 * they are read inside child-content lambdas, so a parent that changes them gets the new text on
 * the next render.
 */
using MineZo.Client.Shared.Components;
using MineZo.Client.Shared.Graphics;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared.Sections.Game
{
    public class LampsSection : ComponentBase
    {
        /// <summary>
        /// Passed unchanged as DisplayNumber to the SectionNumber graphic, so a parent that sets
        /// nothing gets "03" shown.
        /// </summary>
        [Parameter] public string SectionNumber { get; set; } = "03";
        /// <summary>
        /// Title and Description default to empty, so the h1 and p below render with no text until
        /// a parent supplies them.
        /// </summary>
        [Parameter] public string Title { get; set; } = "";
        [Parameter] public string Description { get; set; } = "";

        /// <summary>
        /// Fixed id on the text container, so a URL fragment of #the-board or a lookup by id lands
        /// on that block; links built on that fragment stop landing if it is renamed.
        /// </summary>
        private const string SECTION_ID = "the-board";

        /// <summary>
        /// Sequence numbers here run from 0 to 63 in source order and must stay fixed per call
        /// site, because the renderer diffs successive trees by them; renumbering or reusing one
        /// makes it compare the wrong nodes or rebuild them.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "lamps-section-container");
            __builder.AddAttribute(2, "style", "background-image: url(/images/bgArt_brownFadedRoomWindow.webp);");
            __builder.AddAttribute(3, "b-nf42kbooew");
            __builder.OpenElement(4, "div");
            __builder.AddAttribute(5, "class", "lamps-section-lamps-container");
            __builder.AddAttribute(6, "b-nf42kbooew");
            // Each of the three lamp layers gets its own wrapper with a different ClassName and a
            // rising ThresholdValue (0.0, then 0.4, then 0.6), so each layer can be tuned apart;
            // layer 3 comes first in the markup and layer 1 last.
            __builder.OpenComponent<global::MineZo.Client.Shared.Components.ObserverWrapper>(7);
            __builder.AddAttribute(8, "ClassName", "observer-fadeInSlideDown");
            __builder.AddAttribute(9, "CSSStyles", "display: flex; justify-content: center;");
            __builder.AddAttribute(10, "ThresholdValue", 0.0f);
            __builder.AddAttribute(11, "ChildContent", (RenderFragment)((__builder2) => {
                // Raw markup is inserted without encoding, so the string must stay well-formed
                // HTML; the empty alt marks the image as decorative.
                __builder2.AddMarkupContent(12, "<img class=\"lamps-section-lamps\" src=\"/images/lamps_layer3.webp\" alt b-nf42kbooew>");
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(13, "\r\n        ");
            __builder.OpenComponent<global::MineZo.Client.Shared.Components.ObserverWrapper>(14);
            __builder.AddAttribute(15, "ClassName", "observer-fadeInSlideDown-delay01");
            __builder.AddAttribute(16, "CSSStyles", "display: flex; justify-content: center;");
            __builder.AddAttribute(17, "ThresholdValue", 0.4f);
            __builder.AddAttribute(18, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddMarkupContent(19, "<img class=\"lamps-section-lamps\" src=\"/images/lamps_layer2.webp\" alt b-nf42kbooew>");
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(20, "\r\n        ");
            __builder.OpenComponent<global::MineZo.Client.Shared.Components.ObserverWrapper>(21);
            __builder.AddAttribute(22, "ClassName", "observer-fadeInSlideDown-delay02");
            __builder.AddAttribute(23, "CSSStyles", "display: flex; justify-content: center;");
            __builder.AddAttribute(24, "ThresholdValue", 0.6f);
            __builder.AddAttribute(25, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddMarkupContent(26, "<img class=\"lamps-section-lamps\" src=\"/images/lamps_layer1.webp\" alt b-nf42kbooew>");
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            // This raw markup places the page-break image between the lamp block and the text
            // block, outside both containers.
            __builder.AddMarkupContent(27, "\r\n    <img draggable=\"false\" class=\"pagebreak-art\" src=\"/images/pagebreak_brown.webp\" alt b-nf42kbooew>\r\n    ");
            __builder.OpenElement(28, "div");
            __builder.AddAttribute(29, "id", SECTION_ID);
            __builder.AddAttribute(30, "class", "lamps-section-text-container");
            __builder.AddAttribute(31, "b-nf42kbooew");
            __builder.OpenComponent<global::MineZo.Client.Shared.Components.ObserverWrapper>(32);
            // This wrapper and the two after it get no ClassName or ThresholdValue, which leaves
            // those to the wrapper's own defaults.
            __builder.AddAttribute(33, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::MineZo.Client.Shared.Graphics.SectionNumber>(34);
                __builder2.AddAttribute(35, "DisplayNumber", this.SectionNumber);
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(36, "\r\n        ");
            __builder.OpenComponent<global::MineZo.Client.Shared.Components.ObserverWrapper>(37);
            __builder.AddAttribute(38, "CSSStyles", "display: flex; justify-content: center;");
            __builder.AddAttribute(39, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenElement(40, "h1");
                __builder2.AddAttribute(41, "b-nf42kbooew");
                // AddContent writes Title as text, so any tags inside it show as characters
                // instead of being parsed as HTML; Description below is handled the same way.
                __builder2.AddContent(42, this.Title);
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(43, "\r\n        ");
            __builder.OpenComponent<global::MineZo.Client.Shared.Components.ObserverWrapper>(44);
            __builder.AddAttribute(45, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::MineZo.Client.Shared.Graphics.VerticalOrnament>(46);
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(47, "\r\n        ");
            __builder.OpenComponent<global::MineZo.Client.Shared.Components.ObserverWrapper>(48);
            __builder.AddAttribute(49, "CSSStyles", "display: flex; justify-content: center;");
            __builder.AddAttribute(50, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenElement(51, "p");
                __builder2.AddAttribute(52, "b-nf42kbooew");
                __builder2.AddContent(53, this.Description);
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(54, "\r\n    ");
            // The video block uses a column flex layout. ScoopedBorder is capped at 1600px wide,
            // and the ClassName and ThresholdValue it gets differ from those on the lamp wrappers.
            __builder.OpenComponent<global::MineZo.Client.Shared.Components.ObserverWrapper>(55);
            __builder.AddAttribute(56, "CSSStyles", "display: flex; flex-direction: column; align-items: center;");
            __builder.AddAttribute(57, "ClassName", "observer-fadeInSlide-delay01");
            __builder.AddAttribute(58, "ThresholdValue", 0.0f);
            __builder.AddAttribute(59, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::MineZo.Client.Shared.Graphics.ScoopedBorder>(60);
                __builder2.AddAttribute(61, "CSSBorderContainerStyles", "max-width: 1600px;");
                __builder2.AddAttribute(62, "ChildContent", (RenderFragment)((__builder3) => {
                    // muted lets most browsers honour autoplay. The query string is part of the
                    // source URL, so changing it makes the browser request the file as a new
                    // resource.
                    __builder3.AddMarkupContent(63, "<video class=\"lamps-section-image\" autoplay controls muted loop b-nf42kbooew><source src=\"/videos/the-board.mp4?v=1.0\" type=\"video/mp4\" b-nf42kbooew></video>");
                }));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            // Closes the outer container opened first; every Open above must be matched by a Close
            // in reverse order, or the tree is malformed.
            __builder.CloseElement();
        }
    }
}
