/*
 * Renders a landing-page section as a hand-built render tree with three parts: a text column
 * holding a section number, a heading and a first paragraph; a framed card carousel; and a block
 * with a second paragraph, a card-pack image and a clickable arrow. Each part is wrapped in an
 * ObserverWrapper whose ChildContent is a lambda over a second builder, so Title, Description1,
 * Description2 and SectionNumber are read when that fragment runs. The only behaviour beyond
 * markup is the arrow click, which goes through ScrollToTarget to the page's scrollToTarget script
 * with NEXT_SECTION_ID.
 */
using MineZo.Client.Shared.Components;
using MineZo.Client.Shared.Graphics;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace MineZo.Client.Shared.Sections.Game;

public class AdventureSection : ComponentBase
{
	[Inject]
	private IJSRuntime JSRuntime { get; set; }
	[Parameter]
	public string SectionNumber { get; set; } = "02";
	[Parameter]
	public string Title { get; set; } = "";
	[Parameter]
	public string Description1 { get; set; } = "";
	[Parameter]
	public string Description2 { get; set; } = "";
	/// <summary>
	/// The same list instance is passed to the carousel on every render, in this order. Changing a
	/// ?v= suffix gives a new URL, so browsers won't reuse an image cached under the old one.
	/// </summary>
	private List<string> cardsImagePaths = new List<string> {
		"/images/cardDetails_langxian.webp?v=1.0",
		"/images/cardDetails_sniperRifle.webp?v=1.1",
		"/images/cardDetails_repeater.webp?v=1.0"
	};

	private const string NEXT_SECTION_ID = "the-board";
	/// <summary>
	/// Being async void, this returns to the caller at the first await, so the click handler
	/// finishes before the script call completes.
	/// </summary>
	private async void ScrollToTarget(string target)
	{
		await JSRuntime.InvokeVoidAsync("scrollToTarget", target);
	}

	/// <summary>
	/// Sequence numbers are fixed literals in source order, here from 0 to 77. The renderer matches
	/// frames by them between renders, so each must stay constant for its position, and a newly
	/// inserted element needs numbers that are not already used.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "adventure-section-container");
		builder.AddAttribute(2, "style", "background: url(/images/bgArt_brownFadedMachine.webp);");
		// AddAttribute with only a name adds a valueless attribute. The same one is repeated on
		// each element this component emits, including inside the raw markup strings below.
		builder.AddAttribute(3, "b-vu5y80hwtm");

		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "class", "adventure-section-content-container");
		builder.AddAttribute(6, "b-vu5y80hwtm");

		builder.OpenElement(7, "div");
		builder.AddAttribute(8, "class", "adventure-section-text-container");
		builder.AddAttribute(9, "b-vu5y80hwtm");

		builder.OpenComponent<ObserverWrapper>(10);
		builder.AddComponentParameter(11, "CSSStyles", "z-index: 1;");
		// The fragment writes through its own builder, content, when the wrapper renders it. Its
		// numbers only need to be unique and ordered within that fragment.
		builder.AddAttribute(12, "ChildContent", (RenderFragment)(content =>
		{
			// The type argument is the SectionNumber component, while the value passed below is
			// this class's SectionNumber string property, which is "02" unless the parent sets it.
			content.OpenComponent<SectionNumber>(13);
			content.AddComponentParameter(14, "DisplayNumber", SectionNumber);
			content.CloseComponent();
		}));
		builder.CloseComponent();
		// Whitespace text nodes keep the spacing between sibling wrappers.
		builder.AddMarkupContent(15, "\r\n      ");

		builder.OpenComponent<ObserverWrapper>(16);
		builder.AddComponentParameter(17, "CSSStyles", "z-index: 1;");
		builder.AddComponentParameter(18, "ClassName", "observer-fadeInSlide-delay01");
		builder.AddComponentParameter(19, "ThresholdValue", 0f);
		builder.AddAttribute(20, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenElement(21, "h1");
			content.AddAttribute(22, "b-vu5y80hwtm");
			// AddContent encodes the string as text, so any HTML in Title shows literally instead
			// of being parsed.
			content.AddContent(23, Title);
			content.CloseElement();
		}));
		builder.CloseComponent();
		builder.AddMarkupContent(24, "\r\n      ");

		builder.OpenComponent<ObserverWrapper>(25);
		builder.AddComponentParameter(26, "CSSStyles", "z-index: 1;");
		builder.AddComponentParameter(27, "ClassName", "observer-fadeInSlide-delay01");
		builder.AddComponentParameter(28, "ThresholdValue", 0f);
		builder.AddAttribute(29, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenElement(30, "p");
			content.AddAttribute(31, "b-vu5y80hwtm");
			content.AddContent(32, Description1);
			content.CloseElement();
		}));
		builder.CloseComponent();
		// Closes the text container, so the carousel and deck wrappers that follow are its
		// siblings inside the content container.
		builder.CloseElement();
		builder.AddMarkupContent(33, "\r\n    ");

		builder.OpenComponent<ObserverWrapper>(34);
		builder.AddComponentParameter(35, "CSSStyles", "z-index: 1; max-width: 1400px");
		builder.AddComponentParameter(36, "ClassName", "observer-fadeInSlide-delay01");
		builder.AddComponentParameter(37, "ThresholdValue", 0f);
		builder.AddAttribute(38, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenElement(39, "div");
			content.AddAttribute(40, "class", "adventure-section-card-breakdown");
			content.AddAttribute(41, "style", "background: url(/images/carpet_brown.webp)");
			content.AddAttribute(42, "b-vu5y80hwtm");
			content.OpenComponent<CarouselComponent>(43);
			content.AddComponentParameter(44, "ImagePaths", cardsImagePaths);
			content.AddComponentParameter(45, "SlideIntervalMS", 4000);
			content.AddComponentParameter(46, "ButtonsClassNext", "carousel-next-outset-s");
			content.AddComponentParameter(47, "ButtonsClassPrev", "carousel-prev-outset-s");
			// With aspect-ratio 20/9 and height auto, the box height follows its width: at 1000px
			// wide it is 450px tall.
			content.AddComponentParameter(48, "CSSCarouselStyles", "aspect-ratio: 20/9; height: auto;");
			content.AddComponentParameter(49, "CSSCarouselImgStyles", "position: relative !important; width: 60%;");
			content.CloseComponent();
			content.CloseElement();
		}));
		builder.CloseComponent();
		builder.AddMarkupContent(50, "\r\n    ");

		builder.OpenComponent<ObserverWrapper>(51);
		builder.AddComponentParameter(52, "CSSStyles", "z-index: 1;");
		builder.AddComponentParameter(53, "ClassName", "observer-fadeInSlide-delay01");
		builder.AddComponentParameter(54, "ThresholdValue", 0.1f);
		builder.AddAttribute(55, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenElement(56, "div");
			content.AddAttribute(57, "class", "adventure-section-decks-container");
			content.AddAttribute(58, "b-vu5y80hwtm");

			content.OpenElement(59, "div");
			content.AddAttribute(60, "class", "adventure-section-decks-text-container");
			content.AddAttribute(61, "b-vu5y80hwtm");
			content.OpenElement(62, "p");
			content.AddAttribute(63, "class", "adventure-section-decks-text");
			content.AddAttribute(64, "b-vu5y80hwtm");
			content.AddContent(65, Description2);
			content.CloseElement();
			content.AddMarkupContent(66, "\r\n          <div class=\"adventure-section-decks-line\" b-vu5y80hwtm></div>\r\n          ");
			content.OpenElement(67, "img");
			content.AddAttribute(68, "draggable", "false");
			content.AddAttribute(69, "class", "basic-icon next-section-down-arrow");
			// With this as the receiver, ComponentBase handles the event and re-renders the
			// section once the lambda returns. The lambda only starts ScrollToTarget.
			content.AddAttribute(70, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ScrollToTarget(NEXT_SECTION_ID)));
			content.AddAttribute(71, "src", " /images/arrow_orangeCircleChevron.webp");
			content.AddAttribute(72, "width", "44");
			content.AddAttribute(73, "height", "38");
			content.AddAttribute(74, "alt", "Scroll to next section");
			content.AddAttribute(75, "b-vu5y80hwtm");
			content.CloseElement();
			content.CloseElement();
			content.AddMarkupContent(76, "\r\n\r\n        ");

			// Raw markup is inserted as-is, without encoding, and is not diffed element by
			// element, so this fixed block is a single frame.
			content.AddMarkupContent(77, "<div class=\"adventure-section-decks-img-container\" b-vu5y80hwtm><img draggable=\"false\" src=\"/images/cardPacks.webp\" alt=\"3 packs of cards in the styles of Pygmalien, Vanessa, and Mak respectively.\" b-vu5y80hwtm></div>");
			content.CloseElement();
		}));
		builder.CloseComponent();

		// These two calls end the content container and the outer container, opened at sequence 4
		// and 0.
		builder.CloseElement();
		builder.CloseElement();
	}
}
