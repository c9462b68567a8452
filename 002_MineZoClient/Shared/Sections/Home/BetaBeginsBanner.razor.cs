/*
 * Renders a home-page banner with a title, a description, a clickable video cover, a learn-more
 * button, three video thumbnails and three toggle images, and it rotates which thumbnail set is
 * shown. OnInitialized fills the video ids and toggle image paths, then starts a five-second
 * repeating timer. Each tick moves to the next toggle and calls ClickButton through InvokeAsync.
 * ClickButton swaps the toggle images and the three thumbnail ids. A click on the cover or a
 * thumbnail goes through OpenModal, which sets the embed URL and shows the modal. Dispose releases
 * the timer.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Timers;
using MineZo.Client.Shared.Components;
using Timer = System.Timers.Timer;

namespace MineZo.Client.Shared.Sections.Home
{
    /// <summary>
    /// Builds its render tree by hand rather than from Razor markup, and implements IDisposable so
    /// the timer can be released when the component is removed.
    /// </summary>
    public class BetaBeginsBanner : ComponentBase, IDisposable
    {
        /// <summary>
        /// Added as a valueless attribute to each element, so that scoped style selectors keyed on
        /// this attribute match this component's elements.
        /// </summary>
        private const string CssScope = "b-qshmkz3py7";
        private const string ThumbnailClass = "art-img beta-banner-art-img beta-banner-art-outside";
        /// <summary>
        /// Fixed size applied to each of the three toggle images built by BuildToggle.
        /// </summary>
        private const string ToggleStyle = "width: 50px; height: 8px;";

        [Inject] private NavigationManager NavManager { get; set; }

        /// <summary>
        /// Full embed URL handed to YouTubeEmbed; it is null until OpenModal first runs.
        /// </summary>
        private string _youtubeUrl;
        /// <summary>
        /// Holds a bare video id, not a URL; OpenModal adds the embed prefix when the cover image
        /// is clicked.
        /// </summary>
        private string _bazaarVideoUrl;
        /// <summary>
        /// Image paths for the three toggles; at any time exactly one holds the on image and the
        /// other two hold the off image.
        /// </summary>
        private string _source1, _source2, _source3;
        /// <summary>
        /// Keys passed back into ClickButton by each toggle's click handler; ClickButton matches
        /// them against "button1" and "button2" and treats anything else as the third toggle.
        /// </summary>
        private string _button1;
        private string _button2;
        private string _button3;
        /// <summary>
        /// Ids of the three thumbnails currently shown, replaced as a set whenever ClickButton
        /// switches toggles.
        /// </summary>
        private string _videoA;
        private string _videoB;
        private string _videoC;
        private Timer _timer;
        /// <summary>
        /// Index of the active toggle, kept in the range 0 to 2; both the timer and ClickButton
        /// write it.
        /// </summary>
        private int _currentButtonIndex = 0;
        private bool IsModalVisible { get; set; } = false;
        private string Title { get; set; } = "WELCOME TO THE BAZAAR";
        private string DescriptionTop { get; set; } = "The Bazaar is the first Hero Builder";
        private string DescriptionBottom { get; set; } = "developed by Lantern Studio.";
        private string BetaBeginsDescription { get; set; } = "Set in a vibrant, ever-changing galactic marketplace, players assume the role of a merchant, drafting and upgrading otherworldly items & skills to assemble the ultimate board. Showcase your collection against a series of opponents in our asynchronous PVP!";
        private string BetaBeginsDescription2 { get; set; } = "<i>Will your wheeling and dealing be enough to protect your prestige?</i>";

        /// <summary>
        /// Sequence numbers are literal constants, so the renderer can match elements between
        /// renders when diffing. Gaps around the regions leave room for the numbers used inside the
        /// helper methods.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "beta-banner-bg-container");
            builder.AddAttribute(2, "style", "background-image: url(/images/home/beta_begins_section/beta_begins_background.webp)");
            builder.AddAttribute(3, CssScope);
            builder.AddMarkupContent(4, $"<img class=\"pagebreak-art\" src=\"/images/pagebreak_brown.webp\" alt {CssScope}>\n");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "beta-banner-title-container");
            builder.AddAttribute(7, CssScope);

            builder.OpenComponent<ObserverWrapper>(8);
            builder.AddComponentParameter(9, "CssStyles", "text-align: center; margin-bottom: 20px");
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(11, "span");
                content.AddAttribute(12, "class", "headline");
                content.AddAttribute(13, CssScope);
                content.AddContent(14, Title);
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(15, "\n");

            builder.OpenComponent<ObserverWrapper>(16);
            builder.AddComponentParameter(17, "CssStyles", "text-align: center; margin-bottom: 35px;");
            builder.AddComponentParameter(18, "ClassName", "observer-fadeInSlide-delay01");
            builder.AddAttribute(19, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(20, "p");
                content.AddAttribute(21, "class", "tagline");
                content.AddAttribute(22, CssScope);
                content.AddContent(23, DescriptionTop);
                content.CloseElement();
                content.AddMarkupContent(24, "\n");
                content.OpenElement(25, "p");
                content.AddAttribute(26, "class", "tagline");
                content.AddAttribute(27, "style", "line-height: 0; margin-bottom: 0;");
                content.AddAttribute(28, CssScope);
                content.AddContent(29, DescriptionBottom);
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(30, "\n");

            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "beta-banner-images-container");
            builder.AddAttribute(33, CssScope);

            builder.OpenElement(34, "img");
            builder.AddAttribute(35, "src", "images/home/beta_begins_section/beta_begins_vid.webp");
            builder.AddAttribute(36, "draggable", "false");
            builder.AddAttribute(37, "class", "vid_cover");
            // Passes the stored id to OpenModal; the click callback triggers a re-render on its
            // own, so the modal appears without an explicit StateHasChanged.
            builder.AddAttribute(38, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenModal(_bazaarVideoUrl)));
            builder.AddAttribute(39, "alt", "Learn more");
            builder.AddAttribute(40, CssScope);
            builder.CloseElement();
            builder.AddMarkupContent(41, "\n");

            builder.OpenComponent<ModalWrapper>(42);
            builder.AddComponentParameter(43, "NoHeader", true);
            builder.AddComponentParameter(44, "NoFooter", true);
            builder.AddComponentParameter(45, "CSSContentStyles", "background: transparent; padding: 0;");
            builder.AddComponentParameter(46, "CSSBodyStyles", "display: flex; justify-content: center;");
            // IsModalVisible and IsModalVisibleChanged form a two-way binding, so when the wrapper
            // reports a new value the callback writes it back into this component's field.
            builder.AddComponentParameter(47, "IsModalVisible", IsModalVisible);
            builder.AddComponentParameter(48, "IsModalVisibleChanged", EventCallback.Factory.Create<bool>(this, value => IsModalVisible = value));
            builder.AddAttribute(49, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<YouTubeEmbed>(50);
                content.AddComponentParameter(51, "URL", _youtubeUrl);
                content.AddComponentParameter(52, "NoBorder", true);
                // The embed gets the same flag and the same setter callback, so a visibility
                // change reported by either component updates the one field.
                content.AddComponentParameter(53, "IsModalVisible", IsModalVisible);
                content.AddComponentParameter(54, "IsModalVisibleChanged", EventCallback.Factory.Create<bool>(this, value => IsModalVisible = value));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(55, "\n");

            builder.OpenElement(56, "div");
            builder.AddAttribute(57, "class", "text-container");
            builder.AddAttribute(58, CssScope);

            builder.OpenElement(59, "div");
            builder.AddAttribute(60, "style", "padding: 0; margin: 0");
            builder.AddAttribute(61, CssScope);
            builder.OpenComponent<ObserverWrapper>(62);
            builder.AddComponentParameter(63, "ClassName", "observer-fadeInSlide-delay01");
            builder.AddAttribute(64, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(65, "p");
                content.AddAttribute(66, CssScope);
                // MarkupString makes the text render as raw HTML rather than escaped text; this is
                // how the <i> tags in BetaBeginsDescription2 become italics.
                content.AddContent(67, (MarkupString)BetaBeginsDescription);
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(68, "\n");

            builder.OpenElement(69, "div");
            builder.AddAttribute(70, CssScope);
            builder.OpenComponent<ObserverWrapper>(71);
            builder.AddComponentParameter(72, "ClassName", "observer-fadeInSlide-delay01");
            builder.AddAttribute(73, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(74, "p");
                content.AddAttribute(75, "class", "beta_banner_text");
                content.AddAttribute(76, "style", "color: var(--bazaar-orange); text-shadow: 0 1px 4px #0007;");
                content.AddAttribute(77, CssScope);
                content.AddContent(78, (MarkupString)BetaBeginsDescription2);
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(79, "\n");

            builder.OpenElement(80, "div");
            builder.AddAttribute(81, CssScope);
            builder.OpenComponent<ObserverWrapper>(82);
            builder.AddComponentParameter(83, "CssStyles", "display: flex;transition: 0.2s scale ease-out, 0.2s filter ease-out;");
            builder.AddComponentParameter(84, "ClassName", "observer-fadeInSlide-delay02");
            builder.AddAttribute(85, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(86, "button");
                content.AddAttribute(87, "class", "beta-banner-btn-container");
                content.AddAttribute(88, "aria-label", "LEARN MORE");
                // Navigation is handled in code through NavManager rather than by a link element.
                content.AddAttribute(89, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToLearnMore));
                content.AddAttribute(90, CssScope);
                content.AddMarkupContent(91,
                    $"<img src=\"images/home/beta_begins_section/beta_begins_button_hover.webp\" draggable=\"false\" width=\"230\" height=\"100\" alt=\"Learn More\" class=\"learn-more-button\" {CssScope}>\n" +
                    $"<img src=\"images/home/beta_begins_section/beta_begins_button.webp\" draggable=\"false\" class=\"beta-banner-btn-img learn-more-button-on-hover\" width=\"230\" height=\"100\" alt=\"Learn more\" {CssScope}>");
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement(); // text-container
            builder.CloseElement(); // beta-banner-images-container
            builder.AddMarkupContent(92, "\n");

            builder.OpenElement(93, "div");
            builder.AddAttribute(94, "class", "beta-banner-images-container");
            builder.AddAttribute(95, CssScope);

            // Each thumbnail is wrapped in its own region, which gives BuildThumbnail a separate
            // sequence number space starting at 0. This lets the same helper be called three times
            // without the numbers clashing.
            builder.OpenRegion(96);
            BuildThumbnail(builder, _videoA, "observer-fadeInSlide-delay01");
            builder.CloseRegion();
            builder.AddMarkupContent(109, "\n");

            builder.OpenRegion(110);
            BuildThumbnail(builder, _videoB, "observer-fadeInSlide-delay02");
            builder.CloseRegion();
            builder.AddMarkupContent(123, "\n");

            builder.OpenRegion(124);
            BuildThumbnail(builder, _videoC, "observer-fadeInSlide-delay03");
            builder.CloseRegion();

            builder.CloseElement();
            builder.AddMarkupContent(137, "\n");

            builder.OpenElement(138, "div");
            builder.AddAttribute(139, "class", "flex-container");
            builder.AddAttribute(140, CssScope);

            // Regions give each BuildToggle call its own numbering, as with the thumbnails above.
            builder.OpenRegion(141);
            BuildToggle(builder, _source1, _button1);
            builder.CloseRegion();
            builder.AddMarkupContent(147, "\n");

            builder.OpenRegion(148);
            BuildToggle(builder, _source2, _button2);
            builder.CloseRegion();
            builder.AddMarkupContent(154, "\n");

            builder.OpenRegion(155);
            BuildToggle(builder, _source3, _button3);
            builder.CloseRegion();

            builder.CloseElement(); // flex-container
            builder.CloseElement(); // beta-banner-title-container
            builder.CloseElement(); // beta-banner-bg-container
        }

        /// <summary>
        /// The click lambda captures videoId as it was at render time. A click therefore opens the
        /// thumbnail currently shown, and this stays true after the timer swaps ids, because the
        /// swap re-renders with new closures.
        /// </summary>
        private void BuildThumbnail(RenderTreeBuilder builder, string videoId, string delayClass)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "beta-banner-art-container");
            builder.AddAttribute(2, CssScope);
            builder.OpenComponent<ObserverWrapper>(3);
            builder.AddComponentParameter(4, "CssStyles", "text-align: center;");
            builder.AddComponentParameter(5, "ClassName", delayClass);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(7, "img");
                content.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenModal(videoId)));
                content.AddAttribute(9, "class", ThumbnailClass);
                // The thumbnail image is loaded straight from YouTube's image host by inserting
                // the id into a fixed path.
                content.AddAttribute(10, "src", "https://img.youtube.com/vi/" + videoId + "/maxresdefault.jpg");
                content.AddAttribute(11, "alt", "YouTube Video Thumbnail");
                content.AddAttribute(12, CssScope);
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// The source path controls whether this toggle looks on or off. The button key is captured
        /// so that a click calls ClickButton with this toggle's key.
        /// </summary>
        private void BuildToggle(RenderTreeBuilder builder, string source, string button)
        {
            builder.OpenElement(0, "img");
            builder.AddAttribute(1, "src", source);
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ClickButton(button)));
            builder.AddAttribute(3, "style", ToggleStyle);
            builder.AddAttribute(4, "alt", "");
            builder.AddAttribute(5, CssScope);
            builder.CloseElement();
        }

        /// <summary>
        /// The first thumbnail set and the on state of the first toggle match the button1 case of
        /// ClickButton. This makes the first render consistent before any tick.
        /// </summary>
        protected override void OnInitialized()
        {
            base.OnInitialized();
            _bazaarVideoUrl = "3OB-iP4IpI4";
            _videoA = "lb2nHDqkaFE";
            _videoB = "-fogOuTVr4A";
            _videoC = "mBm-eWEI86o";
            _source1 = "images/home/beta_begins_section/on_toggle.webp";
            _source2 = "images/home/beta_begins_section/off_toggle.webp";
            _source3 = "images/home/beta_begins_section/off_toggle.webp";
            _button1 = "button1";
            _button2 = "button2";
            _button3 = "button3";

            // Interval in milliseconds; with AutoReset the timer fires every five seconds until it
            // is disposed.
            _timer = new Timer(5000);
            _timer.Elapsed += OnTimedEvent;
            _timer.AutoReset = true;
            _timer.Enabled = true; // Enable the timer
        }

        /// <summary>
        /// Elapsed runs on a thread-pool thread, not on the renderer's context. For that reason the
        /// state change and the re-render are marshalled through InvokeAsync.
        /// </summary>
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            // The index wraps modulo 3. For example, if a user clicks the third toggle (index 2),
            // the next tick computes (2+1)%3 = 0 and shows button1, so a manual click resets where
            // the rotation continues from.
            _currentButtonIndex = (_currentButtonIndex + 1) % 3;
            InvokeAsync(() =>
            {
                switch (_currentButtonIndex)
                {
                    case 0:
                        ClickButton("button1");
                        break;
                    case 1:
                        ClickButton("button2");
                        break;
                    default:
                        ClickButton("button3");
                        break;
                }
                // A re-render is not triggered automatically for changes that come from the timer,
                // so it is requested here after ClickButton has updated the fields.
                StateHasChanged();
            });
        }

        private void NavigateToLearnMore()
        {
            NavManager.NavigateTo("/game", forceLoad: false);
        }

        /// <summary>
        /// Takes a bare video id and builds the embed URL from it. Setting the flag makes the next
        /// render open the modal with that URL.
        /// </summary>
        private void OpenModal(string url)
        {
            _youtubeUrl = $"https://www.youtube.com/embed/{url}";
            IsModalVisible = true;
        }

        /// <summary>
        /// Sets the index, the three toggle images and the three thumbnail ids together, keyed by
        /// which toggle was chosen. It does not re-render by itself: UI clicks re-render through
        /// their event callbacks, and the timer path calls StateHasChanged.
        /// </summary>
        private void ClickButton(string button)
        {
            // The lookup table is rebuilt on every call. Every key read below is present in it, so
            // the indexer does not throw.
            var videoIds = new Dictionary<string, string>
            {
                {"video1", "lb2nHDqkaFE"},
                {"video2", "-fogOuTVr4A"},
                {"video3", "mBm-eWEI86o"},
                {"video4", "KvP6nc0nOMM"},
                {"video5", "YeqqW-Au9qU"},
                {"video6", "7J2Th1wM4J0"},
                {"video7", "SG5p6XXotk8"},
                {"video8", "KRLAl5pN_Uk"},
                {"video9", "ai4FtTBR-WY"}
            };
            // Any key other than "button1" or "button2", including null, falls to the default
            // branch and selects the third set.
            switch (button)
            {
                case "button1":
                    // Storing the index here keeps the timer's next step relative to the toggle
                    // the user last clicked.
                    _currentButtonIndex = 0;
                    _source1 = "images/home/beta_begins_section/on_toggle.webp";
                    _source2 = "images/home/beta_begins_section/off_toggle.webp";
                    _source3 = "images/home/beta_begins_section/off_toggle.webp";
                    _videoA = videoIds["video1"];
                    _videoB = videoIds["video2"];
                    _videoC = videoIds["video3"];
                    break;
                case "button2":
                    _currentButtonIndex = 1;
                    _source1 = "images/home/beta_begins_section/off_toggle.webp";
                    _source2 = "images/home/beta_begins_section/on_toggle.webp";
                    _source3 = "images/home/beta_begins_section/off_toggle.webp";
                    _videoA = videoIds["video4"];
                    _videoB = videoIds["video5"];
                    _videoC = videoIds["video6"];
                    break;
                default:
                    _currentButtonIndex = 2;
                    _source1 = "images/home/beta_begins_section/off_toggle.webp";
                    _source2 = "images/home/beta_begins_section/off_toggle.webp";
                    _source3 = "images/home/beta_begins_section/on_toggle.webp";
                    _videoA = videoIds["video7"];
                    _videoB = videoIds["video8"];
                    _videoC = videoIds["video9"];
                    break;
            }
        }

        /// <summary>
        /// The null-conditional call skips disposal when the timer was never created, for example
        /// if OnInitialized did not run.
        /// </summary>
        public void Dispose()
        {
            _timer?.Dispose();
        }
    }
}
