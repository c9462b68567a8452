/*
 * Renders a fixed 30px SVG icon by emitting one svg element, setting its size, viewBox, colour and
 * style attributes, and inserting a constant path as raw markup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace MineZo.Client.Shared.Graphics
{
    public class Lock : ComponentBase
    {
        /// <summary>
        /// Raw path markup that takes its colour from the svg fill because it sets none. It is
        /// emitted as one markup frame, so Blazor replaces it as a whole instead of diffing inside
        /// it.
        /// </summary>
        private const string LockPath =
            "<path d=\"M17.2,9.3V7c0-3.4-2.6-6.1-5.9-6.1S5.4,3.6,5.4,7v2.3c-1.1,0.6-1.9,1.7-1.9,3v8.5c0,0.9,0.8,1.7,1.7,1.7h12.1\r\n" +
            "            c0.9,0,1.7-0.8,1.7-1.7v-8.5C19,11,18.3,9.9,17.2,9.3z M11.3,2.6c2.3,0,4.1,2,4.1,4.4V9H7.2V7C7.2,4.6,9,2.6,11.3,2.6z M17.3,20.8\r\n" +
            "            l-12,0.1v-8.5c0-0.9,0.7-1.6,1.6-1.6h8.8c0.9,0,1.6,0.7,1.6,1.6V20.8z\"></path>";

        [Parameter]
        public bool NoBorder { get; set; }
        [Parameter]
        public string CssStyles { get; set; } = "";
        [Parameter]
        public string FillColor { get; set; } = "white";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "svg");
            builder.AddAttribute(1, "version", "1.1");
            builder.AddAttribute(2, "xmlns", "http://www.w3.org/2000/svg");
            builder.AddAttribute(3, "xmlns:xlink", "http://www.w3.org/1999/xlink");
            builder.AddAttribute(4, "x", "0px");
            builder.AddAttribute(5, "y", "0px");
            builder.AddAttribute(6, "viewBox", "0 0 23.1 23.1");
            builder.AddAttribute(7, "xml:space", "preserve");
            // Width and height are fixed here rather than taken from parameters, so a parent
            // resizes the icon through CssStyles, whose CSS width and height override these
            // attributes.
            builder.AddAttribute(8, "width", "30px");
            builder.AddAttribute(9, "height", "30px");
            builder.AddAttribute(10, "fill", FillColor);
            builder.AddAttribute(11, "style", CssStyles);
            builder.AddAttribute(12, "role", "img");
            builder.AddAttribute(13, "alt");
            builder.AddMarkupContent(14, LockPath);
            builder.CloseElement();
        }
    }
}
