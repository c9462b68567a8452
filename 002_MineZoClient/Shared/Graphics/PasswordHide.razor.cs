/*
 * Renders an SVG icon as an svg element that holds one path element built through the render tree,
 * with the geometry set as the d attribute rather than pasted in as markup. FillColor goes on the
 * path and CSSStyles on the svg. No width or height is set, so the size comes from the style or
 * the surrounding CSS.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace MineZo.Client.Shared.Graphics
{
    public class PasswordHide : ComponentBase
    {
        /// <summary>
        /// Used as the raw value of the d attribute, so it must contain only path data; the
        /// embedded line breaks act as separators between numbers.
        /// </summary>
        private const string EyeSlashPath =
            "M38.8 5.1C28.4-3.1 13.3-1.2 5.1 9.2S-1.2 34.7 9.2 42.9l592 464c10.4 8.2 25.5 6.3 \r\n" +
            "        33.7-4.1s6.3-25.5-4.1-33.7L525.6 386.7c39.6-40.6 66.4-86.1 79.9-118.4c3.3-7.9 3.3-16.7 0-24.6c-14.9-35.7-46.2-87.7-93-131.1C465.5 \r\n" +
            "        68.8 400.8 32 320 32c-68.2 0-125 26.3-169.3 60.8L38.8 5.1zM223.1 149.5C248.6 126.2 282.7 112 320 112c79.5 0 144 64.5 144 144c0 \r\n" +
            "        24.9-6.3 48.3-17.4 68.7L408 294.5c8.4-19.3 10.6-41.4 4.8-63.3c-11.1-41.5-47.8-69.4-88.6-71.1c-5.8-.2-9.2 6.1-7.4 11.7c2.1 6.4 3.3 \r\n" +
            "        13.2 3.3 20.3c0 10.2-2.4 19.8-6.6 28.3l-90.3-70.8zM373 389.9c-16.4 6.5-34.3 10.1-53 10.1c-79.5 0-144-64.5-144-144c0-6.9 .5-13.6 \r\n" +
            "        1.4-20.2L83.1 161.5C60.3 191.2 44 220.8 34.5 243.7c-3.3 7.9-3.3 16.7 0 24.6c14.9 35.7 46.2 87.7 93 131.1C174.5 443.2 239.2 480 \r\n" +
            "        320 480c47.8 0 89.9-12.9 126.2-32.5L373 389.9z";

        /// <summary>
        /// The default refers to a CSS custom property, which resolves only if an ancestor or
        /// stylesheet defines it.
        /// </summary>
        [Parameter]
        public string FillColor { get; set; } = "var(--brown-300)";
        [Parameter]
        public string CSSStyles { get; set; } = "";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "svg");
            builder.AddAttribute(1, "xmlns", "http://www.w3.org/2000/svg");
            builder.AddAttribute(2, "viewBox", "0 0 640 512");
            builder.AddAttribute(3, "style", CSSStyles);
            builder.OpenElement(4, "path");
            builder.AddAttribute(5, "fill", FillColor);
            builder.AddAttribute(6, "d", EyeSlashPath);
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
