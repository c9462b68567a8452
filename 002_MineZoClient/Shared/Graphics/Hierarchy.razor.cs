/*
 * Renders a fixed-size SVG icon from one constant path string, coloured by FillColor and styled by
 * CssStyles. The whole render is a single svg element whose only child is that markup, so changing
 * either parameter re-renders the same structure with new attribute values.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace MineZo.Client.Shared.Graphics
{
    public class Hierarchy : ComponentBase
    {
        /// <summary>
        /// Inserted with AddMarkupContent, so the text is parsed as markup rather than escaped; a
        /// missing quote or closing tag here would corrupt the rendered output.
        /// </summary>
        private const string HierarchyPath =
            "<path d=\"M20.5,14.6v-3.4c0-0.4-0.4-0.8-0.8-0.8h-7.4V7.8c1.3-0.4,2.3-1.6,2.3-3c0-1.7-1.4-3.1-3.1-3.1\r\n" +
            "            c-1.7,0-3.1,1.4-3.1,3.1c0,1.4,1,2.6,2.3,3v2.6H3.3c-0.4,0-0.8,0.4-0.8,0.8v3.4c-1.3,0.4-2.3,1.6-2.3,3c0,1.7,1.4,3.1,3.1,3.1\r\n" +
            "            c1.7,0,3.1-1.4,3.1-3.1c0-1.4-1-2.6-2.3-3V12h6.6v2.6c-1.3,0.4-2.3,1.6-2.3,3c0,1.7,1.4,3.1,3.1,3.1c1.7,0,3.1-1.4,3.1-3.1\r\n" +
            "            c0-1.4-1-2.6-2.3-3V12h6.6v2.6c-1.3,0.4-2.3,1.6-2.3,3c0,1.7,1.4,3.1,3.1,3.1s3.1-1.4,3.1-3.1C22.8,16.2,21.9,15,20.5,14.6z\r\n" +
            "            M19.7,16.1c0.8,0,1.5,0.7,1.5,1.5s-0.7,1.5-1.5,1.5s-1.5-0.7-1.5-1.5S18.9,16.1,19.7,16.1z M10,4.8c0-0.8,0.7-1.5,1.5-1.5\r\n" +
            "            C12.4,3.3,13,4,13,4.8s-0.7,1.5-1.5,1.5C10.7,6.3,10,5.6,10,4.8z M4.8,17.6c0,0.8-0.7,1.5-1.5,1.5c-0.8,0-1.5-0.7-1.5-1.5\r\n" +
            "            s0.7-1.5,1.5-1.5C4.2,16.1,4.8,16.8,4.8,17.6z M13,17.6c0,0.8-0.7,1.5-1.5,1.5c-0.8,0-1.5-0.7-1.5-1.5s0.7-1.5,1.5-1.5\r\n" +
            "            C12.4,16.1,13,16.8,13,17.6z\"></path>";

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
            // This uses the same 23.1-unit square coordinate space as the other 30px icons, and
            // anything drawn outside 0 to 23.1 on either axis falls outside the viewBox.
            builder.AddAttribute(6, "viewBox", "0 0 23.1 23.1");
            builder.AddAttribute(7, "xml:space", "preserve");
            builder.AddAttribute(8, "width", "30px");
            builder.AddAttribute(9, "height", "30px");
            builder.AddAttribute(10, "fill", FillColor);
            // The default empty CssStyles still writes an empty style attribute, because only null
            // or false attribute values are omitted.
            builder.AddAttribute(11, "style", CssStyles);
            builder.AddAttribute(12, "role", "img");
            builder.AddAttribute(13, "alt");
            builder.AddMarkupContent(14, HierarchyPath);
            builder.CloseElement();
        }
    }
}
