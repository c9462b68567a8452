using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Hosting;
using MineZo.Client.Interfaces;
using MineZo.Client.Models;
using MineZo.Client.Services;
using MineZo.Client.Shared.Sections.FoundersPack;
using MineZo.Client.Utilities;
using RallaNorApi;

namespace MineZo.Client.Tests;

/// <summary>Founder's pack purchase and launcher download, through the real pages against the backend stand-in.</summary>
public class FoundersAndDownloadTests : IDisposable
{
    /// <summary>
    /// Not readonly, because UseBackendSetting replaces it.
    /// </summary>
    private Browser _browser = new();

    public void Dispose() => _browser.Dispose();

    private void UseBackendSetting(string key, string value)
    {
        // The old browser is disposed first; the new one starts with empty storage and a backend
        // built with the setting.
        _browser.Dispose();
        _browser = new Browser(builder => builder.UseSetting(key, value));
    }

    /// <summary>The checkout the buy opened, and the purchase the stand-in recorded for it.</summary>
    private StoredPurchase OpenedCheckout()
    {
        // Pairs the latest JS call with the latest recorded purchase: the checkout address carries
        // that purchase's id.
        var call = _browser.Page.JSInterop.Invocations["openFoundersPurchaseLink"].Last();
        var purchase = _browser.Backend.Purchases.Last();
        Assert.Equal($"http://127.0.0.1:5010/checkout/{purchase.Id}", call.Arguments[0]);
        // The second argument is the link's query split into pairs, with the signed-in buyer's
        // e-mail prefilled.
        Assert.Equal(new Dictionary<string, string> { ["locale"] = "auto", ["prefilled_email"] = "buyer@example.com" }, call.Arguments[1]);
        // At this point the purchase is only created, not paid.
        Assert.False(purchase.IsPaid);
        return purchase;
    }

    /// <summary>Clicks a founders page buy button once the last purchase is done (no spinner in its buttons).</summary>
    private static void Buy(IRenderedComponent<App> page, int tier)
    {
        // Waiting for the spinners to clear keeps a second buy from clicking while the first is
        // still in progress.
        page.WaitForAssertion(() => Assert.Empty(page.FindAll(".spinner-border")));
        // Tiers are numbered from 1, buttons from index 0.
        page.FindAll(".tier-information .cta-button")[tier - 1].Click();
    }

    /// <summary>The tier 3 shipping screen, once the buy has opened it.</summary>
    private static IElement OpenedShippingScreen(IRenderedComponent<App> page)
    {
        // The child combinator keeps the selector to the main section's own modal.
        const string shippingScreen = ".founders-pack-purchase-main > .modal-parent-wrapper";
        page.WaitForAssertion(() => Assert.Contains("display: flex", page.Find(shippingScreen).GetAttribute("style")));
        return page.Find(shippingScreen);
    }

    [Fact]
    public async Task FoundersPageSellsEachTierToAVerifiedUserOnly()
    {
        var page = _browser.OpenLoaded("/founders");
        // Signed out, the buttons explain why and are all disabled; the banner button goes to
        // login with a return to founders.
        page.WaitForAssertion(() => Assert.Equal("You must be logged in to purchase a founders pack", page.Find(".tier-information .cta-button").GetAttribute("title")));
        Assert.All(page.FindAll(".tier-information .cta-button"), button => Assert.True(button.HasAttribute("disabled")));
        page.Find(".account-notice-banner-inline-button").Click();
        page.WaitForAssertion(() => Assert.Equal("http://localhost/login?returnUrl=founders", _browser.Navigation.Uri));

        await _browser.SignUpAsync("buyer");
        page = _browser.OpenLoaded("/founders");
        page.WaitForAssertion(() => Assert.False(page.Find(".tier-information .cta-button").HasAttribute("disabled")));
        Assert.Empty(page.FindAll(".account-notice-banner-content-container"));

        Buy(page, 1);
        page.WaitForAssertion(() => Assert.Equal(33, OpenedCheckout().Pack.Price));

        // Tier 3 opens the shipping screen instead of buying at once; choosing DE and confirming
        // records a purchase for DE whose pack needs an address.
        Buy(page, 3);
        var shipping = OpenedShippingScreen(page);
        Assert.Contains("Physical Vinyl Almost Sold Out!", page.Markup);
        shipping.QuerySelector("#shipping-country-select")!.Change("DE");
        page.Find(".founders-pack-purchase-main > .modal-parent-wrapper .cta-button").Click();
        page.WaitForAssertion(() => Assert.Equal(("DE", true), (OpenedCheckout().CountryCode, OpenedCheckout().Pack.RequiresAddress)));

        // Opting out of shipping buys a tier 3 pack priced 99 that needs no address.
        page.Find(".founders-pack-purchase-main > .modal-parent-wrapper .founders-pack-shipping-screen-opt-out button").Click();
        page.WaitForAssertion(() => Assert.Equal((99m, false), (OpenedCheckout().Pack.Price, OpenedCheckout().Pack.RequiresAddress)));
    }

    [Fact]
    public async Task SoldOutVinylLeavesOnlyTheTierThreePackWithoutShipping()
    {
        // With the backend's pack at configuration index 3 disabled, the page reports the vinyl
        // sold out.
        UseBackendSetting("FoundersPacks:3:IsEnabled", "false");
        await _browser.SignUpAsync("buyer");
        var page = _browser.OpenLoaded("/founders");

        page.WaitForAssertion(() => Assert.Contains("Physical Vinyl Sold Out!", page.Markup));
        Buy(page, 3);
        var shipping = OpenedShippingScreen(page);
        // No country can be chosen; confirming buys the pack without shipping.
        Assert.Empty(shipping.QuerySelectorAll("#shipping-country-select"));
        Assert.Contains("the physical vinyl for the first 5,000 Tier 3 orders is sold out", shipping.TextContent);
        shipping.QuerySelector(".cta-button")!.Click();
        page.WaitForAssertion(() => Assert.Equal((99m, false), (OpenedCheckout().Pack.Price, OpenedCheckout().Pack.RequiresAddress)));
    }

    [Fact]
    public void FoundersPageSaysSoWhenItsPackDataCannotBeLoaded()
    {
        // Renders the section alone with a data path that does not exist; the site-file handler
        // answers NotFound and the section shows its error text.
        var section = _browser.Page.Render<FoundersPackMain>(parameters => parameters.Add(p => p.FoundersPacksDataPath, "/data/NoSuchFile.json"));

        section.WaitForAssertion(() => Assert.Contains("Unable to load Founder's Pack data at this time.", section.Markup));
    }

    [Fact]
    public void RewardsCarouselGoesToTheRequestedSlideOnceAndBearsNoSlides()
    {
        // Matches every goToSlide call and records it; argument 1 is the slide index.
        var goToSlide = _browser.Page.JSInterop.SetupVoid("goToSlide", _ => true);
        var carousel = _browser.Page.Render<FoundersRewardsCarousel>(parameters => parameters
            .Add(p => p.ImagePaths, ["/images/a.webp", "/images/b.webp"])
            .Add(p => p.RequestedSlideIndex, 1));
        carousel.WaitForAssertion(() => Assert.Equal(1, goToSlide.Invocations.Single().Arguments[1]));

        // Rendering again with the same requested index does not call goToSlide a second time.
        carousel.Render(parameters => parameters.Add(p => p.RequestedSlideIndex, 1));
        Assert.Single(goToSlide.Invocations);

        // With an empty tier list, the carousel still asks for slide 0.
        var empty = _browser.Page.Render<FoundersRewardsCarousel>(parameters => parameters.Add(p => p.TierContents, new List<FoundersPackTierContents>()));
        empty.WaitForAssertion(() => Assert.Equal(0, goToSlide.Invocations.Last().Arguments[1]));
    }

    [Fact]
    public async Task HomeFoundersBannerBuysATier()
    {
        await _browser.SignUpAsync("buyer");
        var page = _browser.OpenLoaded("/");

        page.WaitForAssertion(() => Assert.False(page.Find("button[aria-label='Buy Founders Pack']").HasAttribute("disabled")));
        // The second banner button buys the tier priced 66.
        page.FindAll("button[aria-label='Buy Founders Pack']")[1].Click();
        page.WaitForAssertion(() => Assert.Equal(66, OpenedCheckout().Pack.Price));
    }

    /// <summary>
    /// Accepted are https links on the CDN host or one of its subdomains; an http link, or a host
    /// that only begins with the CDN name, falls back to the fixed link.
    /// </summary>
    [Theory]
    [InlineData("https://cdn.launcher-files.example/beta/Setup.exe", "https://cdn.launcher-files.example/beta/Setup.exe")]
    [InlineData("https://eu.cdn.launcher-files.example/beta/Setup.exe", "https://eu.cdn.launcher-files.example/beta/Setup.exe")]
    [InlineData("http://cdn.launcher-files.example/beta/Setup.exe", Fallback)]
    [InlineData("https://cdn.launcher-files.example.elsewhere.example/Setup.exe", Fallback)]
    public void DownloadPageUsesTheBackendsLinkOnlyWhenItIsHttpsOnTheLauncherCdn(string windowsLink, string expected)
    {
        UseBackendSetting("LauncherDownloadLinks:WindowsLauncherDownloadLink", windowsLink);
        var page = _browser.Open("/download");

        page.WaitForAssertion(() => Assert.Contains("Download for Windows", page.Markup));
        var links = page.FindAll("a.download-cta-button").Select(link => link.GetAttribute("href")).ToArray();
        // The second link is unaffected by the Windows setting.
        Assert.Equal(new string?[] { expected, "https://cdn.launcher-files.example/launcher-0ca5d6/Game%20Launcher%20-%20Beta-0.1.51.pkg" }, links);
    }

    private const string Fallback = "https://cdn.launcher-files.example/launcher-0ca5d6/Game%20Launcher%20-%20Beta%20Setup%200.1.50.exe";

    [Fact]
    public async Task PurchaseServiceMatchesThePackByPriceShippingAndEnabled()
    {
        // With the pack at index 0 disabled, a tier 1 request finds no pack: it gets no payment
        // link and nothing is recorded.
        UseBackendSetting("FoundersPacks:0:IsEnabled", "false");
        await _browser.SignUpAsync("buyer");
        var purchases = _browser.Service<IPurchaseService>();

        Assert.Null((await purchases.PurchaseTierAsync(TierType.Tier1, "US")).PaymentLink);
        Assert.Empty(_browser.Backend.Purchases);

        // isShipping picks the pack that needs an address, and the country is passed to the
        // backend as given.
        await purchases.PurchaseTierAsync(TierType.Tier3, "CA", isShipping: true);
        Assert.Equal(("CA", true), (_browser.Backend.Purchases.Single().CountryCode, _browser.Backend.Purchases.Single().Pack.RequiresAddress));

        // Signed out, the call returns no link and records no new purchase.
        _browser.LocalStorage.Clear();
        Assert.Null((await purchases.PurchaseTierAsync(TierType.Tier2, "US")).PaymentLink);
        Assert.Single(_browser.Backend.Purchases);
    }

    [Fact]
    public void PaymentLinkIsSplitIntoAddressWithFragmentAndQuery()
    {
        // Url keeps the fragment but loses the query; the query values are URL-decoded, so %40
        // becomes @.
        var link = StripeUtils.ParsePaymentUrl("https://pay.example/c/pay/cs_1?locale=auto&prefilled_email=a%40b.example#fid=xyz")!;

        Assert.Equal("https://pay.example/c/pay/cs_1#fid=xyz", link.Url);
        Assert.Equal(new Dictionary<string, string> { ["locale"] = "auto", ["prefilled_email"] = "a@b.example" }, link.QueryParameters);
        // A link without a query gives an empty dictionary, not null; an empty string gives null.
        Assert.Empty(StripeUtils.ParsePaymentUrl("https://pay.example/c")!.QueryParameters);
        Assert.Null(StripeUtils.ParsePaymentUrl(""));
    }
}
