/*
 * Renders a fixed 30 by 30 pixel SVG icon from a constant block of path markup, with FillColor and
 * CssStyles taken from the parent. BuildRenderTree opens one svg element, sets its attributes,
 * inserts the markup verbatim and closes the element. Every render therefore produces the same
 * structure, and only the two parameter values can change between renders.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace MineZo.Client.Shared.Graphics
{
    public class Gear : ComponentBase
    {
        /// <summary>
        /// Holds two path elements grouped in a g element, and neither sets a fill, so both take
        /// their colour from the svg. The tab and line-break characters are only whitespace in the
        /// path data, so the constant can be reformatted as long as adjacent numbers stay
        /// separated.
        /// </summary>
        private const string GearPaths =
            "<g><path d=\"M21.6,9.5l-2.3-0.8C19.2,8.5,19.1,8.3,19,8l1.1-2.2c0.1-0.3,0.1-0.6-0.1-0.9l-1.8-1.8\r\n" +
            "                c-0.2-0.2-0.6-0.3-0.9-0.1L15,4c-0.2-0.1-0.4-0.2-0.7-0.3l-0.8-2.3c-0.1-0.3-0.4-0.5-0.7-0.5h-2.6c-0.3,0-0.6,0.2-0.7,0.5L8.7,3.8\r\n" +
            "                C8.5,3.8,8.3,3.9,8,4L5.8,3C5.5,2.8,5.2,2.9,4.9,3.1L3.1,4.9C2.9,5.2,2.8,5.5,3,5.8L4,8C3.9,8.3,3.8,8.5,3.8,8.7L1.4,9.5\r\n" +
            "                c-0.3,0.1-0.5,0.4-0.5,0.7v2.6c0,0.3,0.2,0.6,0.5,0.7l2.3,0.8C3.8,14.6,3.9,14.8,4,15L3,17.3c-0.1,0.3-0.1,0.6,0.1,0.9L4.9,20\r\n" +
            "                c0.2,0.2,0.6,0.3,0.9,0.1L8,19c0.2,0.1,0.4,0.2,0.7,0.3l0.8,2.3c0.1,0.3,0.4,0.5,0.7,0.5h2.6c0.3,0,0.6-0.2,0.7-0.5l0.8-2.3\r\n" +
            "                c0.2-0.1,0.4-0.2,0.7-0.3l2.2,1.1c0.3,0.1,0.6,0.1,0.9-0.1l1.8-1.8c0.2-0.2,0.3-0.6,0.1-0.9L19,15c0.1-0.2,0.2-0.4,0.3-0.7l2.3-0.8\r\n" +
            "                c0.3-0.1,0.5-0.4,0.5-0.7v-2.6C22.2,9.9,22,9.6,21.6,9.5z M5.6,15.3c0.1-0.2,0.1-0.5,0-0.7c-0.2-0.4-0.4-0.8-0.5-1.1\r\n" +
            "                C5,13.3,4.9,13.1,4.6,13l-2.2-0.8v-1.5L4.6,10C4.8,9.9,5,9.8,5.1,9.5c0.1-0.4,0.3-0.8,0.5-1.1c0.1-0.2,0.1-0.5,0-0.7l-1-2.1\r\n" +
            "                l1.1-1.1l2.1,1c0.2,0.1,0.5,0.1,0.7,0c0.4-0.2,0.8-0.4,1.1-0.5C9.8,5,9.9,4.8,10,4.6l0.8-2.2h1.5L13,4.6c0.1,0.2,0.3,0.4,0.5,0.5\r\n" +
            "                c0.4,0.1,0.7,0.3,1.1,0.5c0.2,0.1,0.5,0.1,0.7,0l2.1-1l1.1,1.1l-1,2.1c-0.1,0.2-0.1,0.5,0,0.7c0.2,0.4,0.4,0.7,0.5,1.1\r\n" +
            "                c0.1,0.2,0.3,0.4,0.5,0.5l2.2,0.8v1.5L18.4,13c-0.2,0.1-0.4,0.3-0.5,0.5c-0.1,0.4-0.3,0.7-0.5,1.1c-0.1,0.2-0.1,0.5,0,0.7l1,2.1\r\n" +
            "                l-1.1,1.1l-2.1-1c-0.2-0.1-0.5-0.1-0.7,0c-0.4,0.2-0.8,0.4-1.1,0.5c-0.2,0.1-0.4,0.3-0.5,0.5l-0.8,2.2h-1.5L10,18.4\r\n" +
            "                C9.9,18.2,9.8,18,9.5,18c-0.4-0.1-0.7-0.3-1.1-0.5c-0.2-0.1-0.5-0.1-0.7,0l-2.1,1l-1.1-1.1L5.6,15.3z\"></path>\r\n" +
            "        <path d=\"M11.5,17.3c3.2,0,5.7-2.6,5.7-5.7c0-3.2-2.6-5.7-5.7-5.7c-3.2,0-5.7,2.6-5.7,5.7C5.8,14.7,8.4,17.3,11.5,17.3z\r\n" +
            "\t\t        M7.3,11.5c0-2.3,1.9-4.2,4.2-4.2c2.3,0,4.2,1.9,4.2,4.2c0,2.3-1.9,4.2-4.2,4.2C9.2,15.7,7.3,13.8,7.3,11.5z\"></path></g>";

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
            // The 23.1-unit square viewBox is scaled into the 30px box, so one unit draws at about
            // 1.3 pixels (30 / 23.1).
            builder.AddAttribute(6, "viewBox", "0 0 23.1 23.1");
            builder.AddAttribute(7, "xml:space", "preserve");
            builder.AddAttribute(8, "width", "30px");
            builder.AddAttribute(9, "height", "30px");
            builder.AddAttribute(10, "fill", FillColor);
            // A fill declared in CssStyles outranks the fill presentation attribute on the same
            // element, so a parent can override FillColor this way.
            builder.AddAttribute(11, "style", CssStyles);
            builder.AddAttribute(12, "role", "img");
            // The name-only AddAttribute overload marks alt as present without giving it an
            // explicit value.
            builder.AddAttribute(13, "alt");
            builder.AddMarkupContent(14, GearPaths);
            builder.CloseElement();
        }
    }
}
