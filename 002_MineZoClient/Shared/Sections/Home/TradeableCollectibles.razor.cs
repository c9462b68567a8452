/*
 * Renders a two-part section on a brown background: a text column with a heading, an ornament and
 * a description, and a carousel of three item images drawn with a porthole frame. The fade strip
 * at the top is given the same var(--brown-200) colour that the container sets as its background.
 * The heading, ornament and description each sit in an ObserverWrapper, and only Title and
 * Description come from the parent.
 */
using MineZo.Client.Shared.Components;
using MineZo.Client.Shared.Graphics;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared.Sections.Home;

public class TradeableCollectibles : ComponentBase
{
	[Parameter]
	public string Title { get; set; } = "";
	[Parameter]
	public string Description { get; set; } = "";
	/// <summary>
	/// The same list instance is handed to the carousel on each render, and the images appear in
	/// this order.
	/// </summary>
	private List<string> carouselImagePaths = new List<string> {
		"/images/toy_koiPond.webp",
		"/images/skin_pygmalienSultan.webp",
		"/images/board_pygmalien.webp"
	};

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "trd-bg-container");
		builder.AddAttribute(2, "style", "background-color: var(--brown-200);");
		builder.AddAttribute(3, "b-bt6krwnm8u");
		builder.OpenComponent<PagebreakFade>(4);
		builder.AddComponentParameter(5, "FadeColor", "var(--brown-200)");
		builder.CloseComponent();
		builder.AddMarkupContent(6, "\r\n  ");

		builder.OpenElement(7, "div");
		builder.AddAttribute(8, "class", "trd-content-container");
		builder.AddAttribute(9, "b-bt6krwnm8u");

		builder.OpenElement(10, "div");
		builder.AddAttribute(11, "class", "trd-text-container");
		builder.AddAttribute(12, "b-bt6krwnm8u");

		builder.OpenComponent<ObserverWrapper>(13);
		builder.AddAttribute(14, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenElement(15, "h1");
			content.AddAttribute(16, "b-bt6krwnm8u");
			content.AddContent(17, Title);
			content.CloseElement();
		}));
		builder.CloseComponent();
		builder.AddMarkupContent(18, "\r\n      ");

		builder.OpenComponent<ObserverWrapper>(19);
		builder.AddComponentParameter(20, "ClassName", "observer-fadeInSlide-delay01");
		builder.AddComponentParameter(21, "ThresholdValue", 0.1f);
		builder.AddAttribute(22, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenComponent<VerticalOrnament>(23);
			// Parameter names are matched to the ornament's properties only when it sets its
			// parameters, so a misspelt name fails at run time, not at build time.
			content.AddComponentParameter(24, "CssStyles", "margin-bottom: 20px;");
			content.CloseComponent();
		}));
		builder.CloseComponent();
		builder.AddMarkupContent(25, "\r\n      ");

		builder.OpenComponent<ObserverWrapper>(26);
		builder.AddComponentParameter(27, "ClassName", "observer-fadeInSlide-delay01");
		builder.AddComponentParameter(28, "ThresholdValue", 0f);
		builder.AddAttribute(29, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenElement(30, "p");
			content.AddAttribute(31, "b-bt6krwnm8u");
			content.AddContent(32, Description);
			content.CloseElement();
		}));
		builder.CloseComponent();
		builder.CloseElement();
		builder.AddMarkupContent(33, "\r\n    ");

		builder.OpenElement(34, "div");
		builder.AddAttribute(35, "class", "trd-carousel-container");
		builder.AddAttribute(36, "b-bt6krwnm8u");
		// The porthole is positioned absolutely by inline style and sits before the carousel div
		// in the same container. Its empty alt marks it as decorative.
		builder.AddMarkupContent(37, "<img class=\"trd-porthole\" src=\"/images/porthole.webp\" alt style=\"position: absolute\" b-bt6krwnm8u>\r\n      ");
		builder.OpenElement(38, "div");
		builder.AddAttribute(39, "class", "trd-carousel");
		builder.AddAttribute(40, "b-bt6krwnm8u");
		// No SlideIntervalMS is passed, unlike the card carousel in the adventure section, so this
		// carousel uses its own default.
		builder.OpenComponent<CarouselComponent>(41);
		builder.AddComponentParameter(42, "ImagePaths", carouselImagePaths);
		builder.AddComponentParameter(43, "ButtonsClassNext", "carousel-next-outset");
		builder.AddComponentParameter(44, "ButtonsClassPrev", "carousel-prev-outset");
		builder.AddComponentParameter(45, "CSSCarouselStyles", "aspect-ratio: 1/1; height: auto;");
		builder.AddComponentParameter(46, "CSSCarouselImgStyles", "position: relative !important;");
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();

		// Closes the content container and then the outer container; the carousel container was
		// closed just above.
		builder.CloseElement();
		builder.CloseElement();
	}
}
