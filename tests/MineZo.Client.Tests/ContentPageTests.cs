/*
 * Checks the content pages through the full App router and layout, and compares what they render
 * with the JSON data files under the site's wwwroot. The expectations therefore follow whatever
 * those files hold. Each test opens a path in the Browser's current page. DataFile reads the same
 * files the pages load through the SiteFiles handler. JS calls such as scrollToTarget,
 * initPassiveCarousel and stopSlideInterval are recorded by bUnit's loose JS interop and asserted
 * by name and argument.
 */
using System.Text.Json;
using Bunit;

namespace MineZo.Client.Tests;

/// <summary>The content pages, rendered through the router and layout from the site's own data files.</summary>
public class ContentPageTests : IDisposable
{
    private readonly Browser _browser = new();

    public void Dispose() => _browser.Dispose();

    /// <summary>
    /// Reads straight from disk on each call, so test and page see the same file contents.
    /// </summary>
    private static JsonElement DataFile(string name) =>
        JsonDocument.Parse(File.ReadAllText(Path.Combine(Browser.Wwwroot, "data", name))).RootElement;

    [Fact]
    public void TermsPageRendersTheMarkdownItLoadsInsideTheLayout()
    {
        var page = _browser.Open("/terms-and-conditions");

        // Waits because the markdown arrives asynchronously; an h2 shows it was turned into HTML.
        page.WaitForAssertion(() => Assert.Contains("Acceptance of these terms", page.Find(".terms-and-conditions-markdown-display-container h2").TextContent));
        // The layout is present around the content: nobody is signed in, so the navbar offers Log
        // In, and there is exactly one footer.
        Assert.Contains("Log In", page.Find(".navbar-container").TextContent);
        Assert.Single(page.FindAll("footer .footer-container"));
    }

    [Fact]
    public void FaqListsEveryQuestionOfItsDataFileAndAQuestionScrollsToItsAnswer()
    {
        var page = _browser.Open("/faq");

        // Flattens the sections' items in file order, so the page must list the questions and
        // their answers in that same order.
        var questions = DataFile("faq.json").EnumerateArray().SelectMany(section => section.GetProperty("items").EnumerateArray())
            .Select(item => item.GetProperty("question").GetString()).ToList();
        page.WaitForAssertion(() => Assert.Equal(questions, page.FindAll(".faq-item h2").Select(h2 => h2.TextContent)));
        Assert.Equal(questions, page.FindAll(".faq-answers-item h2").Select(h2 => h2.TextContent));

        // Clicking the fourth question must ask scrollToTarget for an id that exactly one answer
        // element carries.
        page.FindAll(".faq-item")[3].Click();
        page.WaitForAssertion(() => Assert.Equal("1-Account", _browser.Page.JSInterop.VerifyInvoke("scrollToTarget").Arguments[0]));
        Assert.Single(page.FindAll(".faq-answers-item[id='1-Account']"));
    }

    [Theory]
    [InlineData("/press", "pressData.json")]
    [InlineData("/community", "communityData.json")]
    public void DownloadsPageShowsEveryItemOfItsDataFile(string path, string dataFile)
    {
        var page = _browser.Open(path);

        // These files use "Items", "Name" and "DownloadLinks" with capitals; JsonElement property
        // lookup is case-sensitive.
        var items = DataFile(dataFile).EnumerateArray().SelectMany(section => section.GetProperty("Items").EnumerateArray()).ToList();
        page.WaitForAssertion(() => Assert.All(items, item => Assert.Contains(item.GetProperty("Name").GetString()!, page.Markup)));
        // Each link value in the file must appear as exactly one anchor.
        foreach (string link in items.SelectMany(item => item.GetProperty("DownloadLinks").EnumerateObject()).Select(link => link.Value.GetString()!))
            Assert.Single(page.FindAll($"a[href='{link}']"));
    }

    [Fact]
    public void TierTableTicksEachTierThatListsAContent()
    {
        var page = _browser.Open("/founders");

        page.WaitForAssertion(() => Assert.Contains("Vinyl:", page.Find("#section-compare").TextContent));
        // Skips the first two rows, then maps each heading, without its colon, to one character
        // per tier cell: 'x' for a tick, '-' for none; "-xx" means tiers 2 and 3 only.
        var ticks = page.FindAll("#section-compare .row").Skip(2).ToDictionary(
            row => row.QuerySelector(".tier-information-heading")!.TextContent.TrimEnd(':'),
            row => string.Concat(row.QuerySelectorAll(".cell.center").Select(cell => cell.QuerySelector(".checkmark") == null ? '-' : 'x')));
        Assert.Equal(new Dictionary<string, string>
        {
            ["Title"] = "xxx", ["Card Back"] = "xxx", ["Board"] = "-xx", ["Album"] = "--x", ["Vinyl"] = "--x"
        }, ticks);
    }

    [Fact]
    public void HomeTrailerThumbnailOpensTheVideoModal()
    {
        var page = _browser.Open("/");

        var thumbnail = page.FindAll("img[alt='YouTube Video Thumbnail']")[0];
        // Counting the empty segment after "https:", segment 4 of the thumbnail src is taken as
        // the video id that the embed iframe must carry.
        string videoId = thumbnail.GetAttribute("src")!.Split('/')[4];
        thumbnail.Click();
        // The modal is shown through its inline display style.
        page.WaitForAssertion(() => Assert.Contains("display: flex",
            page.Find($".modal-parent-wrapper:has(iframe[src='https://www.youtube.com/embed/{videoId}'])").GetAttribute("style")));
    }

    [Fact]
    public void GamePageStartsItsCarouselAndUnknownPathsShowTheNotFoundPage()
    {
        _browser.Open("/game");
        Assert.Contains(_browser.Page.JSInterop.Invocations["initPassiveCarousel"], call => call.Arguments[2] is 3800 && call.Arguments[4] is "fade");

        // An unmatched path still renders through App and shows the not-found text.
        var page = _browser.Open("/no-such-page");
        Assert.Contains("Page not found!", page.Markup);
    }

    [Theory]
    [InlineData("/game")]
    [InlineData("/founders")]
    public void LeavingAPageStopsEachOfItsCarousels(string path)
    {
        var page = _browser.OpenLoaded(path);
        page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll(".carousel")));
        // Ids are sorted so the comparison ignores stop order; equality also means each carousel
        // is stopped exactly once, with no extra calls.
        var carousels = page.FindAll(".carousel").Select(carousel => carousel.Id).Order().ToList();

        // Navigating inside the same page, not through Open, so it is leaving the route that
        // triggers the stops.
        _browser.Navigation.NavigateTo("/faq");
        page.WaitForAssertion(() => Assert.Equal(carousels,
            _browser.Page.JSInterop.Invocations["stopSlideInterval"].Select(call => (string?)call.Arguments[0]).Order()));
    }
}
