/*
 * Renders the same structure as PasswordHide: an svg with an inline style, wrapping one path whose
 * fill and d are set as attributes. Only the path data and the 576-wide viewBox differ, so at the
 * same height the icons differ in width; at 16px tall, this one is 18px wide against 20px.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace MineZo.Client.Shared.Graphics
{
    public class PasswordShow : ComponentBase
    {
        private const string EyePath =
            "M288 32c-80.8 0-145.5 36.8-192.6 80.6C48.6 156 17.3 208 2.5 243.7c-3.3 7.9-3.3\r\n" +
            "        16.7 0 24.6C17.3 304 48.6 356 95.4 399.4C142.5 443.2 207.2 480 288 480s145.5-36.8\r\n" +
            "        192.6-80.6c46.8-43.5 78.1-95.4 93-131.1c3.3-7.9 3.3-16.7 0-24.6c-14.9-35.7-46.2-87.7-93-131.1C433.5\r\n" +
            "        68.8 368.8 32 288 32zM144 256a144 144 0 1 1 288 0 144 144 0 1 1 -288 0zm144-64c0 35.3-28.7 64-64 64c-7.1\r\n" +
            "        0-13.9-1.2-20.3-3.3c-5.5-1.8-11.9 1.6-11.7 7.4c.3 6.9 1.3 13.8 3.2 20.7c13.7 51.2 66.4 81.6 117.6\r\n" +
            "        67.9s81.6-66.4 67.9-117.6c-11.1-41.5-47.8-69.4-88.6-71.1c-5.8-.2-9.2 6.1-7.4 11.7c2.1 6.4 3.3 13.2 3.3 20.3z";

        /// <summary>
        /// Applied to the path rather than the svg, so a fill set in CSSStyles on the svg is only
        /// inherited and does not override it.
        /// </summary>
        [Parameter]
        public string FillColor { get; set; } = "var(--brown-300)";
        [Parameter]
        public string CSSStyles { get; set; } = "";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "svg");
            builder.AddAttribute(1, "xmlns", "http://www.w3.org/2000/svg");
            builder.AddAttribute(2, "viewBox", "0 0 576 512");
            builder.AddAttribute(3, "style", CSSStyles);
            builder.OpenElement(4, "path");
            builder.AddAttribute(5, "fill", FillColor);
            // Line breaks inside EyePath separate numbers, so any reformatting of the constant
            // must keep whitespace between adjacent values.
            builder.AddAttribute(6, "d", EyePath);
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
