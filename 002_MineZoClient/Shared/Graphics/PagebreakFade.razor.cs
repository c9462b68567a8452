/*
 * Renders an empty div whose inline style is a vertical gradient, transparent at both ends and
 * solid FadeColor between two percentage stops.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace MineZo.Client.Shared.Graphics
{
    public class PagebreakFade : ComponentBase
    {
        [Parameter]
        public string ColorBufferStart { get; set; } = "47";
        [Parameter]
        public string ColorBufferEnd { get; set; } = "53";
        [Parameter]
        public string CSSStyles { get; set; } = "";
        [Parameter]
        public string FadeColor { get; set; } = "#111";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // With the defaults this yields transparent, #111 47%, #111 53%, transparent, so only
            // the middle 6% is solid. CSSStyles is appended afterwards, so its declarations win
            // over background-image when they set the same property.
            var gradient = "background-image: linear-gradient(\r\n        transparent,\r\n        "
                + $"{FadeColor} {ColorBufferStart}%,\r\n        "
                + $"{FadeColor} {ColorBufferEnd}%,\r\n        "
                + "transparent\r\n    ); "
                + CSSStyles;

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "pagebreak-fade");
            builder.AddAttribute(2, "style", gradient);
            builder.CloseElement();
        }
    }
}
