/*
 * Renders an anchor that opens Link in a new browsing context and wraps an SVG icon. The icon gets
 * its accessible name through aria-labelledby, which points at a title element holding Title, and
 * both use one id generated per component instance. Size, colour, style and the anchor's
 * aria-label come from parameters, while the path markup is fixed.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using System.IO;

namespace MineZo.Client.Shared.Graphics
{
    public class ExternalLink : ComponentBase
    {
        /// <summary>
        /// Inserted as raw markup inside the svg after the title element; the svg's fill reaches
        /// this path because the path sets no fill of its own.
        /// </summary>
        private const string IconPath =
            "\r\n  <path d=\"M110.6,72.58c0-3.19,2.59-5.78,5.78-5.78c3.19,0,5.78,2.59,5.78,5.78v33.19c0,4.71-1.92,8.99-5.02,12.09 \r\n" +
            "    c-3.1,3.1-7.38,5.02-12.09,5.02H17.11c-4.71,0-8.99-1.92-12.09-5.02c-3.1-3.1-5.02-7.38-5.02-12.09V17.19 \r\n" +
            "    C0,12.48,1.92,8.2,5.02,5.1C8.12,2,12.4,0.08,17.11,0.08h32.98c3.19,0,5.78,2.59,5.78,5.78c0,3.19-2.59,5.78-5.78,5.78H17.11 \r\n" +
            "    c-1.52,0-2.9,0.63-3.91,1.63c-1.01,1.01-1.63,2.39-1.63,3.91v88.58c0,1.52,0.63,2.9,1.63,3.91c1.01,1.01,2.39,1.63,3.91,1.63h87.95 \r\n" +
            "    c1.52,0,2.9-0.63,3.91-1.63s1.63-2.39,1.63-3.91V72.58L110.6,72.58z M112.42,17.46L54.01,76.6c-2.23,2.27-5.89,2.3-8.16,0.07 \r\n" +
            "    c-2.27-2.23-2.3-5.89-0.07-8.16l56.16-56.87H78.56c-3.19,0-5.78-2.59-5.78-5.78c0-3.19,2.59-5.78,5.78-5.78h26.5 \r\n" +
            "    c5.12,0,11.72-0.87,15.65,3.1c2.48,2.51,1.93,22.52,1.61,34.11c-0.08,3-0.15,5.29-0.15,6.93c0,3.19-2.59,5.78-5.78,5.78 \r\n" +
            "    c-3.19,0-5.78-2.59-5.78-5.78c0-0.31,0.08-3.32,0.19-7.24C110.96,30.94,111.93,22.94,112.42,17.46L112.42,17.46z\"></path>";

        //Parameters:
        [Parameter]
        public string CssStyles { get; set; } = "";
        [Parameter]
        public string FillColor { get; set; } = "white";
        [Parameter]
        public string SVGHeight { get; set; } = "20px";
        [Parameter]
        public string SVGWidth { get; set; } = "20px";
        [Parameter]
        public string Link { get; set; } = "External Link";
        [Parameter]
        public string Title { get; set; } = "External Link";
        [Parameter]
        public string IdSuffix { get; set; } = "ExternalLink";
        [Parameter]
        public string AriaLabel { get; set; } = "Go to external link";

        //Logic:
        private string uniqueId = Path.GetRandomFileName() + "-TempoLogo";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // AriaLabel gives the anchor its own accessible name, which is separate from the svg's
            // title-based label.
            builder.OpenElement(0, "a");
            builder.AddAttribute(1, "href", Link);
            builder.AddAttribute(2, "class", "logo-btn");
            builder.AddAttribute(3, "style", CssStyles);
            builder.AddAttribute(4, "aria-label", AriaLabel);
            builder.AddAttribute(5, "target", "_blank");
            builder.AddMarkupContent(6, "\r\n  <?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n  ");

            builder.OpenElement(7, "svg");
            builder.AddAttribute(8, "version", "1.1");
            builder.AddAttribute(9, "xmlns", "http://www.w3.org/2000/svg");
            builder.AddAttribute(10, "xmlns:xlink", "http://www.w3.org/1999/xlink");
            builder.AddAttribute(11, "x", "0px");
            builder.AddAttribute(12, "y", "0px");
            builder.AddAttribute(13, "viewBox", "0 0 122.6 122.88");
            builder.AddAttribute(14, "xml:space", "preserve");
            builder.AddAttribute(15, "width", SVGWidth);
            builder.AddAttribute(16, "height", SVGHeight);
            builder.AddAttribute(17, "fill", FillColor);
            builder.AddAttribute(18, "role", "img");
            // Must match the id written at sequence 21; both read uniqueId, so the two cannot
            // drift apart.
            builder.AddAttribute(19, "aria-labelledby", uniqueId);

            builder.OpenElement(20, "title");
            builder.AddAttribute(21, "id", uniqueId);
            builder.AddContent(22, Title);
            builder.CloseElement();

            builder.AddMarkupContent(23, IconPath);
            // The first CloseElement ends the svg and the second ends the anchor, matching the two
            // OpenElement calls in reverse order.
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
