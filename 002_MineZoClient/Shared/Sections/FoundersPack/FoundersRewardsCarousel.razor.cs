/*
 * Renders an image carousel from either tier entries or a plain list of image paths, and moves
 * between slides through JavaScript interop functions keyed by a random element id.
 * BuildRenderTree emits the markup with the first slide marked active. After the first render,
 * OnAfterRenderAsync hands JavaScript a reference to a nested Carousel object, then either starts
 * a timed interval or sets up manual mode and jumps to RequestedSlideIndex. Later changes to that
 * parameter and clicks on the prev/next buttons all end in GoToSlideAsync, which moves the slide
 * in JavaScript and reports the new index through ActiveSlideIndexChanged. Disposal stops the
 * interval and releases the reference.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using MineZo.Client.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

namespace MineZo.Client.Shared.Sections.FoundersPack
{
    public class FoundersRewardsCarousel : ComponentBase, IAsyncDisposable
    {
        [Inject] private ILogger<FoundersRewardsCarousel> Logger { get; set; }
        [Inject] private IJSRuntime js { get; set; }
        /// <summary>
        /// Object handed to JavaScript through a DotNetObjectReference. The component builds it
        /// with the parent constructor, so nextSlide is set only when the Action constructor is
        /// used instead.
        /// </summary>
        public class Carousel : IDisposable
        {
            private readonly Action nextSlide;
            private readonly FoundersRewardsCarousel parent;

            public Carousel(Action nextSlide)
            {
                this.nextSlide = nextSlide;
            }
          
            public Carousel(FoundersRewardsCarousel parent)
            {
                this.parent = parent;
            }

            

            /// <summary>
            /// Callable from JavaScript; the null-conditional call does nothing when the instance
            /// was built without an action.
            /// </summary>
            [JSInvokable]
            public void OnSlideChanged()
            {
                nextSlide?.Invoke();
                
                
            }

            public void Dispose()
            {
                GC.SuppressFinalize(this);
            }
        }

        // All Carousel Options
        [Parameter] public bool HideButtons { get; set; } = false;
        /// <summary>
        /// When true, OnAfterRenderAsync starts a timed JavaScript interval instead of manual mode
        /// and skips the initial jump to RequestedSlideIndex.
        /// </summary>
        [Parameter] public bool Passive { get; set; } = false;
        /// <summary>
        /// Takes priority over ImagePaths everywhere: rendering, slide counts and interop calls all
        /// check TierContents first.
        /// </summary>
        [Parameter] public List<FoundersPackTierContents> TierContents { get; set; }
        /// <summary>
        /// Affects only the total shown in each tier slide's number label; navigation counts use
        /// the list length.
        /// </summary>
        [Parameter] public int? MaxSlides { get; set; } = null;
        [Parameter] public List<string> ImagePaths { get; set; } = null;
        /// <summary>
        /// Read by position alongside ImagePaths, so when given it needs at least as many entries
        /// as there are paths.
        /// </summary>
        [Parameter] public List<string> ImageAltTexts { get; set; } = null;
        [Parameter] public List<string> SlideTitles { get; set; } = null;
        [Parameter] public List<string> SlideActionLink { get; set; } = null;
        [Parameter] public List<string> SlideActionText { get; set; } = null;
        /// <summary>
        /// Index the parent wants shown. It is applied after the first render in manual mode and
        /// whenever it changes afterwards, and GoToSlide wraps it into range.
        /// </summary>
        [Parameter] public int RequestedSlideIndex { get; set; } = 0;
        /// <summary>
        /// Raised after each goToSlide call that succeeds, with the index that was sent to
        /// JavaScript.
        /// </summary>
        [Parameter] public EventCallback<int> ActiveSlideIndexChanged { get; set; }
        [Parameter] public string ButtonsClassNext { get; set; } = "";
        [Parameter] public string ButtonsClassPrev { get; set; } = "";
        [Parameter] public string CSSCarouselStyles { get; set; } = "";
        [Parameter] public string CSSCarouselItemStyles { get; set; } = "";
        [Parameter] public string CSSCarouselImgStyles { get; set; } = "";
        [Parameter] public string CSSCarouselImgRightStyles { get; set; } = "";
        [Parameter] public string TransitionStyle { get; set; } = "slide";
        [Parameter] public string AttrHeight { get; set; } = "300px";
        [Parameter] public string AttrWidth { get; set; } = "300px";
        /// <summary>
        /// Interval in milliseconds passed to initPassiveCarousel; ignored in manual mode.
        /// </summary>
        [Parameter] public int SlideIntervalMS { get; set; } = 3000;

        /// <summary>
        /// Random name from Path.GetRandomFileName plus a suffix. It is used as the root element id
        /// and passed to every interop call, so each instance's calls name its own element.
        /// </summary>
        private string uniqueId = Path.GetRandomFileName() + "-carousel"; // unique identifier for this carousel

        #region Local Variables
        /// <summary>
        /// Set only on first render when there is content. OnParametersSet treats a null value here
        /// as "interop not set up yet" and ignores index changes.
        /// </summary>
        private DotNetObjectReference<Carousel> dotNetRef;
        Carousel carousel;
        /// <summary>
        /// Holds the value returned by initPassiveCarousel.
        /// </summary>
        private string slideIntervalId;
        #endregion

        public FoundersRewardsCarousel() { }

        /// <summary>
        /// Sequence numbers are fixed per source position. The tier branch (10-33) and the image
        /// branch (40-51) use separate ranges, so the two slide shapes get distinct sequence
        /// numbers for diffing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", uniqueId);
            builder.AddAttribute(2, "class", "carousel");
            builder.AddAttribute(3, "style", CSSCarouselStyles);

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "carousel-inner");

            if (this.TierContents != null)
            {
                // Tracks the first entry that has an image; only that entry gets the active class.
                int? firstSlideIndex = null;
                int slideNumber = 1;
                // MaxSlides overrides the label total. Otherwise the total counts every tier
                // entry, including ones skipped below for having no image.
                int totalSlides = this.MaxSlides ?? this.TierContents.Count;

                for (int index = 0; index < this.TierContents.Count; index++)
                {
                    // Entries with a null, empty or whitespace image path produce no slide at all.
                    if (string.IsNullOrWhiteSpace(this.TierContents[index].ImagePath))
                    {
                        continue;
                    }

                    // The slide number is the entry's list position plus one, whether or not
                    // earlier entries were skipped. With three entries and the second lacking an
                    // image, the labels read 01 / 03 and 03 / 03.
                    bool isActive = firstSlideIndex == null;
                    if (isActive)
                    {
                        firstSlideIndex = index;
                        slideNumber = index + 1;
                    }
                    else
                    {
                        slideNumber = index + 1;
                    }

                    BuildTierSlide(builder, this.TierContents[index], index, slideNumber, totalSlides, isActive);
                }
            }
            else if (this.ImagePaths != null)
            {
                // Plain image mode: every path becomes a slide, and index 0 is marked active.
                for (int index = 0; index < this.ImagePaths.Count; index++)
                {
                    builder.OpenElement(40, "div");
                    builder.AddAttribute(41, "class", "carousel-item " + (index == 0 ? "carousel-active" : ""));
                    builder.AddAttribute(42, "style", CSSCarouselItemStyles);
                    // Carries the list position, the same numbering the .NET side uses for slide
                    // counts and goToSlide indices.
                    builder.AddAttribute(43, "data-slide-index", index);
                    builder.OpenElement(44, "img");
                    builder.AddAttribute(45, "draggable", "false");
                    builder.AddAttribute(46, "src", this.ImagePaths[index]);
                    // The alt value is null when ImageAltTexts is not supplied.
                    builder.AddAttribute(47, "alt", this.ImageAltTexts?[index]);
                    builder.AddAttribute(48, "style", CSSCarouselImgStyles);
                    builder.AddAttribute(49, "class", "carousel-img");
                    builder.AddAttribute(50, "height", AttrHeight);
                    builder.AddAttribute(51, "width", AttrWidth);
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            // Closes carousel-inner; the buttons sit beside it inside the outer carousel div.
            builder.CloseElement();

            // The buttons bind to the async void PrevSlide and NextSlide, so the event callback
            // completes at their first await rather than when the slide has moved.
            if (!HideButtons)
            {
                builder.OpenElement(60, "button");
                builder.AddAttribute(61, "class", "carousel-prev-next-btn carousel-prev " + ButtonsClassPrev);
                builder.AddAttribute(62, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, PrevSlide));
                builder.AddMarkupContent(63, "&#10094;");
                builder.CloseElement();
                builder.AddMarkupContent(64, " ");
                builder.OpenElement(65, "button");
                builder.AddAttribute(66, "class", "carousel-prev-next-btn carousel-next " + ButtonsClassNext);
                builder.AddAttribute(67, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NextSlide));
                builder.AddMarkupContent(68, "&#10095;");
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Renders one tier slide: the image, with alt text built from description and label, and a
        /// caption holding the number label and the same description and label as its title.
        /// </summary>
        private void BuildTierSlide(RenderTreeBuilder builder, FoundersPackTierContents tier, int index, int slideNumber, int totalSlides, bool isActive)
        {
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", isActive ? "carousel-item carousel-active" : "carousel-item");
            builder.AddAttribute(12, "style", CSSCarouselItemStyles);
            builder.AddAttribute(13, "data-slide-index", index);
            builder.OpenElement(14, "img");
            builder.AddAttribute(15, "draggable", "false");
            builder.AddAttribute(16, "src", tier.ImagePath);
            builder.AddAttribute(17, "alt", tier.Description + " " + tier.Label);
            builder.AddAttribute(18, "style", CSSCarouselImgStyles);
            builder.AddAttribute(19, "class", "carousel-img");
            builder.AddAttribute(20, "height", AttrHeight);
            builder.AddAttribute(21, "width", AttrWidth);
            builder.CloseElement();
            builder.AddMarkupContent(22, " ");
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "carousel-item-label-container");
            builder.OpenElement(25, "p");
            builder.AddAttribute(26, "class", "carousel-item-slide-number");
            // The literal 0 prefix gives two-digit labels for single-digit values; for example,
            // slide 2 of 4 reads 02 / 04.
            builder.AddContent(27, $"0{slideNumber} / 0{totalSlides}");
            builder.CloseElement();
            builder.AddMarkupContent(28, " ");
            builder.OpenElement(29, "p");
            builder.AddAttribute(30, "class", "carousel-item-title");
            builder.AddContent(31, tier.Description);
            builder.AddContent(32, " ");
            builder.AddContent(33, tier.Label);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // After Carousel HTML, Index, and Attributes to the Carousel
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Created on the first render pass and reused afterwards; JavaScript only receives a
            // reference to this one instance.
            if (carousel == null) { carousel = new Carousel(this); }
            if (firstRender == true)
            {
                // With no content, nothing is initialized and dotNetRef stays null, so
                // OnParametersSet ignores every later index change.
                if (this.TierContents != null || this.ImagePaths != null)
                {
                    dotNetRef = DotNetObjectReference.Create(carousel);

                    if (Passive == true)
                    {
                        // Start interval to slide passively
                        try
                        {
                            // The slide count passed here is the full TierContents count,
                            // including entries rendered without a slide, or else the ImagePaths
                            // count.
                            this.slideIntervalId = await js.InvokeAsync<string>("initPassiveCarousel", dotNetRef, uniqueId, this.SlideIntervalMS, this.TierContents?.Count ?? this.ImagePaths.Count, this.TransitionStyle);
                        }
                        catch (Exception ex)
                        {
                            Logger.LogError(ex, "Error initializing passive carousel");
                        }
                    }
                    else
                    {
                        // Passive false -> user can stop slider (default)
                        try
                        {
                            // Failures are logged and not rethrown; the jump to
                            // RequestedSlideIndex below still runs.
                            await js.InvokeVoidAsync("initCarousel", dotNetRef, uniqueId);
                        }
                        catch (Exception ex)
                        {
                            Logger.LogError(ex, "Error initializing carousel");
                        }

                        GoToSlide(this.RequestedSlideIndex);
                        // Recording the applied index keeps OnParametersSet from repeating the
                        // same jump on the next parameter update.
                        previousRequestedSlideIndex = this.RequestedSlideIndex;
                    }
                }
            }
        }

        private int previousRequestedSlideIndex;
        /// <summary>
        /// Runs on every parameter update. Before interop setup it returns early; afterwards it
        /// forwards only indices that differ from the last one applied. A parent that echoes the
        /// reported index back as RequestedSlideIndex causes one more goToSlide call for the index
        /// just reported.
        /// </summary>
        protected override void OnParametersSet()
        {
            base.OnParametersSet();

            if (this.dotNetRef == null)
            {
                return;
            }

            if (RequestedSlideIndex != previousRequestedSlideIndex)
            {
                GoToSlide(RequestedSlideIndex);
                previousRequestedSlideIndex = RequestedSlideIndex;
            }
        }

        /// <summary>
        /// The JSInvokable attribute applies to NextSlide below; the region and doc comment in
        /// between do not separate it from the method.
        /// </summary>
        [JSInvokable]
        #region NextSlide
        /// <summary>
        /// When you call "next," it triggers the logic inside, which may involve JS interop. Since NextSlide is async and we can't wait for the Task to complete before exiting the client, you need to ensure that:
        /// The JS logic triggered within NextSlide is completed on the client side before the client exits.
        /// </summary>
        /// <returns></returns>
        public async void NextSlide()
        {
            // Assuming your component has access to the .NET object reference and the unique ID
            int index = 0;
            // The slide count comes from whichever list is set, TierContents first, and falls back
            // to 1 when neither is set.
            int maxSlides = 1;
            if (this.TierContents != null)
            {
                maxSlides = this.TierContents.Count;
            }
            else if (this.ImagePaths != null)
            {
                maxSlides = this.ImagePaths.Count;
            }
            try
            {
                // getCurrentSlide returns the current index as a string. If parsing fails or the
                // call throws, index stays 0 and the carousel goes to the first slide.
                var index_json = await js.InvokeAsync<string>("getCurrentSlide", uniqueId);
                if (int.TryParse(index_json, out var res))
                {
                    // Example: current index 1 with 2 slides gives (1 + 1) % 2 = 0, which wraps to
                    // the first slide.
                    index = res;

                    // Circle back to the start if we've reached the end
                    index = (index + 1) % maxSlides;

                    if (index >= maxSlides)
                    {
                        index = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Error getting current carousel slide");
            }

            await GoToSlideAsync(index);
        }
        #endregion

        #region PrevSlide
        public async void PrevSlide()
        {
            // Assuming your component has access to the .NET object reference and the unique ID
            int index = 0;
            int maxSlides = 1;
            if (this.TierContents != null)
            {
                maxSlides = this.TierContents.Count;
            }
            else if (this.ImagePaths != null)
            {
                maxSlides = this.ImagePaths.Count;
            }

            try
            {
                var index_json = await js.InvokeAsync<string>("getCurrentSlide", uniqueId);
                if (int.TryParse(index_json, out var res))
                {
                    index = res;

                    // Wrap around to the last slide if we've gone before the start
                    index = (index - 1) % maxSlides;

                    // The C# remainder keeps the sign, so from slide 0 of 3 the step gives -1 % 3
                    // = -1, which this check turns into 2, the last slide.
                    if (index < 0)
                    {
                        index = maxSlides - 1;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Error getting current carousel slide");
            }

            await GoToSlideAsync(index);
        }

        #endregion

        /// <summary>
        /// Handles parent-requested indices. The remainder uses a floor of 1, so an empty list does
        /// not divide by zero, and for example index 5 with 2 images becomes 1. Because it is async
        /// void, callers continue without waiting for the JavaScript call.
        /// </summary>
        private async void GoToSlide(int i)
        {
            // Update index as requested by the parent component (JS element removes the active state)
            // Get Image Length
            int maxSlides = 1;
            if (this.TierContents != null)
            {
                maxSlides = this.TierContents.Count;
            }
            else if (this.ImagePaths != null)
            {
                maxSlides = this.ImagePaths.Count;
            }

            // Assuming initially that index is i
            int index = i;

            // Wrap the index into the slide range
            index = index % Math.Max(maxSlides, 1);

            // Circle back to the start if we've reached the end
            if (index >= maxSlides)
            {
                index = 0;
            }

            await GoToSlideAsync(index);
        }

        /// <summary>
        /// The parent is notified only after goToSlide succeeds. When it throws, the error is
        /// logged and ActiveSlideIndexChanged is not raised.
        /// </summary>
        private async Task GoToSlideAsync(int index)
        {
            try
            {
                await js.InvokeVoidAsync("goToSlide", dotNetRef, index, uniqueId);
                HandleSlideIndexChanged(index);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Unable to update active carousel slide");
            }
        }

        private void HandleSlideIndexChanged(int slideIndex)
        {
            // The returned task is not awaited, so this method does not wait for the parent's
            // handler to finish.
            ActiveSlideIndexChanged.InvokeAsync(slideIndex);
        }

        /// <summary>
        /// Stops the JavaScript interval for this id before releasing the .NET reference. dotNetRef
        /// is null-checked because it is not created when there was no content on first render.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            await js.InvokeVoidAsync("stopSlideInterval", uniqueId);
            dotNetRef?.Dispose();
        }
    }
}
