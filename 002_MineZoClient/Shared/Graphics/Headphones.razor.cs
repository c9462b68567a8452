/*
 * Renders a single-path SVG icon at a fixed 30px size, with the path taken from a markup constant
 * and the colour and inline style from parameters. Every attribute sits on the root svg, and the
 * one markup frame is its only child.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace MineZo.Client.Shared.Graphics
{
    public class Headphones : ComponentBase
    {
        /// <summary>
        /// A single path element with no fill of its own, so it depends on the svg's fill; giving
        /// it a fill attribute would stop FillColor from taking effect.
        /// </summary>
        private const string HeadphonesPath =
            "<path d=\"M20.8,12.3c-0.1-1.3-0.7-2.5-1.6-3.4l-0.9-0.9c0.2-0.8,0-1.7-0.8-2.2c-4.7-3.4-9.8-1.5-11.8,0\r\n" +
            "            C5,6.4,4.8,7.3,5,8.1L4.1,9c-0.9,0.9-1.5,2.1-1.6,3.4c-1.2,0.4-2.1,1.6-2.1,3V16c0,1.7,1.4,3.2,3.2,3.2h0.9c0.9,0,1.7-0.8,1.7-1.7\r\n" +
            "            v-3.6c0-0.9-0.8-1.7-1.7-1.7H4.1c0.2-0.8,0.5-1.5,1.1-2L6,9.3c0.2,0.1,0.4,0.2,0.6,0.2c0.5,0.1,1.1,0,1.5-0.4c0.1-0.1,3.6-2.5,7,0\r\n" +
            "            c0.4,0.3,0.8,0.4,1.2,0.4c0.3,0,0.7-0.1,0.9-0.2l0.8,0.8c0.6,0.6,0.9,1.3,1.1,2h-0.3c-0.9,0-1.7,0.8-1.7,1.7v3.6\r\n" +
            "            c0,0.9,0.8,1.7,1.7,1.7h0.9c1.7,0,3.2-1.4,3.2-3.2v-0.7C23,13.9,22.1,12.8,20.8,12.3z M19.8,13.8c0.9,0,1.5,0.7,1.5,1.5V16\r\n" +
            "            c0,0.9-0.7,1.5-1.5,1.5l-1-0.1v-3.6c0,0,0-0.1,0.1-0.1H19.8z M6.6,7.8C6.5,7.6,6.5,7.3,6.7,7.1c1-0.7,2.9-1.6,5.1-1.6\r\n" +
            "            c1.5,0,3.2,0.4,4.8,1.6c0.1,0.1,0.2,0.2,0.2,0.3c0,0.1,0,0.2-0.1,0.3c-0.1,0.1-0.2,0.1-0.3,0.2c-0.1,0-0.2,0-0.3-0.1\r\n" +
            "            c-1.3-1-2.8-1.4-4.3-1.4c-2.6,0-4.6,1.4-4.6,1.4C7,8,6.7,8,6.6,7.8z M4.5,13.8l-0.1,3.7H3.5C2.7,17.5,2,16.8,2,16v-0.7\r\n" +
            "            c0-0.8,0.7-1.5,1.5-1.5L4.5,13.8z\"></path>";

        [Parameter]
        public bool NoBorder { get; set; }
        [Parameter]
        public string CssStyles { get; set; } = "";
        [Parameter]
        public string FillColor { get; set; } = "white";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers run from 0 to 14 in source order, and no branch skips any of them.
            // Every render therefore emits the same frame list, and diffing sends only changed
            // attribute values to the DOM.
            builder.OpenElement(0, "svg");
            builder.AddAttribute(1, "version", "1.1");
            builder.AddAttribute(2, "xmlns", "http://www.w3.org/2000/svg");
            builder.AddAttribute(3, "xmlns:xlink", "http://www.w3.org/1999/xlink");
            builder.AddAttribute(4, "x", "0px");
            builder.AddAttribute(5, "y", "0px");
            builder.AddAttribute(6, "viewBox", "0 0 23.1 23.1");
            builder.AddAttribute(7, "xml:space", "preserve");
            builder.AddAttribute(8, "width", "30px");
            builder.AddAttribute(9, "height", "30px");
            builder.AddAttribute(10, "fill", FillColor);
            builder.AddAttribute(11, "style", CssStyles);
            builder.AddAttribute(12, "role", "img");
            // Attributes must all be added before any child content, so this is the last attribute
            // ahead of the markup frame at sequence 14.
            builder.AddAttribute(13, "alt");
            builder.AddMarkupContent(14, HeadphonesPath);
            builder.CloseElement();
        }
    }
}
