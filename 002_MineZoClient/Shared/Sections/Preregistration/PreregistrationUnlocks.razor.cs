/*
 * Renders a pre-registration rewards section: a page-break image followed by a CarouselSplitView
 * that receives five reward image paths, the title and description, the button class names and
 * inline style strings.
 */
using System.Collections.Generic;
using MineZo.Client.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace MineZo.Client.Shared.Sections.Preregistration
{
    public class PreregistrationUnlocks : ComponentBase
    {
        /// <summary>
        /// Defaults used unless the parent supplies its own title or description; both are passed
        /// through unchanged to CarouselSplitView.
        /// </summary>
        [Parameter]
        public string MainTitle { get; set; } = "Sign up & begin!";
        [Parameter]
        public string MainDescription { get; set; } = "Pre-register and instantly unlock the \"Vanguard Trailblazer\" Title reward.  You'll be on track to start earning additional rewards with each referral that successfully signs up with your promotional code.";

        /// <summary>
        /// Paths are relative and are passed in this order as ImagePaths, and the same list
        /// instance is handed over on each render.
        /// </summary>
        List<string> carouselImagePaths = new List<string>() { "images/pre-registration/prereg_reward1_lg.webp", "images/pre-registration/prereg_reward2_lg.webp", "images/pre-registration/prereg_reward3_lg.webp?v=1.1", "images/pre-registration/prereg_reward4_lg.webp", "images/pre-registration/prereg_reward5_lg.webp"};

        /// <summary>
        /// Only this component's own div and image carry the scope attribute; the carousel's markup
        /// is produced by CarouselSplitView.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "ptu-bg-container");
            builder.AddAttribute(2, "b-ua0q2mv25t");
            builder.AddMarkupContent(3, "<img class=\"pagebreak-art\" src=\"/images/pagebreak_brown.webp\" alt b-ua0q2mv25t>\r\n    ");

            builder.OpenComponent<CarouselSplitView>(4);
            builder.AddComponentParameter(5, "ImagePaths", carouselImagePaths);
            builder.AddComponentParameter(6, "MainTitle", MainTitle);
            builder.AddComponentParameter(7, "MainDescription", MainDescription);
            builder.AddComponentParameter(8, "ButtonsClassNext", "carousel-next");
            builder.AddComponentParameter(9, "ButtonsClassPrev", "carousel-prev");
            // Styles are passed as raw CSS text; the content container gets the background art and
            // half the width.
            builder.AddComponentParameter(10, "CSSCarouselContentContainerStyles", "background-image: url(/images/pre-registration/home_founder_bg.webp);  width: 50%;");
            builder.AddComponentParameter(11, "CSSCarouselStyles", "margin-block: 30px; width: 98%;");
            builder.AddComponentParameter(12, "CSSCarouselItemStyles", "align-items: flex-start;");
            builder.AddComponentParameter(13, "CSSCarouselImgStyles", " max-width: 375px;");
            builder.CloseComponent();

            builder.CloseElement();
        }
    }
}
