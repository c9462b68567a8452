using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace MineZo.Client.Shared.Components;

/// <summary>
/// The css fade-in animation that appears for nested component elements centers on their center point.
/// This animation can cause your div to appear to "shoot" from the center of the div rather than a sliding animation.
///
/// e.g:
/// <img draggable="false" class="loading-gem"
///      src="/images/iconLogo_256x256.webp" width="50" height="50" alt>
///
/// Use the component in order to trigger a parallax-like fade and slide effect
///
/// Set your image position within a scrollable region to "relative" and the z-index to -1
///
/// <img draggable="false" class="scroller-bg-image"
///      style="position: relative;"
///      src="/images/logo_vector_master_centered.jpg" alt
///      z-index="-1">
///
/// modify the ThresholdValue on the component to change the scroll animation settings
/// </summary>
public class ObserverParallax : ComponentBase
{
    [Inject]
    private IJSRuntime JSRuntime { get; set; }

    private const string CLASSNAME = "intersection-fadeIn";

    [Parameter]
    public RenderFragment ChildContent { get; set; }

    [Parameter]
    public string CSSStyles { get; set; } = "";

    /// <summary>
    /// Defaults to 0 here, unlike ObserverWrapper's 0.3. The value is passed unchanged to the JS
    /// function.
    /// </summary>
    [Parameter]
    public float ThresholdValue { get; set; }

    private ElementReference parallaxRef;

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        int __seq = 0;
        __builder.OpenElement(__seq++, "div");
        __builder.AddAttribute(__seq++, "class", "observer-wrapper");
        __builder.AddAttribute(__seq++, "style", CSSStyles);
        // The element reference is filled during rendering. That is why it is only used in
        // OnAfterRenderAsync, not earlier.
        __builder.AddElementReferenceCapture(__seq++, (__value) => {
            parallaxRef = __value;
        });
        __builder.AddContent(__seq++, ChildContent);
        __builder.CloseElement();
    }

    /// <summary>
    /// The observer is created only once, after the first render. Later changes to ThresholdValue
    /// are never sent to JS.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // createParallaxObserver must exist as a global JS function, or this call throws a
            // JSException.
            await JSRuntime.InvokeVoidAsync("createParallaxObserver", parallaxRef, ThresholdValue);
        }
    }
}
