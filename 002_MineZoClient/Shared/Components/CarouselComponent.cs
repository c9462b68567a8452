/*
 * Renders an image carousel as a Blazor render tree and hands slide movement to JavaScript through
 * interop. The carousel holds one slide per entry in ImagePaths. The first slide is marked active,
 * and optional right-hand images, titles and mobile images are drawn from lists that share each
 * slide's index. After the first render, the carousel is started either in passive mode, where the
 * script runs its own timer, or in manual mode, which moves to slide 0. The prev and next buttons
 * ask the script for the current slide, work out the wrapped index and tell the script to go
 * there. The random element id links every script call to this one instance.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Collections.Generic;
using Microsoft.JSInterop;
using System;
using System.IO;
using System.Threading.Tasks;

namespace MineZo.Client.Shared.Components
{
    /// <summary>
    /// Uses the ComponentBase lifecycle for rendering and script setup, and IAsyncDisposable to
    /// stop the script-side interval when the component is removed.
    /// </summary>
    public class CarouselComponent : ComponentBase, IAsyncDisposable
    {
        // attributes
        [Parameter]
        public bool HideButtons { get; set; } = false;
        [Parameter]
        public bool Passive { get; set; } = false;
        [Parameter]
        public List<string>? ImagePaths { get; set; } = null;
        [Parameter]
        public List<string>? ImagePaths_m { get; set; } = null;
        [Parameter]
        public List<string>? ImagePathsRight { get; set; } = null;
        [Parameter]
        public List<string>? SlideTitles { get; set; } = null;
        [Parameter]
        public List<string>? SlideActionLink { get; set; } = null;
        [Parameter]
        public List<string>? SlideActionText { get; set; } = null;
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
        [Parameter]
        public string TransitionStyle { get; set; } = "slide";
        [Parameter]
        public string AttrHeight { get; set; } = "300px";
        [Parameter]
        public string AttrWidth { get; set; } = "300px";
        [Parameter]
        public int SlideIntervalMS { get; set; } = 3000;
        [Inject]
        private IJSRuntime js { get; set; } = null!;
        /// <summary>
        /// GetRandomFileName gives a random name per instance, so several carousels on one page
        /// each have a distinct element id for the script calls.
        /// </summary>
        private string uniqueId = string.Concat(Path.GetRandomFileName(), "-carousel");
        /// <summary>
        /// Created only on first render and only when ImagePaths is set; passed to every script
        /// call so the script can call back into .NET.
        /// </summary>
        private DotNetObjectReference<Carousel>? dotNetRef;
        private Carousel carousel;
        /// <summary>
        /// Holds the value returned by initPassiveCarousel; it is set only in passive mode.
        /// </summary>
        private string? slideIntervalId;

        // scoped css marker
        private const string ScopeAttribute = "b-hh2wttj12u";

        public CarouselComponent()
        {

        }

        /// <summary>
        /// Sequence numbers here are fixed per source position, so the diff can match elements
        /// across renders; they must stay constant and must not be computed at runtime.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", uniqueId);
            builder.AddAttribute(2, "class", "carousel");
            builder.AddAttribute(3, "style", CSSCarouselStyles);
            // The two-argument AddAttribute adds a valueless attribute, which the scoped
            // stylesheet's selectors match; every element gets it.
            builder.AddAttribute(4, ScopeAttribute);

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "carousel-inner");
            builder.AddAttribute(7, ScopeAttribute);
            if (ImagePaths != null)
            {
                for (int c = 0; c < ImagePaths.Count; c++)
                {
                    BuildSlide(builder, c);
                }
            }
            builder.CloseElement();

            if (!HideButtons)
            {
                builder.OpenElement(8, "button");
                builder.AddAttribute(9, "class", "carousel-prev-next-btn carousel-prev " + ButtonsClassPrev);
                // Using this component as the callback receiver means a click also triggers a
                // re-render of the component after PrevSlide is called.
                builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(PrevSlide)));
                builder.AddAttribute(11, ScopeAttribute);
                builder.AddMarkupContent(12, "<img draggable=\"false\" src=\"/images/arrow_orangeCircleChevron.webp\" alt=\"previous\" width=\"46\" height=\"39\" " + ScopeAttribute + ">");
                builder.CloseElement();
                // Adds literal whitespace between the two buttons in the output markup.
                builder.AddMarkupContent(13, "\r\n      ");
                builder.OpenElement(14, "button");
                builder.AddAttribute(15, "class", "carousel-prev-next-btn carousel-next " + ButtonsClassNext);
                builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(NextSlide)));
                builder.AddAttribute(17, ScopeAttribute);
                builder.AddMarkupContent(18, "<img draggable=\"false\" src=\"/images/arrow_orangeCircleChevron.webp\" alt=\"next\" width=\"46\" height=\"39\" " + ScopeAttribute + ">");
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Each call wraps its elements in a region, so the repeated sequence numbers 0–14 from
        /// every loop pass are scoped per slide and do not clash.
        /// </summary>
        private void BuildSlide(RenderTreeBuilder builder, int slideIndex)
        {
            bool first = slideIndex == 0;
            builder.OpenRegion(0);
            builder.OpenElement(1, "div");
            // Only slide 0 starts with carousel-active, so the first image is visible before the
            // script takes over.
            builder.AddAttribute(2, "class", first ? "carousel-item carousel-active" : "carousel-item");
            builder.AddAttribute(3, "style", CSSCarouselItemStyles);
            // Stores the slide's zero-based index on the element, alongside the index values
            // passed to goToSlide.
            builder.AddAttribute(4, "data-slide-index", slideIndex);
            builder.AddAttribute(5, ScopeAttribute);

            AddSlideImage(builder, ImagePaths![slideIndex], "carousel-img");

            // the first slide skips a missing right-hand image
            if (ImagePathsRight != null && (!first || ImagePathsRight[slideIndex] != null))
            {
                builder.OpenElement(6, "img");
                builder.AddAttribute(7, "src", ImagePathsRight[slideIndex]);
                builder.AddAttribute(8, "alt", "carousel image");
                builder.AddAttribute(9, "style", CSSCarouselImgRightStyles);
                builder.AddAttribute(10, ScopeAttribute);
                builder.CloseElement();
            }
            if (SlideTitles != null)
            {
                builder.OpenElement(11, "h2");
                builder.AddAttribute(12, "class", "carousel-item-title");
                builder.AddAttribute(13, ScopeAttribute);
                builder.AddContent(14, SlideTitles[slideIndex]);
                builder.CloseElement();
            }

            // mobile image falls back to the main image
            if (ImagePaths_m != null && ImagePaths_m[slideIndex] != null)
            {
                AddSlideImage(builder, ImagePaths_m[slideIndex], "carousel-img-m");
            }
            else
            {
                AddSlideImage(builder, ImagePaths[slideIndex], "carousel-img-m");
            }

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Shared by the main and mobile images, which differ only in source and class; it uses its
        /// own region so its sequence numbers can restart at 0.
        /// </summary>
        private void AddSlideImage(RenderTreeBuilder builder, string src, string cssClass)
        {
            builder.OpenRegion(0);
            builder.OpenElement(1, "img");
            builder.AddAttribute(2, "src", src);
            builder.AddAttribute(3, "alt", "carousel image");
            builder.AddAttribute(4, "style", CSSCarouselImgStyles);
            builder.AddAttribute(5, "class", cssClass);
            builder.AddAttribute(6, "height", AttrHeight);
            builder.AddAttribute(7, "width", AttrWidth);
            builder.AddAttribute(8, ScopeAttribute);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The Carousel helper is created once and kept across renders. Script setup runs only on
        /// the first render because the element with uniqueId must already exist in the DOM.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (carousel == null)
            {
                carousel = new Carousel(this);
            }
            if (firstRender)
            {
                if (ImagePaths != null)
                {
                    dotNetRef = DotNetObjectReference.Create(carousel);
                    if (Passive)
                    {
                        // In passive mode the script receives the interval and the slide count and
                        // advances the slides itself.
                        slideIntervalId = await js.InvokeAsync<string>("initPassiveCarousel", dotNetRef, uniqueId, SlideIntervalMS, ImagePaths.Count, TransitionStyle);
                    }
                    else
                    {
                        await js.InvokeVoidAsync("initCarousel", dotNetRef, uniqueId);
                        // In manual mode the slides are not advanced on a timer; this just moves
                        // the script to the first slide.
                        GoToSlide(0);
                    }
                }
            }
        }

        [JSInvokable]
        public async void NextSlide()
        {
            int index = 0;
            if (ImagePaths != null && ImagePaths.Count > 0)
            {
                if (int.TryParse(await js.InvokeAsync<string>("getCurrentSlide", uniqueId), out int result))
                {
                    if (ImagePaths != null && ImagePaths.Count > 0)
                    {
                        index = result;
                        index = ((index + 1) % ImagePaths.Count);
                        if (index >= ImagePaths.Count)
                        {
                            index = 0;
                        }
                    }
                }
            }
            await js.InvokeVoidAsync("goToSlide", dotNetRef, index, uniqueId);
        }
        /// <summary>
        /// The C# % operator keeps the sign, so with 3 images and the current slide at 0, (0 - 1) %
        /// 3 is -1. The negative check then maps that to 2, the last slide.
        /// </summary>
        public async void PrevSlide()
        {
            int index = 0;
            if (ImagePaths != null && ImagePaths.Count > 0)
            {
                if (int.TryParse(await js.InvokeAsync<string>("getCurrentSlide", uniqueId), out int result))
                {
                    index = result;
                    index = ((index - 1) % ImagePaths.Count);
                    if (index < 0)
                    {
                        index = ImagePaths.Count - 1;
                    }
                }
            }
            await js.InvokeVoidAsync("goToSlide", dotNetRef, index, uniqueId);
        }

        /// <summary>
        /// Wraps any non-negative index into range, for example 5 with 3 images becomes 2. With no
        /// images it sends 0.
        /// </summary>
        async void GoToSlide(int i)
        {
            int index = 0;
            if (ImagePaths != null && ImagePaths.Count > 0)
            {
                index = i;
                // if at end of array, go back to first
                index %= ImagePaths.Count;
                if (index >= ImagePaths.Count)
                {
                    index = 0;
                }
            }
            await js.InvokeVoidAsync("goToSlide", dotNetRef, index, uniqueId);
        }

        public async ValueTask DisposeAsync()
        {
            // Runs in both modes, not only passive ones, before the .NET reference is released, so
            // the script stops using it first.
            await js.InvokeVoidAsync("stopSlideInterval", uniqueId);
            dotNetRef?.Dispose();
        }

        /// <summary>
        /// This object is what the script holds a reference to through dotNetRef.
        /// </summary>
        public class Carousel : IDisposable
        {
            private readonly Action nextSlide;
            private readonly CarouselComponent parent;
            public Carousel(Action nextSlide)
            {
                this.nextSlide = nextSlide;
            }
            public Carousel(CarouselComponent parent)
            {
                this.parent = parent;
            }
            [JSInvokable]
            public void OnSlideChanged()
            {
                // trigger next slide
                if (nextSlide != null)
                {
                    nextSlide();
                }
            }
            public void Dispose()
            {
                GC.SuppressFinalize(this);
            }
        }
    }
}
