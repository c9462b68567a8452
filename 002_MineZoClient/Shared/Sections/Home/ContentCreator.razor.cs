/*
 * Renders a content-creator section over a background image: an artwork image, a heading from
 * Title and a button labelled with CTA. Each visible piece goes through AddObserver, which wraps
 * it in an ObserverWrapper component with optional style and class parameters. The same artwork is
 * emitted twice under two different classes, once inside the content container and once after it,
 * and the stylesheet decides where each one shows.
 */
using MineZo.Client.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared.Sections.Home;

public class ContentCreator : ComponentBase
{
    /// <summary>
    /// Valueless attribute put on each element, including those in raw markup strings, so the
    /// scoped stylesheet's selectors match them.
    /// </summary>
    private const string ScopeId = "b-gi2y05fsvk";

    [Parameter]
    public string Title { get; set; } = "";

    [Parameter]
    public string CTA { get; set; } = "";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "cont-bg-container");
        builder.AddAttribute(2, "style", "background-image: url(/images/bgArt_brownGlow.webp)");
        builder.AddAttribute(3, ScopeId);

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "cont-content-container");
        builder.AddAttribute(6, ScopeId);
        // The image is plain markup inside the fragment, so it starts its own sequence at 0 within
        // the wrapper's content.
        AddObserver(builder, 7, b => b.AddMarkupContent(0, $"<img class=\"cont-kinaArt\" src=\"/images/kina.webp\" alt {ScopeId}>"),
            "height: 100%; width: 100%; z-index: 1;");
        builder.AddMarkupContent(8, "\n");

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "cont-text-container");
        builder.AddAttribute(11, ScopeId);
        AddObserver(builder, 12, b => RenderElement(b, "h1", Title),
            "width: 100%; display: flex; flex-direction: column; align-items: center;");
        builder.AddMarkupContent(13, "\n");
        AddObserver(builder, 14, b => RenderElement(b, "button", CTA),
            "width: 60%; display: flex; flex-direction: column; align-items: center;",
            "observer-fadeInSlide-delay01");
        builder.CloseElement();

        builder.CloseElement();
        builder.AddMarkupContent(15, "\n");
        AddObserver(builder, 16, b => b.AddMarkupContent(0, $"<img class=\"cont-kinaArt-mobile\" src=\"/images/kina.webp\" alt {ScopeId}>"),
            "display: flex; justify-content: center;");

        builder.CloseElement();
    }

    /// <summary>
    /// The region restarts sequence numbering for the wrapper's frames so they cannot collide with
    /// the caller's. ClassName and CSSStyles are sent only when given, which leaves the wrapper's
    /// defaults otherwise.
    /// </summary>
    private static void AddObserver(RenderTreeBuilder builder, int sequence, RenderFragment content, string? cssStyles = null, string? className = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<ObserverWrapper>(0);
        if (className != null)
        {
            builder.AddComponentParameter(1, "ClassName", className);
        }
        if (cssStyles != null)
        {
            builder.AddComponentParameter(2, "CSSStyles", cssStyles);
        }
        builder.AddAttribute(3, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// AddContent writes the text HTML-encoded, so any markup in Title or CTA shows as literal
    /// characters.
    /// </summary>
    private static void RenderElement(RenderTreeBuilder builder, string elementName, string text)
    {
        builder.OpenElement(0, elementName);
        builder.AddAttribute(1, ScopeId);
        builder.AddContent(2, text);
        builder.CloseElement();
    }
}
