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
/// This component will keep the parent element at opacity:0 until the component is detected to be visible,
/// then our animation will begin on that wrapper element. Applying any animation to the wrapper element.
///
/// Alternatively, a separate animation keyframe for "fade in" and "fade in slide down" so that your element is positioned over the animation center point
/// </summary>
public class ObserverWrapper : ComponentBase
{
    [Inject]
    private IJSRuntime JSRuntime { get; set; }

    private const string CLASSNAME = "intersection-fadeIn";

    [Parameter]
    public RenderFragment ChildContent { get; set; }

    [Parameter]
    public string ClassName { get; set; } = "observer-fadeInSlide";

    [Parameter]
    public string CSSStyles { get; set; } = "";

    /// <summary>
    /// Passed unchanged to createIntersectionObserver along with ClassName.
    /// </summary>
    [Parameter]
    public float ThresholdValue { get; set; } = 0.3f;

    private ElementReference fadingElementRef;

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        int __seq = 0;
        __builder.OpenElement(__seq++, "div");
        // The wrapper always renders with opacity-hidden, and nothing in this component removes
        // it. Whether the child content becomes visible depends on createIntersectionObserver.
        __builder.AddAttribute(__seq++, "class", "opacity-hidden observer-wrapper");
        __builder.AddAttribute(__seq++, "style", CSSStyles);
        // The element reference is filled during rendering, so it is only valid once
        // OnAfterRenderAsync runs.
        __builder.AddElementReferenceCapture(__seq++, (__value) => {
            fadingElementRef = __value;
        });
        __builder.AddContent(__seq++, ChildContent);
        __builder.CloseElement();
    }

    /// <summary>
    /// Runs only after the first render. Later changes to ClassName or ThresholdValue are not
    /// passed to JS.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // createIntersectionObserver must exist as a global JS function, or this call throws a
            // JSException.
            await JSRuntime.InvokeVoidAsync("createIntersectionObserver", fadingElementRef, ClassName, ThresholdValue);
        }
    }
}
