/*
 * Renders the terms and conditions page. It sets the browser tab title, shows a heading, and
 * passes a markdown file path and a container CSS class to MarkdownDisplay.
 */
using MineZo.Client.Shared.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace MineZo.Client.Pages;

[Route("/terms-and-conditions")]
public class TermsAndConditions : ComponentBase
{
	private const string PageTitle = "The Bazaar | Terms and Conditions";
	private const string Title = "Terms and Conditions";

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Fully qualified, because inside this class the name PageTitle refers to the string
		// constant, not the component type.
		builder.OpenComponent<Microsoft.AspNetCore.Components.Web.PageTitle>(0);
		builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(0, PageTitle)));
		builder.CloseComponent();

		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "terms-and-conditions-page-container");
		builder.OpenElement(4, "h1");
		builder.AddContent(5, Title);
		builder.CloseElement();
		builder.OpenComponent<MarkdownDisplay>(6);
		builder.AddComponentParameter(7, "ContainerClass", "terms-and-conditions-markdown-display-container");
		builder.AddComponentParameter(8, "FilePath", "/docs/terms-and-conditions.md?v=1.0");
		builder.CloseComponent();
		builder.CloseElement();
	}
}
