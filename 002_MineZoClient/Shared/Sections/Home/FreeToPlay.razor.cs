/*
 * Renders a home-page block over a looping background video: a muted, autoplaying video with an
 * overlay and a fade strip, then a centred logo and a text box holding Title and Description, each
 * in its own ObserverWrapper. Only Title and Description come from the parent. They are added as
 * encoded text, while the video, overlay and logo are raw markup.
 */
using MineZo.Client.Shared.Components;
using MineZo.Client.Shared.Graphics;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared.Sections.Home;

public class FreeToPlay : ComponentBase
{
	[Parameter]
	public string Title { get; set; } = "";
	[Parameter]
	public string Description { get; set; } = "";

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "free-container");
		builder.AddAttribute(2, "b-ernx6e33mx");

		builder.OpenElement(3, "div");
		builder.AddAttribute(4, "class", "free-bg-video-container");
		builder.AddAttribute(5, "b-ernx6e33mx");
		// Browsers generally allow autoplay only for muted video, which is why muted is set
		// alongside autoplay. Changing the ?v=1.1 suffix gives the file a new URL, so a cached
		// copy isn't reused.
		builder.AddMarkupContent(6, "<video autoplay muted loop class=\"free-bg-video\" b-ernx6e33mx><source src=\"/videos/welcome-to-the-bazaar.mp4?v=1.1\" type=\"video/mp4\" b-ernx6e33mx></video>\r\n    <div class=\"free-bg-video-overlay\" b-ernx6e33mx></div>\r\n    ");
		builder.OpenComponent<PagebreakFade>(7);
		builder.AddComponentParameter(8, "FadeColor", "var(--brown-200)");
		builder.CloseComponent();
		// Closes the video container, so the fade strip sits inside it and the logo and text
		// wrappers that follow are its siblings.
		builder.CloseElement();
		builder.AddMarkupContent(9, "\r\n  ");

		builder.OpenComponent<ObserverWrapper>(10);
		builder.AddComponentParameter(11, "CSSStyles", "text-align: center; z-index: 1;");
		builder.AddComponentParameter(12, "ThresholdValue", 0f);
		builder.AddAttribute(13, "ChildContent", (RenderFragment)(content =>
		{
			content.AddMarkupContent(14, "<img draggable=\"false\" class=\"free-container-logo\" alt=\"The Bazaar logo\" src=\"/images/bazaarLogo.webp\" width=\"350\" height=\"163\" b-ernx6e33mx>");
		}));
		builder.CloseComponent();
		builder.AddMarkupContent(15, "\r\n  ");

		builder.OpenComponent<ObserverWrapper>(16);
		builder.AddComponentParameter(17, "CSSStyles", "display: flex; justify-content: center; z-index: 1;");
		// This wrapper passes no ThresholdValue or ClassName, so its own defaults apply, unlike
		// the logo wrapper above, which passes 0f.
		builder.AddAttribute(18, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenElement(19, "div");
			content.AddAttribute(20, "class", "free-text-container");
			content.AddAttribute(21, "b-ernx6e33mx");
			content.OpenElement(22, "h1");
			content.AddAttribute(23, "b-ernx6e33mx");
			content.AddContent(24, Title);
			content.CloseElement();
			content.AddMarkupContent(25, "\r\n      ");
			content.OpenElement(26, "p");
			content.AddAttribute(27, "b-ernx6e33mx");
			content.AddContent(28, Description);
			content.CloseElement();
			content.CloseElement();
		}));
		builder.CloseComponent();

		builder.CloseElement();
	}
}
