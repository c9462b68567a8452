/*
 * Renders a fixed-size SVG icon straight into the render tree, with its colour and inline style
 * supplied by the parent as parameters. The two path constants go in as raw markup, and NoBorder
 * decides whether the first is emitted before the second.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace MineZo.Client.Shared.Graphics
{
    public partial class Arrow : ComponentBase
    {
        /// <summary>
        /// Raw SVG markup inserted verbatim by AddMarkupContent, so it must stay well-formed; the
        /// escaped quotes and line breaks are part of the string.
        /// </summary>
        private const string BorderPath =
            "<path d=\"M165.8,0C107.4,0,57.2,35.3,35.3,85.6c-1,1.8-2.1,4.2-3.5,7.2C14.1,132.4,0,142.3,0,142.3l0,0c0,0,14.1,9.9,31.8,49.5\r\n" +
            "            c1.4,3.2,2.6,5.6,3.6,7.4c22,50.2,72.2,85.3,130.4,85.3c56.6,0,105.6-33.2,128.5-81.2c1.1-0.4,3.3-3.8,6.7-11.6\r\n" +
            "            c17.7-39.6,31.8-49.5,31.8-49.5l0,0c0,0-14.1-9.9-31.8-49.5c-3.5-7.8-5.6-11.2-6.7-11.6C271.3,33.2,222.4,0,165.8,0z\r\n" +
            "            M286,142.3 c0,66.3-54,120.3-120.3,120.3s-120.3-54-120.3-120.3S99.4,22,165.8,22S286,76,286,142.3z\"></path>";

        private const string ArrowPath =
            "<g><path d=\"M195.8,122.4c4.9,5.3,9.1,9.4,12.7,12.2c3.6,2.8,6.9,4.9,10.1,6.2v2.5c-3.6,1.8-7.2,4-10.6,6.8\r\n" +
            "            c-3.4,2.7-7.5,6.8-12.3,12.1h-4.3c3.5-7.4,7.1-13.1,10.9-17.1h-88.2v-5.6h88.2c-2.8-3.5-4.8-6.2-5.9-7.9c-1.1-1.8-2.7-4.8-4.9-9.2 H195.8z\"></path></g>";

        [Parameter]
        public bool NoBorder { get; set; }
        [Parameter]
        public string CssStyles { get; set; } = "";
        [Parameter]
        public string FillColor { get; set; } = "white";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are hard-coded so Blazor's diffing can match frames between
            // renders; each must stay constant for its call site, even when a branch is skipped.
            builder.OpenElement(0, "svg");
            builder.AddAttribute(1, "version", "1.1");
            builder.AddAttribute(2, "xmlns", "http://www.w3.org/2000/svg");
            builder.AddAttribute(3, "xmlns:xlink", "http://www.w3.org/1999/xlink");
            builder.AddAttribute(4, "x", "0px");
            builder.AddAttribute(5, "y", "0px");
            builder.AddAttribute(6, "viewBox", "0 0 332.8 284.6");
            builder.AddAttribute(7, "xml:space", "preserve");
            builder.AddAttribute(8, "width", "58px");
            builder.AddAttribute(9, "height", "50px");
            // The fill on the root svg is inherited by the inner paths, which set no fill of their
            // own, so FillColor colours the whole icon.
            builder.AddAttribute(10, "fill", FillColor);
            builder.AddAttribute(11, "style", CssStyles);
            builder.AddAttribute(12, "role", "img");
            builder.AddAttribute(13, "alt");
            // When NoBorder is true, sequence 14 is skipped and 15 is not renumbered, which keeps
            // frames aligned across renders that toggle the flag.
            if (!NoBorder)
            {
                builder.AddMarkupContent(14, BorderPath);
            }
            builder.AddMarkupContent(15, ArrowPath);
            builder.CloseElement();
        }
    }
}
