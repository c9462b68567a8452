using MineZo.Client.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared.Sections.Home;

public class ExploreNewWorld : ComponentBase
{
    private const string ScopeId = "b-vmfcgowq94";

    [Parameter]
    public string Title { get; set; } = "";

    [Parameter]
    public string Description { get; set; } = "";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Both sections are always rendered with the same Title and Description. Only the class,
        // background and lamp differ.
        RenderSection(builder, 0, "enw-bg-container ", "/images/bgArt_blueShopfront.webp", showLamp: true);
        builder.AddMarkupContent(1, "\n");
        RenderSection(builder, 2, "enw-bg-container-mobile", "/images/bgArt_blueShopfrontEntrance.webp", showLamp: false);
    }

    /// <summary>
    /// Each call must get a different sequence (0 and 2). The region lets both calls reuse inner
    /// numbers 0–13.
    /// </summary>
    private void RenderSection(RenderTreeBuilder builder, int sequence, string containerClass, string backgroundImage, bool showLamp)
    {
        // Artwork is one raw markup string. The lamp comes first and only when showLamp is set,
        // then the curtain and the bar, each with the scope attribute written inline.
        var artwork = "";
        if (showLamp)
        {
            artwork += $"<img class=\"enw-lampArt swing\" src=\"/images/buildingBlue_lamp.webp\" alt width=\"250\" height=\"482\" {ScopeId}>\n";
        }
        artwork += $"<img class=\"enw-curtainArt\" src=\"/images/buildingBlue_curtain.webp\" alt width=\"1080\" height=\"242\" {ScopeId}>\n";
        artwork += $"<img class=\"enw-curtainBar\" src=\"/images/buildingBlue_bar.webp\" alt width=\"1920\" height=\"63\" {ScopeId}>\n";

        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", containerClass);
        builder.AddAttribute(2, "style", $"background-image: url({backgroundImage});");
        builder.AddAttribute(3, ScopeId);
        builder.AddMarkupContent(4, artwork);

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "enw-content-container");
        builder.AddAttribute(7, ScopeId);

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "etb-text-container");
        builder.AddAttribute(10, ScopeId);
        AddObserver(builder, 11, b => RenderElement(b, "h1", Title));
        builder.AddMarkupContent(12, "\n");
        // Only the description passes a threshold (0). The title uses ObserverWrapper's default.
        AddObserver(builder, 13, b => RenderElement(b, "p", Description), thresholdValue: 0f);
        builder.CloseElement();

        // Closes the content container, then the section container, both before the region ends.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// If no threshold is given, the parameter is left out, so ObserverWrapper's default applies.
    /// </summary>
    private static void AddObserver(RenderTreeBuilder builder, int sequence, RenderFragment content, float? thresholdValue = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<ObserverWrapper>(0);
        if (thresholdValue.HasValue)
        {
            builder.AddComponentParameter(1, "ThresholdValue", thresholdValue.Value);
        }
        builder.AddAttribute(2, "ChildContent", content);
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
}
