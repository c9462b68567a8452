/*
 * Renders a curtain-framed section: a fade strip, a curtain image, and a content block with the id
 * heroes-abound that holds a section number, a heading, a description and a large group image,
 * followed by a page-break image. The text blocks and the image sit in ObserverWrapper fragments
 * whose class names step from delay01 to delay03 in reading order. Title and Description are
 * written as encoded text; everything else is fixed markup.
 */
using MineZo.Client.Shared.Components;
using MineZo.Client.Shared.Graphics;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace MineZo.Client.Shared.Sections.Game;

public class CurtainSection : ComponentBase
{
	[Parameter]
	public string SectionNumber { get; set; } = "01";
	[Parameter]
	public string Title { get; set; } = "";
	[Parameter]
	public string Description { get; set; } = "";

	/// <summary>
	/// Passed to PagebreakFade as FadeColor. It is a hex colour, whereas the home sections pass
	/// var(--brown-200).
	/// </summary>
	private const string FADE_COLOR = "#201520";
	/// <summary>
	/// Rendered as the id attribute of the content container, so script or a URL fragment can
	/// address that element by this id.
	/// </summary>
	private const string SECTION_ID = "heroes-abound";

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "curtain-section-container");
		builder.AddAttribute(2, "style", "background: url(/images/bgArt_brownGym.webp)");
		builder.AddAttribute(3, "b-s6dgub5fnf");
		builder.OpenComponent<PagebreakFade>(4);
		builder.AddComponentParameter(5, "FadeColor", FADE_COLOR);
		builder.CloseComponent();
		builder.AddMarkupContent(6, "\r\n  ");

		builder.OpenElement(7, "div");
		builder.AddAttribute(8, "class", "curtain-section-subcontainer");
		builder.AddAttribute(9, "b-s6dgub5fnf");
		// The empty alt marks the curtain image as decorative for assistive technology. The
		// trailing whitespace belongs to the same raw markup frame.
		builder.AddMarkupContent(10, "<img draggable=\"false\" class=\"curtain-section-curtain\" src=\"/images/curtain_purple.webp\" alt b-s6dgub5fnf>\r\n    ");

		builder.OpenElement(11, "div");
		builder.AddAttribute(12, "id", SECTION_ID);
		builder.AddAttribute(13, "class", "curtain-section-content-container");
		builder.AddAttribute(14, "b-s6dgub5fnf");

		builder.OpenElement(15, "div");
		builder.AddAttribute(16, "class", "curtain-section-text-container");
		builder.AddAttribute(17, "b-s6dgub5fnf");

		// No parameters are passed here, so this wrapper uses its own defaults, unlike the two
		// below that set ClassName and ThresholdValue.
		builder.OpenComponent<ObserverWrapper>(18);
		builder.AddAttribute(19, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenComponent<SectionNumber>(20);
			content.AddComponentParameter(21, "DisplayNumber", SectionNumber);
			content.CloseComponent();
		}));
		builder.CloseComponent();
		builder.AddMarkupContent(22, "\r\n        ");

		builder.OpenComponent<ObserverWrapper>(23);
		builder.AddComponentParameter(24, "ClassName", "observer-fadeInSlide-delay01");
		builder.AddComponentParameter(25, "ThresholdValue", 0f);
		builder.AddAttribute(26, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenElement(27, "h1");
			content.AddAttribute(28, "b-s6dgub5fnf");
			content.AddContent(29, Title);
			content.CloseElement();
		}));
		builder.CloseComponent();
		builder.AddMarkupContent(30, "\r\n        ");

		builder.OpenComponent<ObserverWrapper>(31);
		builder.AddComponentParameter(32, "ClassName", "observer-fadeInSlide-delay02");
		builder.AddComponentParameter(33, "ThresholdValue", 0f);
		builder.AddAttribute(34, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenElement(35, "p");
			content.AddAttribute(36, "b-s6dgub5fnf");
			content.AddContent(37, Description);
			content.CloseElement();
		}));
		builder.CloseComponent();
		// The first call closes the text container and the second closes the element with the id,
		// so the heroes image wrapper below sits in the subcontainer, outside that element.
		builder.CloseElement();
		builder.CloseElement();
		builder.AddMarkupContent(38, "\r\n    ");

		builder.OpenComponent<ObserverWrapper>(39);
		builder.AddComponentParameter(40, "CSSStyles", "text-align: center;");
		builder.AddComponentParameter(41, "ClassName", "observer-fadeInSlide-delay03");
		builder.AddComponentParameter(42, "ThresholdValue", 0.1f);
		builder.AddAttribute(43, "ChildContent", (RenderFragment)(content =>
		{
			content.AddMarkupContent(44, "<img draggable=\"false\" class=\"curtain-section-heroes-image\" src=\"/images/heroes.webp\" alt=\"Group of 6 hero characters\" width=\"1400\" height=\"718\" b-s6dgub5fnf>");
		}));
		builder.CloseComponent();
		builder.CloseElement();

		// Added after the subcontainer closes, so the page-break art is a direct child of the
		// outer container and comes last.
		builder.AddMarkupContent(45, "\r\n  <img draggable=\"false\" class=\"curtain-section-pagebreak-art\" src=\"/images/pagebreak_brown.webp\" alt b-s6dgub5fnf>");
		builder.CloseElement();
	}
}
