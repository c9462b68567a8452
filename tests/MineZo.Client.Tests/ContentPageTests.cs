using Bunit;

namespace MineZo.Client.Tests;

public class ContentPageTests : IDisposable
{
    private readonly Browser _browser = new();

    public void Dispose() => _browser.Dispose();

    [Fact]
    public void TermsPageRendersTheMarkdownItLoadsInsideTheLayout()
    {
        var page = _browser.Open("/terms-and-conditions");

        page.WaitForAssertion(() => Assert.Contains("Acceptance of these terms", page.Find(".terms-and-conditions-markdown-display-container h2").TextContent));
        Assert.Contains("Log In", page.Find(".navbar-container").TextContent);
        Assert.NotEmpty(page.FindAll("footer, .footer-container"));
    }
}
