/*
 * Renders an image carousel whose slides come from a JSON array fetched over HTTP, and changes
 * slides through JavaScript interop. OnInitializedAsync loads carouselData from CarouselDataPath.
 * Until it arrives, BuildRenderTree shows a loading heading; after that it renders one slide per
 * entry plus previous and next buttons. After the first render, a Carousel wrapper and uniqueId
 * are passed to the JS function initCarousel, and uniqueId scopes every later JS call to this
 * instance's root div. The buttons ask JS for the current slide index, compute the neighbouring
 * index with wrap-around, and tell JS to show it. Dispose releases the interop reference.
 */
using MineZo.Client.Shared.Graphics;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace MineZo.Client.Shared.Components
{
    public class CarouselComplexComponent : ComponentBase, IDisposable
    {
        /// <summary>
        /// Used for the JS functions initCarousel, getCurrentSlide and goToSlide, each called with
        /// uniqueId so that several carousels on one page stay independent.
        /// </summary>
        [Inject] IJSRuntime js { get; set; }

        [Inject] HttpClient Http { get; set; }

        /// <summary>
        /// Read only as a null guard in NextSlide and PrevSlide. When it is null, both skip the JS
        /// lookup and send slide 0.
        /// </summary>
        [Parameter]
        public List<string> ImagePaths { get; set; }

        [Parameter]
        public List<string> ImagePaths_m { get; set; }

        [Parameter]
        public List<string> ImagePathsRight { get; set; }

        [Parameter]
        public List<string> SlideTitles { get; set; }

        [Parameter]
        public List<string> SlideActionLink { get; set; }

        [Parameter]
        public List<string> SlideActionText { get; set; }

        /// <summary>
        /// URI handed to GetFromJsonAsync. The response must deserialize to a CarouselDataObject
        /// array, and each element becomes one slide in array order.
        /// </summary>
        [Parameter]
        public string CarouselDataPath { get; set; } = "";

        [Parameter]
        public string ButtonsClassNext { get; set; } = "";

        [Parameter]
        public string ButtonsClassPrev { get; set; } = "";

        [Parameter]
        public string CSSCarouselStyles { get; set; } = "";

        [Parameter]
        public string CSSCarouselItemStyles { get; set; } = "";

        [Parameter]
        public string CSSCarouselImgStyles { get; set; } = "";

        [Parameter]
        public string CSSCarouselImgRightStyles { get; set; } = "";

        /// <summary>
        /// Default height and width attributes for every slide image. RenderSlide replaces both for
        /// the slide named Dooley.
        /// </summary>
        [Parameter]
        public string AttrHeight { get; set; } = "800px";

        [Parameter]
        public string AttrWidth { get; set; } = "480px";

        // Allows the use of multiple carousel components simultaneously.
        private string uniqueId = Path.GetRandomFileName() + "-carousel";

        /// <summary>
        /// Inline styles for the five complexity meter segments. Filled segments use the orange
        /// colour and unfilled ones the darker brown.
        /// </summary>
        private string filledSegmentStyle = "background-color: var(--bazaar-orange); border: 1px solid var(--bazaar-orange);";
        private string unfilledSegmentStyle = "background-color: var(--brown-750); border: none;";

        // Partners in Kludge: DotNetObjectReference<Carousel> and 'carousel'
        // for cross-language JSInterop.
        private DotNetObjectReference<Carousel> dotNetRef;

        /// <summary>
        /// Created on the first OnAfterRenderAsync and kept for the component's lifetime, so
        /// dotNetRef always wraps the same instance.
        /// </summary>
        private Carousel carousel;

        public CarouselComplexComponent() { }
        /// <summary>
        /// Object exposed to JavaScript through dotNetRef. JS can call OnSlideChanged on it, which
        /// runs nextSlide only when the Action constructor supplied one.
        /// </summary>
        public class Carousel : IDisposable
        {
            private readonly Action nextSlide;

            private readonly CarouselComplexComponent parent;
            public Carousel(Action nextSlide) => this.nextSlide = nextSlide;
            public Carousel(CarouselComplexComponent parent) => this.parent = parent;

            [JSInvokable]
            public void OnSlideChanged()
            {
                // WASM is single-threaded, so no concurrency control is leveraged. There may
                // be issues related to jsinterop and corruption of state if cross-language
                // operations are attempted in async manner.
                if (nextSlide != null) nextSlide();
            }

            public void Dispose() => GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stays null until the HTTP fetch completes. Null selects the loading markup and makes
        /// both navigation methods fall back to index 0.
        /// </summary>
        CarouselDataObject[] carouselData;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", uniqueId);
            builder.AddAttribute(2, "class", "carousel");
            builder.AddAttribute(3, "style", CSSCarouselStyles);

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "carousel-inner");
            if (carouselData == null)
            {
                builder.AddMarkupContent(6, "<h1><em>Loading...</em></h1>");
            }
            else
            {
                for (int slideIndex = 0; slideIndex < carouselData.Length; slideIndex++)
                {
                    // Each slide gets its own region, so every loop iteration can reuse sequence
                    // number 7 and RenderSlide can restart its sequence numbers at 0 without
                    // clashing with this method's numbers.
                    builder.OpenRegion(7);
                    RenderSlide(builder, carouselData[slideIndex], slideIndex);
                    builder.CloseRegion();
                }
            }
            builder.CloseElement();

            builder.OpenRegion(8);
            RenderNavButton(builder, "carousel-prev " + ButtonsClassPrev, PrevSlide, "previous");
            builder.CloseRegion();

            builder.OpenRegion(9);
            RenderNavButton(builder, "carousel-next " + ButtonsClassNext, NextSlide, "next");
            builder.CloseRegion();

            builder.CloseElement();
        }

        private void RenderSlide(RenderTreeBuilder builder, CarouselDataObject slide, int slideIndex)
        {
            // The "00" format pads to at least two digits, so the third of twelve slides shows "03
            // / 12" and the fifth of 120 shows "05 / 120".
            string totalNumber = carouselData.Length.ToString("00");
            string displayNumber = (slideIndex + 1).ToString("00") + " / " + totalNumber;
            string imgStyle = CSSCarouselImgStyles;
            string imgHeight = AttrHeight;
            string imgWidth = AttrWidth;
            // Only the slide whose Name is exactly "Dooley" gets a 300px max-width style and
            // 300x400 image attributes. All other slides keep the AttrWidth and AttrHeight
            // parameters.
            if (imgStyle != null && slide.Name == "Dooley")
            {
                imgStyle += " max-width: 300px !important;";
                imgHeight = "400px";
                imgWidth = "300px";
            }

            builder.OpenElement(0, "div");
            // Only the first slide starts with carousel-active, so it is the one visible before
            // any JS navigation.
            builder.AddAttribute(1, "class", slideIndex == 0 ? "carousel-item carousel-active" : "carousel-item");
            builder.AddAttribute(2, "data-slide-index", slideIndex);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "carousel-img-container");
            builder.OpenElement(5, "img");
            builder.AddAttribute(6, "src", slide.ImagePath);
            builder.AddAttribute(7, "alt", slide.Name);
            builder.AddAttribute(8, "class", "carousel-img");
            builder.AddAttribute(9, "style", imgStyle);
            builder.AddAttribute(10, "height", imgHeight);
            builder.AddAttribute(11, "width", imgWidth);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "carousel-item-content-container");

            builder.OpenComponent<SectionNumberFlag>(14);
            builder.AddComponentParameter(15, "DisplayNumber", displayNumber);
            builder.AddComponentParameter(16, "TextTransform", "matrix(1 0 0 1 8.2 8.5)");
            builder.AddComponentParameter(17, "CSSStyles", "height: 26px; margin-bottom: 10px;");
            builder.AddComponentParameter(18, "CSSStylesText", "fill: var(--brown-300); font-family: 'FreightNeoPro', Helvetica, sans-serif; font-size: 7px; font-weight: 700;");
            builder.CloseComponent();

            builder.OpenElement(19, "p");
            builder.AddAttribute(20, "class", "carousel-item-subtitle");
            builder.AddContent(21, slide.Subtitle);
            builder.CloseElement();

            builder.OpenElement(22, "h2");
            builder.AddAttribute(23, "class", "carousel-item-title");
            builder.AddContent(24, slide.Name);
            builder.CloseElement();

            builder.OpenElement(25, "p");
            builder.AddAttribute(26, "class", "carousel-description");
            builder.AddContent(27, slide.Description);
            builder.CloseElement();

            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "carousel-meter-container");
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "carousel-meter-bar");
            // Always draws five segments. A slide with Complexity 3 fills segments 0, 1 and 2 and
            // leaves 3 and 4 unfilled; any value of 5 or more fills all five, and 0 or less fills
            // none.
            for (int segment = 0; segment < 5; segment++)
            {
                builder.OpenElement(32, "div");
                builder.AddAttribute(33, "class", "carousel-meter-segment");
                builder.AddAttribute(34, "style", slide.Complexity > segment ? filledSegmentStyle : unfilledSegmentStyle);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(35, "<p>Complexity</p>");
            builder.CloseElement();

            builder.OpenElement(36, "div");
            // Each of the three notes is wrapped in a region, so RenderNote's sequence numbers
            // start at 0 each time.
            builder.OpenRegion(37);
            RenderNote(builder, slide.Note1IconPath, slide.Note1, slide.Note1Action);
            builder.CloseRegion();
            builder.OpenRegion(38);
            RenderNote(builder, slide.Note2IconPath, slide.Note2, slide.Note2Action);
            builder.CloseRegion();
            builder.OpenRegion(39);
            RenderNote(builder, slide.Note3IconPath, slide.Note3, slide.Note3Action);
            builder.CloseRegion();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        private static void RenderNote(RenderTreeBuilder builder, string iconClass, string text, string action)
        {
            builder.OpenElement(0, "div");
            builder.OpenElement(1, "i");
            builder.AddAttribute(2, "class", iconClass);
            builder.CloseElement();
            builder.OpenElement(3, "p");
            builder.AddAttribute(4, "class", "carousel-item-note");
            builder.AddContent(5, text);
            // An empty action suppresses the bracketed link. A null action is not equal to the
            // empty string, so it still renders the link with only the brackets as text.
            if (action != "")
            {
                builder.OpenElement(6, "a");
                builder.AddAttribute(7, "class", "float-right carousel-item-note-action");
                builder.AddContent(8, "[");
                builder.AddContent(9, action);
                builder.AddContent(10, "]");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderNavButton(RenderTreeBuilder builder, string buttonClass, Action onClick, string altText)
        {
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "class", "carousel-prev-next-btn " + buttonClass);
            // The callback is created with this component as receiver, so Blazor re-renders the
            // component after each click handler runs.
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            // altText is concatenated into raw markup. The only callers pass the fixed words
            // previous and next.
            builder.AddMarkupContent(3, "<img draggable=\"false\" src=\"/images/arrow_orangeCircleChevron.webp\" alt=\"" + altText + "\" width=\"46\" height=\"39\">");
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // The component renders once with carouselData null, showing Loading..., before this
            // await completes.
            carouselData = await Http.GetFromJsonAsync<CarouselDataObject[]>(CarouselDataPath);
            StateHasChanged();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The wrapper is built before the firstRender check, so it exists by the time the
            // first render creates dotNetRef from it.
            if(carousel == null)
            {
                carousel = new(this);
            }
            // initCarousel runs exactly once per component instance. Later renders only update the
            // DOM it already set up.
            if (firstRender)
            {
                dotNetRef = DotNetObjectReference.Create(carousel);
                await js.InvokeVoidAsync("initCarousel", dotNetRef, uniqueId);
            }
        }

        [JSInvokable]
        public async void NextSlide()
        {
            int index = 0;
            if (ImagePaths != null) // precondition oversight: 'ImagePaths contains no matching arguments!' when refreshing page
            {
                // getCurrentSlide returns the index as a string. If it cannot be parsed as an int,
                // index stays 0 and the carousel jumps to the first slide.
                if (int.TryParse(await js.InvokeAsync<string>("getCurrentSlide", uniqueId), out int current))
                {
                    if (carouselData != null && carouselData.Length > 0)
                    {
                        // Wraps forward. With five slides and current 4, (4 + 1) % 5 gives 0, so
                        // the last slide advances to the first.
                        index = (current + 1) % carouselData.Length;

                        if (index >= carouselData.Length)
                        {
                            index = 0;
                        }
                    }
                }
            }
            // Always called, even when the guards above fail, so a failed lookup still shows slide
            // 0.
            await js.InvokeVoidAsync("goToSlide", dotNetRef, index, uniqueId);
        }

        public async void PrevSlide()
        {
            int index = 0;
            if (ImagePaths != null) // precondition oversight: 'ImagePaths contains no matching arguments!' when refreshing page
            {
                if (int.TryParse(await js.InvokeAsync<string>("getCurrentSlide", uniqueId), out int current))
                {
                    if (carouselData != null && carouselData.Length > 0)
                    {
                        // The C# remainder keeps the sign of the dividend. With current 0 and five
                        // slides, (0 - 1) % 5 is -1, which the check below turns into 4, the last
                        // slide.
                        index = (current - 1) % carouselData.Length;
                        if (index < 0)
                        {
                            index = carouselData.Length - 1;
                        }
                    }
                }
            }
            await js.InvokeVoidAsync("goToSlide", dotNetRef, index, uniqueId);
        }

        public void Dispose()
        {
            // Releases the JS-held reference to the Carousel wrapper. Before the first render
            // dotNetRef is null, and the null-conditional call skips it.
            dotNetRef?.Dispose();
        }
    }
}
