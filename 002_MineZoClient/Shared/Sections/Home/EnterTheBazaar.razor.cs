/*
 * Renders an introductory section over a background image, with a page-break image at the top, a
 * heading from Title, a vertical ornament, a Description paragraph and a building image.
 * AddObserver wraps each piece in an ObserverWrapper component, which here can also receive a
 * ThresholdValue. The ornament and description pass different thresholds, and the image gets its
 * own class and inline style. RenderOrnament places the VerticalOrnament component with a bottom
 * margin.
 */
using MineZo.Client.Shared.Components;
using MineZo.Client.Shared.Graphics;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared.Sections.Home;

public class EnterTheBazaar : ComponentBase
{
    /// <summary>
    /// Valueless attribute put on each element, including those in raw markup strings, so the
    /// scoped stylesheet's selectors match them.
    /// </summary>
    private const string ScopeId = "b-6dme971k4c";

    [Parameter]
    public string Title { get; set; } = "";

    [Parameter]
    public string Description { get; set; } = "";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "etb-bg-container");
        builder.AddAttribute(2, "style", "background-image: url(/images/bgArt_blueFadedStreet.webp)");
        builder.AddAttribute(3, ScopeId);
        builder.AddMarkupContent(4, $"<img class=\"pagebreak-art\" src=\"/images/pagebreak_brown.webp\" alt {ScopeId}>\n");

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "etb-content-container");
        builder.AddAttribute(7, ScopeId);

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "etb-text-container");
        builder.AddAttribute(10, ScopeId);
        AddObserver(builder, 11, b => RenderElement(b, "h1", Title));
        builder.AddMarkupContent(12, "\n");

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "id", "etb-ornament");
        builder.AddAttribute(15, ScopeId);
        // The ornament sits inside a plain div with a fixed id. Its wrapper gets a delay class and
        // a threshold of 0.1.
        AddObserver(builder, 16, RenderOrnament, className: "observer-fadeInSlide-delay01", thresholdValue: 0.1f);
        builder.CloseElement();
        builder.AddMarkupContent(17, "\n");

        // Passing 0f is not the same as omitting the argument. Any value, zero included, is
        // forwarded as ThresholdValue, because AddObserver checks HasValue rather than the number.
        AddObserver(builder, 18, b => RenderElement(b, "p", Description), className: "observer-fadeInSlide-delay01", thresholdValue: 0f);
        // Closes the text container. The ornament div was closed earlier.
        builder.CloseElement();
        builder.AddMarkupContent(19, "\n");

        // Named arguments skip thresholdValue, so the wrapper keeps its own threshold default for
        // the building image.
        AddObserver(builder, 20,
            b => b.AddMarkupContent(0, $"<img class=\"etb-building-art\" alt src=\"/images/buildingBlue.webp\" width=\"1194\" height=\"1047\" {ScopeId}>"),
            className: "observer-fadeInSlideRight",
            cssStyles: "text-align: end; width: unset;");
        // Closes the content container. The final CloseElement closes the background container.
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Each parameter is forwarded only when supplied. The region gives the helper's sequence
    /// numbers 0 to 4 their own scope, apart from the caller's.
    /// </summary>
    private static void AddObserver(RenderTreeBuilder builder, int sequence, RenderFragment content, string? className = null, float? thresholdValue = null, string? cssStyles = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<ObserverWrapper>(0);
        if (className != null)
        {
            builder.AddComponentParameter(1, "ClassName", className);
        }
        if (thresholdValue.HasValue)
        {
            builder.AddComponentParameter(2, "ThresholdValue", thresholdValue.Value);
        }
        if (cssStyles != null)
        {
            builder.AddComponentParameter(3, "CSSStyles", cssStyles);
        }
        builder.AddAttribute(4, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private static void RenderElement(RenderTreeBuilder builder, string elementName, string text)
    {
        builder.OpenElement(0, elementName);
        builder.AddAttribute(1, ScopeId);
        builder.AddContent(2, text);
        builder.CloseElement();
    }

    private static void RenderOrnament(RenderTreeBuilder builder)
    {
        // Uses the CssStyles parameter name with this casing, while AddObserver in this class
        // sends CSSStyles to the wrapper.
        builder.OpenComponent<VerticalOrnament>(0);
        builder.AddComponentParameter(1, "CssStyles", "margin-bottom: 20px;");
        builder.CloseComponent();
    }
}
