/*
 * Renders a home-page promo banner with a live countdown to a fixed UTC moment, a headline, a date
 * line, a two-line description and a button that goes to the founders page. BuildRenderTree lays
 * out the markup and hands each animated block to AddObserver, which wraps it in an
 * ObserverWrapper component. OnInitialized starts a one-second timer. Its handler recomputes
 * _countdownText and asks for a re-render, and RenderCountdown writes that text out as raw markup
 * on every render. Dispose releases the timer when the component is removed.
 */
using MineZo.Client.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace MineZo.Client.Shared.Sections.Home;

public class ClosedBetaBegins : ComponentBase, IDisposable
{
    /// <summary>
    /// Added as a valueless attribute on every element, including those inside the raw markup
    /// strings, so the scoped stylesheet's selectors match them. Markup content gets no attributes
    /// unless the string itself carries this one.
    /// </summary>
    private const string ScopeId = "b-f2iezhq0wy";
    private const string ImageFolder = "/images/home/closed_beta_begins_section/";

    [Inject] private NavigationManager Navigation { get; set; } = default!;

    private System.Timers.Timer _timer = default!;

    private string Title { get; set; } = "CLOSED BETA BEGINS";

    private string DateTitle { get; set; } = "OCTOBER 30, 2024";

    private string DescriptionTop { get; set; } = "Gain access—for you and a friend—to the Closed Beta";

    private string DescriptionBottom { get; set; } = "by purchasing a Founder's Pack of any tier.";

    /// <summary>
    /// Empty until the first timer tick, so the countdown span renders blank for about the first
    /// second after initialization.
    /// </summary>
    private string _countdownText = "";
    /// <summary>
    /// Countdown target, kept in UTC so the subtraction against DateTime.UtcNow in UpdateCountdown
    /// does not depend on the client's time zone.
    /// </summary>
    private DateTime _TheBazaarReleaseDate = new DateTime(2024, 10, 30, 19, 00, 0, DateTimeKind.Utc);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are literals that stay the same on every render so the diff can match
        // frames. The unnumbered CloseElement calls below close, in order, the button row, the
        // text column, the title container and this background container.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "beta-banner-bg-container");
        builder.AddAttribute(2, "style", $"background-image: url({ImageFolder}bazaar-FrontPage-Announcement-BG.webp)");
        builder.AddAttribute(3, ScopeId);
        builder.AddMarkupContent(4, $"<img class=\"pagebreak-art\" src=\"/images/pagebreak_brown.webp\" alt {ScopeId}>\n");

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "beta-banner-title-container");
        builder.AddAttribute(7, ScopeId);
        builder.AddMarkupContent(8, $"<img src=\"{ImageFolder}bazaar-FrontPage-Announcement-Vanessa.webp\" alt=\"Vanessa Image\" class=\"beta-banner-title-container-img beta-banner-title-container-img-left\" {ScopeId}>\n");

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, ScopeId);
        // The countdown block gets no class, so it takes whatever entrance behaviour the wrapper
        // has by default. The description and button pass delay classes.
        AddObserver(builder, 11, RenderCountdown, "text-align: center;");
        builder.AddMarkupContent(12, "\n");
        AddObserver(builder, 13, b => RenderSpan(b, "headline headlineMobile", Title), "text-align: center;");
        builder.AddMarkupContent(14, "\n");
        AddObserver(builder, 15, b => RenderSpan(b, "headline", DateTitle), "text-align: center;");
        builder.AddMarkupContent(16, "\n");
        AddObserver(builder, 17, RenderDescription, "text-align: center; margin-bottom: 35px;", "observer-fadeInSlide-delay01");
        builder.AddMarkupContent(18, "\n");

        builder.OpenElement(19, "div");
        builder.AddAttribute(20, ScopeId);
        AddObserver(builder, 21, RenderLearnMoreButton,
            "display: flex; justify-content: center; transition: 0.2s scale ease-out, 0.2s filter ease-out;",
            "observer-fadeInSlide-delay02");
        builder.CloseElement();

        builder.CloseElement();
        builder.AddMarkupContent(22, $"\n<img src=\"{ImageFolder}bazaar-FrontPage-Announcement-Pyg.webp\" alt=\"Pyg Image\" class=\"beta-banner-title-container-img beta-banner-title-container-img-right\" {ScopeId}>");
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Each block goes inside its own region, so the helper's sequence numbers 0 to 3 start fresh
    /// and cannot clash with the caller's numbers. CssStyles and ClassName are added only when
    /// supplied, which leaves the wrapper's own defaults in place otherwise. The fragment is passed
    /// as ChildContent.
    /// </summary>
    private static void AddObserver(RenderTreeBuilder builder, int sequence, RenderFragment content, string? cssStyles = null, string? className = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<ObserverWrapper>(0);
        if (cssStyles != null)
        {
            builder.AddComponentParameter(1, "CssStyles", cssStyles);
        }
        if (className != null)
        {
            builder.AddComponentParameter(2, "ClassName", className);
        }
        builder.AddAttribute(3, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private static void RenderSpan(RenderTreeBuilder builder, string cssClass, string text)
    {
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", cssClass);
        builder.AddAttribute(2, ScopeId);
        builder.AddContent(3, text);
        builder.CloseElement();
    }

    private void RenderCountdown(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "center-text");
        builder.AddAttribute(2, ScopeId);
        builder.OpenElement(3, "span");
        builder.AddAttribute(4, "class", "centered-text countdown-text");
        builder.AddAttribute(5, ScopeId);
        // MarkupString makes the renderer insert _countdownText as HTML rather than escaped text.
        // This is what lets the per-unit spans built in UpdateCountdown appear as real elements.
        builder.AddContent(6, new MarkupString(_countdownText));
        builder.CloseElement();
        builder.AddMarkupContent(7, $"\n<img src=\"{ImageFolder}bazaar-FrontPage-Announcement-Frame.webp\" alt=\"countdown timer Image\" class=\"countdown-image\" {ScopeId}>");
        builder.CloseElement();
    }

    private void RenderDescription(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "p");
        builder.AddAttribute(1, "class", "tagline");
        builder.AddAttribute(2, ScopeId);
        builder.AddContent(3, DescriptionTop);
        builder.CloseElement();
        builder.AddMarkupContent(4, "\n");
        builder.OpenElement(5, "p");
        builder.AddAttribute(6, "class", "tagline");
        builder.AddAttribute(7, "style", "margin-bottom: 0;");
        builder.AddAttribute(8, ScopeId);
        builder.AddContent(9, DescriptionBottom);
        builder.CloseElement();
    }

    private void RenderLearnMoreButton(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "class", "beta-banner-btn-container");
        builder.AddAttribute(2, "aria-label", "LEARN MORE");
        // Binding the callback with this as receiver makes the component re-render after the
        // handler runs.
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToLearnMore));
        builder.AddAttribute(4, ScopeId);
        builder.AddMarkupContent(5,
            $"<img src=\"images/home/beta_begins_section/beta_begins_button_hover.webp\" draggable=\"false\" width=\"230\" height=\"100\" alt=\"Learn More\" class=\"learn-more-button\" {ScopeId}>\n" +
            $"<img src=\"images/home/beta_begins_section/beta_begins_button.webp\" draggable=\"false\" class=\"beta-banner-btn-img learn-more-button-on-hover\" width=\"230\" height=\"100\" alt=\"Learn more\" {ScopeId}>");
        builder.CloseElement();
    }

    private void NavigateToLearnMore()
    {
        // forceLoad false keeps navigation inside the client-side router instead of reloading the
        // whole page.
        Navigation.NavigateTo("/founders", false);
    }

    protected override void OnInitialized()
    {
        // With AutoReset true, Elapsed fires every interval until the timer is stopped or
        // disposed.
        _timer = new System.Timers.Timer(1000); // Update every second
        _timer.Elapsed += UpdateCountdown;
        _timer.AutoReset = true;
        _timer.Enabled = true;
        _timer.Start();
    }

    /// <summary>
    /// Runs on a timer thread, not the renderer's context. The parts come from the TimeSpan left
    /// until the target. For 1 day, 2 h, 3 min and 4.7 s left it shows 1 DAYS, 2 HOURS, 3 MINUTES
    /// and 4 SECONDS, with the fractional second dropped.
    /// </summary>
    private void UpdateCountdown(object? source, System.Timers.ElapsedEventArgs e)
    {
        var timeLeft = _TheBazaarReleaseDate - DateTime.UtcNow;

        if (timeLeft.TotalSeconds > 0)
        {
            _countdownText = $@"
            <span>{timeLeft.Days} DAYS</span>
            <span style='color: orange;'>•</span>
            <span>{timeLeft.Hours} HOURS</span>
            <span style='color: orange;'>•</span>
            <span>{timeLeft.Minutes} MINUTES</span>
            <span style='color: orange;'>•</span>
            <span>{timeLeft.Seconds} SECONDS</span>";
        }
        else
        {
            // Once the target has passed, the text switches to the final message and the timer
            // stops, so later renders keep that message with no further ticks.
            _countdownText = "PLAY THE BAZAAR NOW!";
            _timer.Stop();
        }

        // InvokeAsync moves StateHasChanged onto the renderer's dispatcher, which it needs because
        // this handler runs on a timer thread. The returned task is not awaited.
        InvokeAsync(StateHasChanged); // Update the UI
    }

    public void Dispose()
    {
        // The null-conditional covers disposal before OnInitialized has created the timer, since
        // the field starts as null.
        _timer?.Dispose();
    }
}
