/*
 * Renders the home page's top banner: a background image with a looping muted video, a logo, a
 * caption taken from MainDescription, and a trailer button that opens a modal holding an embedded
 * YouTube player. The only state is IsModalVisible. Clicks on the button call OpenModal to set it.
 * ModalWrapper and YouTubeEmbed each receive the flag plus a callback that writes their reported
 * value back, so either child can close the modal. Each change re-renders this component, and the
 * next BuildRenderTree pass pushes the current flag down to both children.
 */
using MineZo.Client.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace MineZo.Client.Shared.Sections.Home
{
    public class MainBanner : ComponentBase
    {
        /// <summary>
        /// Written into the h3 under the logo with AddContent, so it is rendered as text. Any HTML
        /// in the value is shown literally rather than parsed.
        /// </summary>
        [Parameter] public string MainDescription { get; set; } = "Coming Soon";

        /// <summary>
        /// These three values are passed unchanged to YouTubeEmbed as its Id, Title and URL
        /// parameters on every render.
        /// </summary>
        private const string YOUTUBE_EMBED_ID = "yt-tbolt-01";
        private const string YOUTUBE_TITLE = "The Bazaar - Official Trailer";
        private const string YOUTUBE_URL = "https://www.youtube.com/embed/3OB-iP4IpI4";
        /// <summary>
        /// Added as a valueless attribute on each element built through the builder. The same
        /// attribute name is also written literally inside the raw markup strings. If it changes,
        /// those strings must change with it, or styles scoped to it stop matching part of the
        /// banner.
        /// </summary>
        private const string CssScope = "b-2yphm5qv9i";
        /// <summary>
        /// False on first render. Only OpenModal sets it to true, while the two child callbacks can
        /// set it to whatever value they report.
        /// </summary>
        private bool IsModalVisible { get; set; }

        /// <summary>
        /// The callbacks bound to this method are created with this component as receiver. Blazor
        /// therefore re-renders the component after the call, which sends IsModalVisible = true to
        /// ModalWrapper.
        /// </summary>
        private void OpenModal()
        {
            IsModalVisible = true;
        }

        /// <summary>
        /// Sequence numbers are constants tied to each source position so the renderer can match
        /// frames between renders. Numbers inside each RenderFragment lambda belong to that
        /// fragment, not to the outer tree.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "home-bg-container");
            builder.AddAttribute(2, "style", "background-image: url(/images/bgArt_titleBanner.webp)");
            builder.AddAttribute(3, CssScope);
            // Inserted as-is rather than built frame by frame. Its elements cannot be updated
            // individually, and they carry the scope attribute by hand.
            builder.AddMarkupContent(4, "<div class=\"home-bg-video-container\" b-2yphm5qv9i><video autoplay muted loop class=\"home-bg-video\" b-2yphm5qv9i><source src=\"/videos/bazaar-trailer-clips.mp4?v=1.0\" type=\"video/mp4\" b-2yphm5qv9i></video>\r\n        <div class=\"home-bg-video-overlay\" b-2yphm5qv9i></div></div>\r\n    <img class=\"pagebreak-art\" src=\"/images/pagebreak_brown.webp\" alt b-2yphm5qv9i>\r\n    ");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "home-logo-container");
            builder.AddAttribute(7, CssScope);

            // The ClassName values on these wrappers, such as the delay01 and delay02 suffixes,
            // are only passed through as class names.
            builder.OpenComponent<ObserverWrapper>(8);
            builder.AddComponentParameter(9, "CSSStyles", "text-align: center;");
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(content =>
            {
                content.AddMarkupContent(11, "<img class=\"home-logo\" alt=\"The Bazaar logo\" src=\"/images/bazaarLogo.webp\" width=\"556\" height=\"259\" b-2yphm5qv9i>");
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(12, "\r\n        ");

            builder.OpenComponent<ObserverWrapper>(13);
            builder.AddComponentParameter(14, "CSSStyles", "text-align: center;");
            builder.AddComponentParameter(15, "ClassName", "observer-fadeInSlide-delay01");
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(17, "h3");
                content.AddAttribute(18, CssScope);
                content.AddContent(19, MainDescription);
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(20, "\r\n        ");

            builder.OpenComponent<ObserverWrapper>(21);
            builder.AddComponentParameter(22, "CSSStyles", "display: flex; justify-content: center; margin-top: 30px;");
            builder.AddComponentParameter(23, "ClassName", "observer-fadeInSlide-delay02");
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(content =>
            {
                // The button and both images inside it all bind OpenModal, so a click on any of
                // them opens the modal.
                content.OpenElement(25, "button");
                content.AddAttribute(26, "class", "home-btn-trailer-continer");
                content.AddAttribute(27, "aria-label", "View Trailer");
                content.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenModal));
                content.AddAttribute(29, CssScope);

                // This image is taken out of flow with position: absolute, so the dark image below
                // is what gives the button its size. Both share the 260 by 109 size and the 55vw
                // width cap.
                content.OpenElement(30, "img");
                content.AddAttribute(31, "src", "images/btn_yellowTrailerLight.webp");
                content.AddAttribute(32, "draggable", "false");
                content.AddAttribute(33, "width", "260");
                content.AddAttribute(34, "height", "109");
                content.AddAttribute(35, "alt", "Trailer Button");
                content.AddAttribute(36, "style", "cursor: pointer; position: absolute; max-width: 55vw; height: auto;");
                content.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenModal));
                content.AddAttribute(38, CssScope);
                content.CloseElement();
                content.AddMarkupContent(39, "\r\n                ");

                content.OpenElement(40, "img");
                content.AddAttribute(41, "src", "images/btn_yellowTrailerDark.webp");
                content.AddAttribute(42, "draggable", "false");
                content.AddAttribute(43, "class", "home-btn-trailer");
                content.AddAttribute(44, "width", "260");
                content.AddAttribute(45, "height", "109");
                content.AddAttribute(46, "alt", "Trailer Button");
                content.AddAttribute(47, "style", "cursor: pointer; max-width: 55vw; height: auto;");
                content.AddAttribute(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenModal));
                content.AddAttribute(49, CssScope);
                content.CloseElement();

                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(50, "\r\n        ");

            // The modal and the player stay in the render tree on every pass. Whether they appear
            // depends on how each uses the IsModalVisible value passed here.
            builder.OpenComponent<ModalWrapper>(51);
            builder.AddComponentParameter(52, "NoHeader", true);
            builder.AddComponentParameter(53, "NoFooter", true);
            builder.AddComponentParameter(54, "CSSContentStyles", "background: transparent; padding: 0;");
            builder.AddComponentParameter(55, "CSSBodyStyles", "display: flex; justify-content: center;");
            builder.AddComponentParameter(56, "IsModalVisible", IsModalVisible);
            // Two-way binding written by hand: the child reports a new visibility, and the lambda
            // stores it. The receiver then re-renders and passes the value back down.
            builder.AddComponentParameter(57, "IsModalVisibleChanged", EventCallback.Factory.Create<bool>(this, value => { IsModalVisible = value; }));
            builder.AddAttribute(58, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<YouTubeEmbed>(59);
                content.AddComponentParameter(60, "Id", YOUTUBE_EMBED_ID);
                content.AddComponentParameter(61, "URL", YOUTUBE_URL);
                content.AddComponentParameter(62, "Title", YOUTUBE_TITLE);
                content.AddComponentParameter(63, "NoBorder", true);
                // The player gets the same flag and the same kind of callback as the modal, so a
                // change reported by either child reaches the other on the next render.
                content.AddComponentParameter(64, "IsModalVisible", IsModalVisible);
                content.AddComponentParameter(65, "IsModalVisibleChanged", EventCallback.Factory.Create<bool>(this, value => { IsModalVisible = value; }));
                content.CloseComponent();
            }));
            builder.CloseComponent();

            // These close home-logo-container and then home-bg-container, in reverse order of
            // opening.
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
