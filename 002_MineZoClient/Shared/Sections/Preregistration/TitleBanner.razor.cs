/*
 * Renders the pre-registration title banner: a background container with an overlay, and inside it
 * the title, the description and a sign-up button, each wrapped in its own ObserverWrapper. The
 * title and description come from parameters with defaults. The button calls NavigateToSignup,
 * which routes to the sign-up page through NavigationManager.
 */
using MineZo.Client.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace MineZo.Client.Shared.Sections.Preregistration
{
    public class TitleBanner : ComponentBase
    {
        /// <summary>
        /// Defaults apply unless the parent passes a value; both strings are rendered as text
        /// content, so any markup in them is escaped.
        /// </summary>
        [Parameter]
        public string MainTitle { get; set; } = "Pre-register for rewards";
        [Parameter]
        public string MainDescription { get; set; } = "Sign up early to join The Bazaar and you can immediately start earning rewards.  Use your referral code to secure additional collectibles.";

        [Inject]
        NavigationManager NavManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "preregistration-bg-container");
            builder.AddAttribute(2, "style", "background-image: url(/images/bgArt_titleBanner.webp)");
            builder.AddAttribute(3, "b-qdkhoqvuq9");
            builder.AddMarkupContent(4, "<div class=\"preregistration-bg-overlay\" b-qdkhoqvuq9></div>\r\n    ");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "preregistration-title-container");
            builder.AddAttribute(7, "b-qdkhoqvuq9");

            // Each wrapped piece is a RenderFragment given to ObserverWrapper as ChildContent. Its
            // frames continue the sequence numbering after the wrapper's own (11 to 13 here),
            // which keeps numbers unique within the method.
            RenderFragment titleContent = titleBuilder =>
            {
                titleBuilder.OpenElement(11, "h1");
                titleBuilder.AddAttribute(12, "b-qdkhoqvuq9");
                titleBuilder.AddContent(13, MainTitle);
                titleBuilder.CloseElement();
            };
            builder.OpenComponent<ObserverWrapper>(8);
            builder.AddComponentParameter(9, "CSSStyles", "text-align: center;");
            builder.AddAttribute(10, "ChildContent", titleContent);
            builder.CloseComponent();
            builder.AddMarkupContent(14, "\r\n        ");

            RenderFragment descriptionContent = descriptionBuilder =>
            {
                descriptionBuilder.OpenElement(19, "p");
                descriptionBuilder.AddAttribute(20, "b-qdkhoqvuq9");
                descriptionBuilder.AddContent(21, MainDescription);
                descriptionBuilder.CloseElement();
            };
            // The description and button wrappers add distinct ClassName values, while the title
            // wrapper sets none.
            builder.OpenComponent<ObserverWrapper>(15);
            builder.AddComponentParameter(16, "CSSStyles", "text-align: center;");
            builder.AddComponentParameter(17, "ClassName", "observer-fadeInSlide-delay01");
            builder.AddAttribute(18, "ChildContent", descriptionContent);
            builder.CloseComponent();
            builder.AddMarkupContent(22, "\r\n        ");

            RenderFragment buttonContent = buttonBuilder =>
            {
                buttonBuilder.OpenElement(27, "button");
                buttonBuilder.AddAttribute(28, "class", "preregistration-btn-continer");
                buttonBuilder.AddAttribute(29, "aria-label", "Sign up");
                // The handler is wrapped in an EventCallback bound to this component, so Blazor
                // re-renders it after a click.
                buttonBuilder.AddAttribute<MouseEventArgs>(30, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToSignup));
                buttonBuilder.AddAttribute(31, "b-qdkhoqvuq9");
                // Two images of the same size are stacked: the first is absolutely positioned,
                // while the second stays in normal flow and carries the preregistration-btn class.
                // Both scale down to at most 55vw.
                buttonBuilder.AddMarkupContent(32, "<img src=\"images/pre-registration/prereg_btn_SignUpHover.webp\" draggable=\"false\" width=\"260\" height=\"109\" alt=\"Signup Button\" style=\"cursor: pointer; position: absolute; max-width: 55vw; height: auto;\" b-qdkhoqvuq9>\r\n                <img src=\"images/pre-registration/prereg_btn_SignUp.webp\" draggable=\"false\" class=\"preregistration-btn\" width=\"260\" height=\"109\" alt=\"Signup Button\" style=\"cursor: pointer; max-width: 55vw; height: auto;\" b-qdkhoqvuq9>");
                buttonBuilder.CloseElement();
            };
            builder.OpenComponent<ObserverWrapper>(23);
            builder.AddComponentParameter(24, "CSSStyles", "display: flex; justify-content: center; margin-top: 30px;");
            builder.AddComponentParameter(25, "ClassName", "observer-fadeInSlide-delay02");
            builder.AddAttribute(26, "ChildContent", buttonContent);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Client-side navigation to /signup: forceLoad is false, so no full page reload happens,
        /// and replace is false, so a new history entry is added.
        /// </summary>
        private void NavigateToSignup()
        {
            NavManager.NavigateTo("/signup", false, false);
        }
    }
}
