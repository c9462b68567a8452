/*
 * Renders the pre-registration section: a heading and paragraph from Title and Description, a
 * sign-up button that navigates to /signup, and a row of five reward images. The row comes from
 * five calls to AddRewardArt. Each call passes a base sequence number, an observer class name and
 * a fixed image markup string. Whitespace markup between the calls takes the sequence numbers left
 * in the gaps between the helper's ranges, so every frame in the row has its own number.
 */
using MineZo.Client.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace MineZo.Client.Shared.Sections.Home
{
    public class PreregistrationBanner : ComponentBase
    {
        /// <summary>
        /// Used as a valueless attribute on built elements and written literally in every markup
        /// string here, including the five reward images. A new value must be applied to both.
        /// </summary>
        private const string CssScope = "b-p4xjrqiqam";

        /// <summary>
        /// Injected by the framework. It is used only by the sign-up click handler.
        /// </summary>
        [Inject] private NavigationManager NavManager { get; set; }

        /// <summary>
        /// Title and Description are rendered as text content of the h2 and p, so they are
        /// HTML-encoded.
        /// </summary>
        [Parameter] public string Title { get; set; } = "Pre-registration";
        [Parameter] public string Description { get; set; } = "Sign up early to join The Bazaar and you can immediately start earning rewards. Use your referral code to invite friends and secure additional collectibles.";

        private bool IsModalVisible { get; set; }

        private void NavigateToSignup()
        {
            // forceLoad false keeps navigation in the client-side router. replace false pushes a
            // history entry rather than overwriting the current one.
            NavManager.NavigateTo("/signup", false, false);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "prereg-banner-bg-container");
            builder.AddAttribute(2, "style", "background-image: url(/images/home/home_prereg_bg2.webp)");
            builder.AddAttribute(3, CssScope);
            // The page-break image is static markup placed before the title container. Its empty
            // alt marks it as decorative.
            builder.AddMarkupContent(4, "<img class=\"pagebreak-art\" src=\"/images/pagebreak_brown.webp\" alt b-p4xjrqiqam>\r\n    ");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "prereg-banner-title-container");
            builder.AddAttribute(7, CssScope);

            builder.OpenComponent<ObserverWrapper>(8);
            builder.AddComponentParameter(9, "CSSStyles", "text-align: center;");
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(11, "h2");
                content.AddAttribute(12, CssScope);
                content.AddContent(13, Title);
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(14, "\r\n        ");

            builder.OpenComponent<ObserverWrapper>(15);
            builder.AddComponentParameter(16, "CSSStyles", "text-align: center;");
            builder.AddComponentParameter(17, "ClassName", "observer-fadeInSlide-delay01");
            builder.AddAttribute(18, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(19, "p");
                content.AddAttribute(20, CssScope);
                content.AddContent(21, Description);
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(22, "\r\n        ");

            builder.OpenComponent<ObserverWrapper>(23);
            builder.AddComponentParameter(24, "CSSStyles", "display: flex; justify-content: center; margin-top: 30px;");
            builder.AddComponentParameter(25, "ClassName", "observer-fadeInSlide-delay02");
            builder.AddAttribute(26, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(27, "button");
                content.AddAttribute(28, "class", "prereg-banner-btn-continer");
                content.AddAttribute(29, "aria-label", "Sign up");
                // Only the button has the click handler. Clicks on either image reach it because
                // the images are its children.
                content.AddAttribute(30, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToSignup));
                content.AddAttribute(31, CssScope);
                // Both images live in one markup frame. The first is absolutely positioned over
                // the second, so only the second sets the button's size. The pair cannot be
                // updated separately on re-render.
                content.AddMarkupContent(32, "<img src=\"images/home/prereg_btn_SignUpHover.webp\" draggable=\"false\" width=\"260\" height=\"109\" alt=\"Sign up\" style=\"cursor: pointer; position: absolute; max-width: 55vw; height: auto;\" b-p4xjrqiqam>\r\n                <img src=\"images/home/prereg_btn_SignUp.webp\" draggable=\"false\" class=\"prereg-banner-btn-img\" width=\"260\" height=\"109\" alt=\"Sign up\" style=\"cursor: pointer; max-width: 55vw; height: auto;\" b-p4xjrqiqam>");
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(33, "\r\n        ");

            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "prereg-banner-images-container");
            builder.AddAttribute(36, CssScope);

            // Worked numbers: this call uses 37 to 44, the whitespace after it takes 45, and the
            // next call starts at 46. The calls continue through 55 to 62 and 64 to 71, up to 73
            // to 80. Any new call must start past the previous range and its whitespace number, or
            // two frames would share a sequence number.
            AddRewardArt(builder, 37, "observer-fadeInSlide-delay01",
                "<img class=\"prereg-banner-art-img prereg-banner-art-outside\" src=\"images/home/prereg_reward1_lg.webp\" draggable=\"false\" alt=\"Vanguard Trailblazer\" width=\"200\" height=\"250\" b-p4xjrqiqam>");
            builder.AddMarkupContent(45, "\r\n            ");
            AddRewardArt(builder, 46, "observer-fadeInSlide-delay02",
                "<img class=\"prereg-banner-art-img\" src=\"images/home/prereg_reward2_lg.webp\" draggable=\"false\" alt=\"Play Voucher\" width=\"200\" height=\"250\" b-p4xjrqiqam>");
            builder.AddMarkupContent(54, "\r\n            ");
            // This image's path differs from the others and carries a query string. It is passed
            // unchanged as part of the markup.
            AddRewardArt(builder, 55, "observer-fadeInSlide-delay03",
                "<img class=\"prereg-banner-art-img prereg-banner-art-center\" src=\"images/pre-registration/prereg_reward3_lg.webp?v=1.1\" draggable=\"false\" alt=\"In-game chests\" width=\"200\" height=\"250\" b-p4xjrqiqam>");
            builder.AddMarkupContent(63, "\r\n            ");
            AddRewardArt(builder, 64, "observer-fadeInSlide-delay04",
                "<img class=\"prereg-banner-art-img\" src=\"images/home/prereg_reward4_lg.webp\" draggable=\"false\" alt=\"Card back design\" width=\"200\" height=\"250\" b-p4xjrqiqam>");
            builder.AddMarkupContent(72, "\r\n            ");
            AddRewardArt(builder, 73, "observer-fadeInSlide-delay05",
                "<img class=\"prereg-banner-art-img prereg-banner-art-outside\" src=\"images/home/prereg_reward5_lg.webp\" draggable=\"false\" alt=\"Carpet design\" width=\"200\" height=\"250\" b-p4xjrqiqam>");

            // These close the images container, the title container and the outer background div,
            // in reverse order of opening.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // Renders one reward image container; uses eight sequence numbers starting at the given one.
        private static void AddRewardArt(RenderTreeBuilder builder, int sequence, string observerClassName, string imageMarkup)
        {
            // The caller supplies the base, so frame positions stay fixed as long as each image
            // gets the same base on every render. Changing a base shifts how that image is matched
            // between renders.
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", "prereg-banner-art-container");
            builder.AddAttribute(sequence + 2, CssScope);
            builder.OpenComponent<ObserverWrapper>(sequence + 3);
            builder.AddComponentParameter(sequence + 4, "CSSStyles", "text-align: center;");
            builder.AddComponentParameter(sequence + 5, "ClassName", observerClassName);
            // Each call creates its own lambda, which captures that call's sequence and
            // imageMarkup. The five images therefore do not interfere with one another.
            builder.AddAttribute(sequence + 6, "ChildContent", (RenderFragment)(content =>
            {
                content.AddMarkupContent(sequence + 7, imageMarkup);
            }));
            // CloseComponent and CloseElement undo the OpenComponent and OpenElement above in
            // reverse order. The builder returns to the depth the caller had.
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
