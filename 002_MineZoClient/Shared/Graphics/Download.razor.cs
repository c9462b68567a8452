/*
 * Renders an SVG icon whose colour comes from an embedded style element instead of a fill
 * attribute. Two CSS classes are built from text fragments around FillColor, and the shape markup
 * that follows uses those classes. Width, height and viewBox are fixed, so the parent adjusts
 * layout through CssStyles.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace MineZo.Client.Shared.Graphics
{
    public class Download : ComponentBase
    {
        /// <summary>
        /// Each shape carries class st2 or st3, so renaming a class here needs the same change in
        /// the style rules written by BuildRenderTree.
        /// </summary>
        private const string IconShapes =
            "\r\n    <path class=\"st2\" d=\"M17.1,11.7v2.1c0,1-0.5,1.7-1.1,1.7H7.1c-0.6,0-1.1-0.8-1.1-1.7v-2.1\"></path>" +
            "\r\n    <line class=\"st2\" x1=\"11.3\" y1=\"5.4\" x2=\"11.3\" y2=\"11\"></line>" +
            "\r\n    <polygon class=\"st3\" points=\"11.3,10.2 9.2,10.2 11.3,12.5 13.4,10.2 \"></polygon>";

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
            // The viewBox starts at 2.5,1 and spans 18 units each way, which crops the drawing to
            // that window before it is scaled to 30px.
            builder.AddAttribute(6, "viewBox", "2.5 1 18 18");
            builder.AddAttribute(7, "xml:space", "preserve");
            builder.AddAttribute(8, "width", "30px");
            builder.AddAttribute(9, "height", "30px");
            builder.AddAttribute(10, "style", CssStyles);
            builder.AddAttribute(11, "role", "img");
            builder.AddAttribute(12, "alt");

            builder.OpenElement(13, "style");
            builder.AddAttribute(14, "type", "text/css");
            // FillColor is added with AddContent, so it enters as encoded text between the markup
            // fragments. The fragments must stay in this order to form valid CSS; with the default
            // value the first rule reads stroke: white;.
            builder.AddMarkupContent(15, "\r\n      .st2 {\r\n          fill: none;\r\n          stroke: ");
            builder.AddContent(16, FillColor);
            builder.AddMarkupContent(17, ";\r\n          stroke-width: 2;\r\n          stroke-miterlimit: 10;\r\n      }\r\n\r\n      .st3 {\r\n          fill: ");
            builder.AddContent(18, FillColor);
            builder.AddMarkupContent(19, ";\r\n      }\r\n    ");
            builder.CloseElement();

            builder.AddMarkupContent(20, IconShapes);
            builder.CloseElement();
        }
    }
}
