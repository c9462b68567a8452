/*
 * Renders a landing-page banner by building its Blazor render tree by hand: a background container
 * holds a title, a decoration row, three image carousel items with subtitles and descriptions, and
 * a clickable arrow. BuildRenderTree lays out the outer structure. It hands each inner block to a
 * private render method, either as a RenderFragment child of an ObserverWrapper or as an inline
 * call given an explicit sequence number. The three item blocks differ only in image list, class
 * name, transition delay and text parameters. Clicking the arrow calls a JavaScript function
 * through the injected IJSRuntime, passing the id of the next section.
 */
using System.Collections.Generic;
using MineZo.Client.Shared.Components;
using MineZo.Client.Shared.Graphics;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace MineZo.Client.Shared.Sections.Game
{
    public class WelcomeBanner : ComponentBase
    {
        /// <summary>
        /// Element id that RenderScrollArrow's click handler passes to the JavaScript scroll
        /// function.
        /// </summary>
        private const string NEXT_SECTION_ID = "heroes-abound";
        /// <summary>
        /// Added as a valueless attribute to every element this component emits itself, so styles
        /// scoped to the component through Blazor CSS isolation match them; elements rendered
        /// inside child components do not get it from here.
        /// </summary>
        private const string CSS_SCOPE = "b-hblaxznmzy";

        /// <summary>
        /// Filled by dependency injection before rendering and used only by scrollToTarget.
        /// </summary>
        [Inject] private IJSRuntime JSRuntime { get; set; }
        /// <summary>
        /// Concatenated into the outer container's inline style, so the default yields background:
        /// url(/images/bgArt_streetFaded.webp);.
        /// </summary>
        [Parameter] public string BgImagePath { get; set; } = "/images/bgArt_streetFaded.webp";
        [Parameter] public string Welcome { get; set; } = "Welcome";
        [Parameter] public string ToThe { get; set; } = "To The";
        [Parameter] public string Bazaar { get; set; } = "Bazaar";
        /// <summary>
        /// The numbered subtitle and description pairs feed the first, second and third content
        /// items in order. They default to empty strings, so unless they are set, each item renders
        /// an empty heading and an empty paragraph.
        /// </summary>
        [Parameter] public string Subtitle1 { get; set; } = "";
        [Parameter] public string Description1 { get; set; } = "";
        [Parameter] public string Subtitle2 { get; set; } = "";
        [Parameter] public string Description2 { get; set; } = "";
        [Parameter] public string Subtitle3 { get; set; } = "";
        [Parameter] public string Description3 { get; set; } = "";

        /// <summary>
        /// Shared by all three carousels; only the per-item transition style differs between them.
        /// </summary>
        private string carouselStyles = "aspect-ratio: 1/1; height: auto; max-width: 350px;";
        private string carouselImgStyles = "position: relative !important; max-width: 300px;";
        /// <summary>
        /// Each of these three lists goes to one content item's carousel as its ImagePaths
        /// parameter.
        /// </summary>
        private List<string> encountersImagePaths = new() {
              "/images/encounterFrame_ande.webp",
              "/images/encounterFrame_greenhart.webp",
              "/images/encounterFrame_juggler.webp",
            };
        private List<string> cardsImagePaths = new() {
              "/images/cardItem_bronze.webp",
              "/images/cardItem_silver.webp",
              "/images/cardItem_gold.webp",
            };
        private List<string> collectiblesImagePaths = new() {
              "/images/collItem_dooley.webp",
              "/images/collItem_pyg.webp",
              "/images/collItem_van.webp",
            };

        /// <summary>
        /// Sequence numbers are fixed literals so Blazor's diff can match nodes across renders. The
        /// three RenderContentItem calls take 18, 20 and 22 and each opens its own region, so their
        /// inner numbering can restart at zero without colliding with this method's numbers.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "welcome-container");
            builder.AddAttribute(2, "style", "background: url(" + BgImagePath + ");");
            builder.AddAttribute(3, CSS_SCOPE);

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "welcome-text-container");
            builder.AddAttribute(6, CSS_SCOPE);

            // RenderTitle is cast to a RenderFragment, so it runs only when ObserverWrapper
            // renders its ChildContent, using that component's builder and sequence space.
            builder.OpenComponent<ObserverWrapper>(7);
            builder.AddComponentParameter(8, "CSSStyles", "display: flex; flex-direction: column; align-items: center; z-index: 1;");
            builder.AddComponentParameter(9, "ChildContent", (RenderFragment)RenderTitle);
            builder.CloseComponent();

            // Markup text only reproduces the whitespace between elements.
            builder.AddMarkupContent(10, "\r\n        ");

            builder.OpenComponent<ObserverWrapper>(11);
            builder.AddComponentParameter(12, "CSSStyles", "display: flex; align-items: center; z-index: 1;");
            builder.AddComponentParameter(13, "ChildContent", (RenderFragment)RenderDecoration);
            builder.CloseComponent();

            builder.AddMarkupContent(14, "\r\n\r\n        ");

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "welcome-content-container");
            builder.AddAttribute(17, CSS_SCOPE);
            // Transition delays step through none, 0.25s and 0.5s, so each item's 0.7s fade starts
            // a quarter second after the previous one's once their transitions are triggered
            // together.
            RenderContentItem(builder, 18, encountersImagePaths, "observer-fadeInSlide-delay01", "transition: all 0.7s ease-in;", Subtitle1, Description1);
            builder.AddMarkupContent(19, "\r\n            ");
            RenderContentItem(builder, 20, cardsImagePaths, "observer-fadeInSlide-delay03", "transition: all 0.7s ease-in 0.25s;", Subtitle2, Description2);
            builder.AddMarkupContent(21, "\r\n            ");
            RenderContentItem(builder, 22, collectiblesImagePaths, "observer-fadeInSlide-delay05", "transition: all 0.7s ease-in 0.5s;", Subtitle3, Description3);
            builder.CloseElement();

            builder.AddMarkupContent(23, "\r\n\r\n        ");

            builder.OpenComponent<ObserverWrapper>(24);
            builder.AddComponentParameter(25, "CSSStyles", "z-index: 1;");
            builder.AddComponentParameter(26, "ClassName", "observer-fadeInSlide-delay02");
            builder.AddComponentParameter(27, "ChildContent", (RenderFragment)RenderScrollArrow);
            builder.CloseComponent();

            // Closes the text container and then the outer container opened at the top, matching
            // the two OpenElement calls.
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Emits an h1 holding Welcome, then a sub-container with two h2 headings, ToThe and
        /// Bazaar. AddContent writes the strings as text, so any markup in the parameters is
        /// escaped rather than rendered.
        /// </summary>
        private void RenderTitle(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "h1");
            builder.AddAttribute(1, CSS_SCOPE);
            builder.AddContent(2, Welcome);
            builder.CloseElement();
            builder.AddMarkupContent(3, "\r\n            ");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "welcome-text-container-sub");
            builder.AddAttribute(6, CSS_SCOPE);
            builder.OpenElement(7, "h2");
            builder.AddAttribute(8, "class", "to-the");
            builder.AddAttribute(9, CSS_SCOPE);
            builder.AddContent(10, ToThe);
            builder.CloseElement();
            builder.AddMarkupContent(11, "\r\n                ");
            builder.OpenElement(12, "h2");
            builder.AddAttribute(13, CSS_SCOPE);
            builder.AddContent(14, Bazaar);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Produces an empty div, a Quartrefoil filled with the CSS variable --bazaar-orange, and
        /// another empty div. The empty divs are raw markup strings, so the scope attribute is
        /// spliced into them by hand.
        /// </summary>
        private void RenderDecoration(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "welcome-decoration-container");
            builder.AddAttribute(2, CSS_SCOPE);
            builder.AddMarkupContent(3, "<div " + CSS_SCOPE + "></div>\r\n                ");
            builder.OpenComponent<Quartrefoil>(4);
            builder.AddComponentParameter(5, "FillColor", "var(--bazaar-orange)");
            builder.CloseComponent();
            builder.AddMarkupContent(6, "\r\n                <div " + CSS_SCOPE + "></div>");
            builder.CloseElement();
        }

        /// <summary>
        /// Wraps one content item in a region opened at the caller's sequence number, which gives
        /// the inner literals their own numbering space. The ChildContent lambda captures
        /// imagePaths, itemStyles, subtitle and description, so each of the three calls yields a
        /// fragment bound to its own arguments.
        /// </summary>
        private void RenderContentItem(RenderTreeBuilder builder, int sequence, List<string> imagePaths, string className, string itemStyles, string subtitle, string description)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "welcome-content-item-wrapper");
            builder.AddAttribute(2, CSS_SCOPE);
            builder.OpenComponent<ObserverWrapper>(3);
            builder.AddComponentParameter(4, "CSSStyles", "z-index: 1;");
            builder.AddComponentParameter(5, "ClassName", className);
            builder.AddComponentParameter(6, "ThresholdValue", 0.1f);
            builder.AddComponentParameter(7, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(0, "div");
                content.AddAttribute(1, "class", "welcome-content-item");
                content.AddAttribute(2, CSS_SCOPE);
                // Parameters are matched by name at render time: hidden buttons, Passive, a 3800
                // ms slide interval and a fade transition. The button class names are supplied
                // even though HideButtons is true.
                content.OpenComponent<CarouselComponent>(3);
                content.AddComponentParameter(4, "ImagePaths", imagePaths);
                content.AddComponentParameter(5, "HideButtons", true);
                content.AddComponentParameter(6, "Passive", true);
                content.AddComponentParameter(7, "SlideIntervalMS", 3800);
                content.AddComponentParameter(8, "TransitionStyle", "fade");
                content.AddComponentParameter(9, "ButtonsClassNext", "carousel-next-outset");
                content.AddComponentParameter(10, "ButtonsClassPrev", "carousel-prev-outset");
                content.AddComponentParameter(11, "CSSCarouselStyles", carouselStyles);
                content.AddComponentParameter(12, "CSSCarouselItemStyles", itemStyles);
                content.AddComponentParameter(13, "CSSCarouselImgStyles", carouselImgStyles);
                content.CloseComponent();
                content.AddMarkupContent(14, "\r\n                         ");
                content.OpenElement(15, "h2");
                content.AddAttribute(16, CSS_SCOPE);
                // Subtitle and description are added as text content, so HTML in them is escaped.
                content.AddContent(17, subtitle);
                content.CloseElement();
                content.AddMarkupContent(18, "\r\n                        ");
                content.OpenElement(19, "p");
                content.AddAttribute(20, CSS_SCOPE);
                content.AddContent(21, description);
                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The onclick callback is created through EventCallback.Factory with this component as
        /// receiver, so Blazor re-renders this component after the handler runs; the image is also
        /// marked not draggable.
        /// </summary>
        private void RenderScrollArrow(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "img");
            builder.AddAttribute(1, "draggable", "false");
            builder.AddAttribute(2, "class", "basic-icon next-section-down-arrow");
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => scrollToTarget(NEXT_SECTION_ID)));
            builder.AddAttribute(4, "src", " /images/arrow_orangeCircleChevron.webp");
            builder.AddAttribute(5, "width", "44");
            builder.AddAttribute(6, "height", "38");
            builder.AddAttribute(7, "alt", "Scroll to next section");
            builder.AddAttribute(8, CSS_SCOPE);
            builder.CloseElement();
        }

        /// <summary>
        /// Invokes the JavaScript function scrollToTarget, resolved from window, with the element
        /// id. Because this method is async void, the click handler returns before the interop call
        /// finishes and does not await its result.
        /// </summary>
        private async void scrollToTarget(string target)
        {
            await JSRuntime.InvokeVoidAsync("scrollToTarget", target);
        }
    }
}
