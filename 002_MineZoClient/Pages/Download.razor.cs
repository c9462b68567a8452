/*
 * Renders the download page: it sets the browser tab title and places one banner section inside a
 * page container. Once the component initializes, it asks the browser to jump to the top-left of
 * the page, so the view does not keep the previous page's scroll offset.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using DownloadSections = MineZo.Client.Shared.Sections.Download;

namespace MineZo.Client.Pages
{
    [Route("/download")]
    public class Download : ComponentBase
    {
        private const string PAGE_TITLE = "The Bazaar | Download";

        [Inject] private IJSRuntime JsRuntime { get; set; } = null!;
        [Inject] private NavigationManager NavigationManager { get; set; } = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(2, PAGE_TITLE)));
            builder.CloseComponent();

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "download-page-container");
            builder.OpenComponent<DownloadSections.MainBanner>(5);
            builder.CloseComponent();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            await JsRuntime.InvokeVoidAsync("scrollTo", new ScrollToOptions());
        }

        /// <summary>
        /// Serialized as the options object of window.scrollTo. Top and left default to zero, and
        /// "instant" makes the jump happen without smooth scrolling.
        /// </summary>
        private class ScrollToOptions
        {
            public int top { get; set; }
            public int left { get; set; }
            public string behavior { get; set; } = "instant";
        }
    }
}
