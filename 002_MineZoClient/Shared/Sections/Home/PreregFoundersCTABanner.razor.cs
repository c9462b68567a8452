/*
 * Renders a two-panel call-to-action banner. One panel leads to the pre-registration page and the
 * other to the founders page. Each panel has a two-line heading from parameters and an image
 * button, and two character images follow both panels. The panels share the same structure and
 * class names and differ only in background image, text, aria label and target route. Clicks go to
 * two private methods that call NavigationManager. The component keeps no state of its own, so
 * each render depends only on the four title parameters.
 */
using MineZo.Client.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace MineZo.Client.Shared.Sections.Home
{
    public class PreregFoundersCTABanner : ComponentBase
    {
        /// <summary>
        /// Added as a valueless attribute on built elements and also written literally inside the
        /// raw image markup strings. The two must stay identical so scoped styles reach both.
        /// </summary>
        private const string CssScope = "b-2g3kpwmw5u";

        /// <summary>
        /// Set by dependency injection, not by a parent. It is used only from the two click
        /// handlers.
        /// </summary>
        [Inject] private NavigationManager NavManager { get; set; }

        /// <summary>
        /// Each Top/Bottom pair fills the two stacked h2 headings of one panel. The values are
        /// rendered as text, so any HTML in them is shown literally.
        /// </summary>
        [Parameter] public string PreRegTitleTop { get; set; } = "Pre-register";
        [Parameter] public string PreRegTitleBottom { get; set; } = "today";
        [Parameter] public string FoundersTitleTop { get; set; } = "Founder's";
        [Parameter] public string FoundersTitleBottom { get; set; } = "packs";

        private void NavigateToPreregistrationLandingPage()
        {
            // forceLoad false keeps the move inside the client-side router instead of reloading
            // the page. replace false adds a history entry, so Back returns to this page.
            NavManager.NavigateTo("/pre-registration", false, false);
        }

        private void NavigateToFoundersLandingPage()
        {
            // Uses the same options as the pre-registration handler, but for the founders route.
            NavManager.NavigateTo("/founders", false, false);
        }

        /// <summary>
        /// Tree shape: an outer background div holds a content div with two panel divs. A
        /// characters div sits after the content div inside the outer div.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "prereg-founders-cta-banner-bg-container");
            builder.AddAttribute(2, CssScope);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "prereg-founders-cta-banner-content-container");
            builder.AddAttribute(5, CssScope);

            // Pre-registration section
            builder.OpenElement(6, "div");
            // Both panels reuse these class names and differ only in the inline background-image.
            // A style change to these classes therefore affects both panels.
            builder.AddAttribute(7, "class", "prereg-founders-cta-banner-section-bg-container");
            builder.AddAttribute(8, "style", "background-image: url(/images/home/home_prereg_bg.webp)");
            builder.AddAttribute(9, CssScope);
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "prereg-founders-cta-banner-section-container");
            builder.AddAttribute(12, CssScope);

            // The heading wrapper uses the plain observer-fadeInSlide class. The button wrapper
            // below uses the delay02 variant.
            builder.OpenComponent<ObserverWrapper>(13);
            builder.AddComponentParameter(14, "CSSStyles", "text-align: center;");
            builder.AddComponentParameter(15, "ClassName", "observer-fadeInSlide");
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(17, "div");
                content.AddAttribute(18, "class", "prereg-founders-cta-banner-section-title-container");
                content.AddAttribute(19, CssScope);
                content.OpenElement(20, "h2");
                content.AddAttribute(21, CssScope);
                content.AddContent(22, PreRegTitleTop);
                content.CloseElement();
                // This whitespace text node separates the two headings as in the source markup.
                // Removing it can change spacing if the headings are laid out inline.
                content.AddMarkupContent(23, "\r\n                        ");
                content.OpenElement(24, "h2");
                content.AddAttribute(25, CssScope);
                content.AddContent(26, PreRegTitleBottom);
                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(27, "\r\n                ");

            builder.OpenComponent<ObserverWrapper>(28);
            builder.AddComponentParameter(29, "CSSStyles", "display: flex; justify-content: center; margin-top: 20px;");
            builder.AddComponentParameter(30, "ClassName", "observer-fadeInSlide-delay02");
            builder.AddAttribute(31, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(32, "button");
                content.AddAttribute(33, "class", "founders-banner-btn-container");
                content.AddAttribute(34, "aria-label", "Sign up");
                // A click anywhere on the button, including its image, runs this navigation. The
                // image carries no handler of its own.
                content.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToPreregistrationLandingPage));
                content.AddAttribute(36, CssScope);
                // The image is static markup inside the button. Its alt text describes the action,
                // since the button has no visible text.
                content.AddMarkupContent(37, "<img src=\"images/home/home_prereg_cta.webp\" draggable=\"false\" width=\"600\" height=\"358\" class=\"prereg-founders-cta-banner-btn\" alt=\"Pre-register to start earning in-game rewards\" b-2g3kpwmw5u>");
                content.CloseElement();
            }));
            builder.CloseComponent();

            // These close the section container and then the panel background. The founders panel
            // below therefore opens at the same depth, inside the content container.
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(38, "\r\n        ");

            // Founder's packs section
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "prereg-founders-cta-banner-section-bg-container");
            builder.AddAttribute(41, "style", "background-image: url(/images/home/home_founder_bg.webp)");
            builder.AddAttribute(42, CssScope);
            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "prereg-founders-cta-banner-section-container");
            builder.AddAttribute(45, CssScope);

            // This block repeats the pre-registration panel's structure with its own sequence
            // numbers, 46 to 70. The two blocks must not share numbers, because both are children
            // of the same content container.
            builder.OpenComponent<ObserverWrapper>(46);
            builder.AddComponentParameter(47, "CSSStyles", "text-align: center;");
            builder.AddComponentParameter(48, "ClassName", "observer-fadeInSlide");
            builder.AddAttribute(49, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(50, "div");
                content.AddAttribute(51, "class", "prereg-founders-cta-banner-section-title-container");
                content.AddAttribute(52, CssScope);
                content.OpenElement(53, "h2");
                content.AddAttribute(54, CssScope);
                content.AddContent(55, FoundersTitleTop);
                content.CloseElement();
                content.AddMarkupContent(56, "\r\n                        ");
                content.OpenElement(57, "h2");
                content.AddAttribute(58, CssScope);
                content.AddContent(59, FoundersTitleBottom);
                content.CloseElement();
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(60, "\r\n                ");

            builder.OpenComponent<ObserverWrapper>(61);
            builder.AddComponentParameter(62, "CSSStyles", "display: flex; justify-content: center; margin-top: 20px;");
            builder.AddComponentParameter(63, "ClassName", "observer-fadeInSlide-delay02");
            builder.AddAttribute(64, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(65, "button");
                content.AddAttribute(66, "class", "founders-banner-btn-container");
                content.AddAttribute(67, "aria-label", "View Founders Packs");
                // This is bound to the founders handler. The button markup otherwise matches the
                // pre-registration button apart from the label and image.
                content.AddAttribute(68, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToFoundersLandingPage));
                content.AddAttribute(69, CssScope);
                content.AddMarkupContent(70, "<img src=\"images/home/home_founder_cta.webp\" draggable=\"false\" width=\"600\" height=\"358\" class=\"prereg-founders-cta-banner-btn\" alt=\"Gain access to closed beta and instant collectibles\" b-2g3kpwmw5u>");
                content.CloseElement();
            }));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            // The third close ends the shared content container. The character art that follows is
            // therefore a sibling of it inside the outer background div.
            builder.CloseElement();
            builder.AddMarkupContent(71, "\r\n    ");

            // Character art
            builder.OpenElement(72, "div");
            builder.AddAttribute(73, "class", "prereg-img-characters-container");
            builder.AddAttribute(74, CssScope);

            builder.OpenComponent<ObserverWrapper>(75);
            builder.AddComponentParameter(76, "CSSStyles", "text-align: center;");
            // The two character images use different animation class names. Their alt attribute is
            // empty, which marks them as decorative for screen readers.
            builder.AddComponentParameter(77, "ClassName", "observer-fadeInSlideFromLeft");
            builder.AddAttribute(78, "ChildContent", (RenderFragment)(content =>
            {
                content.AddMarkupContent(79, "<img draggable=\"false\" alt class=\"prereg-img-character-left\" src=\"images/home/home_prereg_character.webp\" b-2g3kpwmw5u>");
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(80, "\r\n        ");

            builder.OpenComponent<ObserverWrapper>(81);
            builder.AddComponentParameter(82, "CSSStyles", "text-align: center;");
            builder.AddComponentParameter(83, "ClassName", "observer-fadeInSlideRight");
            builder.AddAttribute(84, "ChildContent", (RenderFragment)(content =>
            {
                content.AddMarkupContent(85, "<img draggable=\"false\" alt class=\"prereg-img-character-right\" src=\"images/home/home_founder_character.webp\" b-2g3kpwmw5u>");
            }));
            builder.CloseComponent();

            builder.CloseElement();
            // These close the characters container and then the outer background div, which leaves
            // the builder at the depth it started.
            builder.CloseElement();
        }
    }
}
