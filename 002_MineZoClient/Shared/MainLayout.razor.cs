/*
 * Builds the page shell for pages that use this layout: a div of class page holding the NavMenu
 * component, a main element whose article renders the routed Body, and the Footer component.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MineZo.Client.Interfaces;
using MineZo.Client.Shared.Graphics;
using MineZo.Client.Shared.Navigation;

namespace MineZo.Client.Shared;

public class MainLayout : LayoutComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers 0 through 12 identify each frame when renders are diffed, so each one
        // must stay fixed to its call site and must not be computed.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "page");
        builder.AddAttribute(2, "b-czzveh3c8b");

        builder.OpenComponent<NavMenu>(3);
        builder.CloseComponent();
        builder.AddMarkupContent(4, "\r\n\r\n    ");

        builder.OpenElement(5, "main");
        builder.AddAttribute(6, "b-czzveh3c8b");
        builder.OpenElement(7, "article");
        builder.AddAttribute(8, "class", "content");
        builder.AddAttribute(9, "b-czzveh3c8b");
        // Body is the current page's content, which LayoutComponentBase receives from the router.
        builder.AddContent(10, Body);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(11, "\r\n\r\n    ");

        builder.OpenComponent<Footer>(12);
        builder.CloseComponent();

        builder.CloseElement();
    }
}
