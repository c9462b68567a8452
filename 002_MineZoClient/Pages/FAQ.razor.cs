/*
 * Code-behind for the FAQ page. On first initialization it scrolls the window to the top through
 * JS interop. It then downloads the FAQ content as JSON into faqData, an array of sections that
 * each hold question-and-answer items. faqData stays null until that request finishes. WithIndex
 * pairs the elements of a sequence with their positions.
 */
using System.Net.Http.Json;
using System.Threading.Tasks;
using MineZo.Client.Shared.Components;
using MineZo.Client.Shared.Graphics;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace MineZo.Client.Pages
{
    public partial class FAQ : ComponentBase
    {
        private const string PAGE_TITLE = "The Bazaar | FAQ";

        private const string TITLE = "Frequently Asked Questions";

        private const string LOADING = "Loading...";

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject]
        private IJSRuntime JSRuntime { get; set; }

        FAQData[] faqData;

        [Inject]
        private HttpClient Http { get; set; }

        async private void scrollToTarget(string target)
        {
            await JSRuntime.InvokeVoidAsync("scrollToTarget", target);
        }

        async private void scrollToTop()
        {
            await JSRuntime.InvokeVoidAsync("scrollToTop");
        }

        /// <summary>
        /// The scroll runs before the fetch, so the page is already at the top while the content
        /// loads. A default ScrollToOptions serializes as top 0, left 0 and behavior "instant".
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // scroll to top on full page refresh
            await JSRuntime.InvokeVoidAsync("scrollTo", new ScrollToOptions());

            faqData = await Http.GetFromJsonAsync<FAQData[]>(
                "/data/faq.json?v=1.6");
        }

        /// <summary>
        /// One section of the JSON file: a heading plus its items, with property names spelled as
        /// the JSON keys.
        /// </summary>
        public class FAQData
        {
            public string section { get; set; }
            public Item[] items { get; set; }
        }

        public class Item
        {
            public string question { get; set; }
            public string answer { get; set; }
        }

        class ScrollToOptions
        {
            public int top { get; set; }
            public int left { get; set; }
            public string behavior { get; set; } = "instant";
        }
    }

    public static class EnumExtension
    {
        /// <summary>
        /// Lazily pairs each element with its zero-based position, so ["a","b"] yields ("a",0) and
        /// ("b",1).
        /// </summary>
        public static IEnumerable<(T item, int index)> WithIndex<T>(
            this IEnumerable<T> self)
        => self.Select((item, index) => (item, index));
    }
}
