/*
 * Renders the /founders page. It sets the browser title and stacks three components: an account
 * notice banner, a title banner and the main founder's pack section. It holds no state and has no
 * lifecycle logic, so all behaviour beyond layout belongs to those child components.
 */
using MineZo.Client.Shared.Components;
using MineZo.Client.Shared.Sections.FoundersPack;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.WebUtilities;
using System.Net.Http;

namespace MineZo.Client.Pages;

[Route("/founders")]
public class FoundersPack : ComponentBase
{
    /// <summary>
    /// Text placed in the browser tab by the PageTitle component.
    /// </summary>
    private const string PAGE_TITLE = "The Bazaar | Founder's Packs";

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Microsoft.AspNetCore.Components.Web.PageTitle>(0);
        __builder.AddAttribute(1, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
        {
            __builder2.AddContent(2, PAGE_TITLE);
        }
        ));
        __builder.CloseComponent();
        __builder.AddMarkupContent(3, "\r\n\r\n");
        __builder.OpenElement(4, "div");
        __builder.OpenComponent<MineZo.Client.Shared.Components.AccountNoticeBanner>(5);
        __builder.CloseComponent();
        __builder.AddMarkupContent(6, "\r\n    ");
        __builder.OpenComponent<MineZo.Client.Shared.Sections.FoundersPack.TitleBanner>(7);
        __builder.CloseComponent();
        __builder.AddMarkupContent(8, "\r\n    ");
        // A separate inner div holds only FoundersPackMain, apart from the two banners.
        __builder.OpenElement(9, "div");
        __builder.OpenComponent<MineZo.Client.Shared.Sections.FoundersPack.FoundersPackMain>(10);
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.CloseElement();
    }
    [global::Microsoft.AspNetCore.Components.InjectAttribute] private IJSRuntime JSRuntime { get; set; }
}
