/*
 * Serves the not-found page as two static markup blocks: a title banner with a background image,
 * and a content panel holding a message, a link to the home path and an image.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MineZo.Client.Shared;

/// <summary>
/// The route attribute makes the component reachable at that path. It declares no parameters or
/// state, so every render produces identical output.
/// </summary>
[Route("/404")]
public class _404 : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<div class=\"not-found-title-container\" style=\"background-image: url(/images/bgArt_observatory.webp)\" b-bdvm65130g><h1 b-bdvm65130g>404</h1>\r\n    <img src=\"/images/flourish_triangular.webp\" alt width=\"235\" height=\"29\" b-bdvm65130g></div>\r\n");
        builder.AddMarkupContent(1, "<div class=\"not-found-content-container\" style=\"background-image: url(/images/bgArt_beigeClouds.webp)\" b-bdvm65130g><div class=\"not-found-text-container\" b-bdvm65130g><h2 b-bdvm65130g>Page not found!</h2>\r\n        <p b-bdvm65130g>Try clicking one of the links in our navigations bar to continue browsing the site or <a href=\"/\" b-bdvm65130g>return home</a>.</p></div>\r\n    <img class=\"not-found-banana\" src=\"/images/banana_ductTape.webp\" alt width=\"402\" height=\"560\" b-bdvm65130g></div>");
    }
}
