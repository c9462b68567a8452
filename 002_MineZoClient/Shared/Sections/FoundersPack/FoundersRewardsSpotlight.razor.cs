/*
 * Shows a fixed two-slide spotlight for one reward tier: a title, two toggle buttons, a carousel
 * of two images, and description text for the selected slide. The single slideIndex field drives
 * all of it. Button clicks and the carousel's ActiveSlideIndexChanged callback both write it, and
 * each render passes it back to the carousel as RequestedSlideIndex. Both callbacks are
 * EventCallbacks bound to this component, so writing the field is followed by a re-render. That
 * re-render updates the button classes and text and lets the carousel move to the new index.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

namespace MineZo.Client.Shared.Sections.FoundersPack
{
    public class FoundersRewardsSpotlight : ComponentBase
    {
        const string Title = "Tier 3: Founder's Vinyl / Digital";
        const string Subtitle = "Spotlight";
        const string VinylButtonText = "Physical Vinyl";
        const string DigitalButtonText = "Digital Album";

        /// <summary>
        /// Pieces of one paragraph, split so the first, third and fifth pieces can be wrapped in
        /// strong elements while the rest stay plain text.
        /// </summary>
        const string VinylDescription1 = "The first 5,000 ";
        const string VinylDescription2 = "Tier 3 purchases will receive an exclusive 12\" foil-stamped, embossed, numbered vinyl album featuring ";
        const string VinylDescription3 = "A-side: Collector's Edition ";
        const string VinylDescription4 = "and ";
        const string VinylDescription5 = "B-side: The Grand Bazaar.";
        const string VinylDescription6 = "Founder's Vinyl includes a 12-page 12\" artbook featuring character sketches and poster cutouts.";
        const string VinylDescription7 = "Secure yours before they run out!";

        const string DigitalDescription1 = "Take control of your in-game audio experience.";
        const string DigitalDescription2 = "The limited-time Collector's Edition digital album lets you play the songs of The Bazaar whenever you like, including 8 unique tracks limited to the Tier 3 pack.";
        const string DigitalDescription3 = "Isn't that music to your ears?";

        [Inject] private ILogger<FoundersRewardsSpotlight> Logger { get; set; }
        [Inject] private IJSRuntime JS { get; set; }

        /// <summary>
        /// 0 selects the vinyl slide and 1 the digital slide; the button classes, the carousel's
        /// requested index and the text branch all read this value.
        /// </summary>
        private int slideIndex = 0;

        /// <summary>
        /// Order matters: positions 0 and 1 must match the vinyl and digital indices used by the
        /// buttons and the text below.
        /// </summary>
        private List<string> SpotlightCarouselImagePaths = new List<string>
        {
            "/images/founderspack/FoundersReward_Tier3_PhysicalVinyl.webp?v=1.2",
            "/images/founderspack/FoundersReward_Tier3_DigitalAlbum.webp",
        };

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "founders-rewards-spotlight");

            builder.OpenElement(2, "p");
            builder.AddAttribute(3, "class", "founders-rewards-spotlight-subtitle");
            builder.AddContent(4, Subtitle);
            builder.CloseElement();

            builder.OpenElement(5, "h1");
            builder.AddAttribute(6, "class", "founders-rewards-spotlight-title");
            builder.AddContent(7, Title);
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "founders-rewards-spotlight-buttons");
            builder.OpenElement(10, "button");
            // The button for the slide not shown gets inactive-btn; the selected one gets an empty
            // class.
            builder.AddAttribute(11, "class", slideIndex != 0 ? "inactive-btn" : "");
            // Clicking sets slideIndex. The re-render then hands the new index to the carousel,
            // whose OnParametersSet moves the slide.
            builder.AddAttribute(12, "onclick", EventCallback.Factory.Create(this, () => SetActiveSlideIndex(0)));
            builder.AddContent(13, VinylButtonText);
            builder.CloseElement();
            builder.AddMarkupContent(14, " ");
            builder.OpenElement(15, "button");
            builder.AddAttribute(16, "class", slideIndex != 1 ? "inactive-btn" : "");
            builder.AddAttribute(17, "onclick", EventCallback.Factory.Create(this, () => SetActiveSlideIndex(1)));
            builder.AddContent(18, DigitalButtonText);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "founders-rewards-spotlight-carousel");
            // Only ImagePaths is given, so the carousel uses its plain image branch and, with
            // Passive left false, manual mode.
            builder.OpenComponent<FoundersRewardsCarousel>(21);
            builder.AddComponentParameter(22, nameof(FoundersRewardsCarousel.ImagePaths), SpotlightCarouselImagePaths);
            builder.AddComponentParameter(23, nameof(FoundersRewardsCarousel.RequestedSlideIndex), slideIndex);
            // When the user moves the carousel with its own arrows, the new index is reported back
            // here, keeping the buttons and text in step with the visible slide.
            builder.AddComponentParameter(24, nameof(FoundersRewardsCarousel.ActiveSlideIndexChanged), EventCallback.Factory.Create<int>(this, SetActiveSlideIndex));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "founders-rewards-spotlight-carousel-text");
            // Any slideIndex other than 0 or 1 leaves the text container empty.
            if (slideIndex == 0)
            {
                builder.OpenElement(27, "p");
                builder.OpenElement(28, "strong");
                builder.AddContent(29, VinylDescription1);
                builder.CloseElement();
                builder.AddMarkupContent(30, " ");
                builder.AddContent(31, VinylDescription2);
                builder.AddMarkupContent(32, " ");
                builder.OpenElement(33, "strong");
                builder.AddContent(34, VinylDescription3);
                builder.CloseElement();
                builder.AddMarkupContent(35, " ");
                builder.AddContent(36, VinylDescription4);
                builder.AddMarkupContent(37, " ");
                builder.OpenElement(38, "strong");
                builder.AddContent(39, VinylDescription5);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(40, "p");
                builder.AddContent(41, VinylDescription6);
                builder.CloseElement();

                builder.OpenElement(42, "p");
                builder.OpenElement(43, "strong");
                builder.AddContent(44, VinylDescription7);
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (slideIndex == 1)
            {
                builder.OpenElement(50, "p");
                builder.OpenElement(51, "strong");
                builder.AddContent(52, DigitalDescription1);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(53, "p");
                builder.AddContent(54, DigitalDescription2);
                builder.CloseElement();

                builder.OpenElement(55, "p");
                builder.AddContent(56, DigitalDescription3);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Only assigns the field; the re-render comes from the EventCallback dispatch that called
        /// it, not from this method.
        /// </summary>
        private void SetActiveSlideIndex(int index)
        {
            slideIndex = index;
        }
    }
}
