/*
 * Renders a full-screen loading view: a centered column holding the logo image and a Loading...
 * label, with no parameters or state.
 */
using Microsoft.AspNetCore.Components;

namespace MineZo.Client.Shared.Components;

public class LoadingScreen : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        int __seq = 0;
        // The inline style applies two 1.8 s keyframe sets to loading-gem-0 in an endless loop, so
        // the logo scales 0.9 to 1 to 0.9 and fades in opacity 0.2 to 1 to 0.2; the container
        // fills the viewport at 100vw by 100vh.
        __builder.AddMarkupContent(__seq++, "<div class=\"loading-container-0\"><style>\r\n        .loading-container-0 {\r\n            background-color: #150c0b;\r\n            display: flex;\r\n            flex-direction: column;\r\n            justify-content: center;\r\n            align-items: center;\r\n            width: 100vw;\r\n            height: 100vh;\r\n        }\r\n\r\n        .loading-gem-0 {\r\n            animation: pulse 1.8s ease-out infinite, fade 1.8s ease-out infinite;\r\n        }\r\n\r\n        @keyframes pulse {\r\n            0% {\r\n                transform: scale(0.9);\r\n            }\r\n\r\n            50% {\r\n                transform: scale(1);\r\n            }\r\n\r\n            100% {\r\n                transform: scale(0.9);\r\n            }\r\n        }\r\n\r\n        @keyframes fade {\r\n            0% {\r\n                opacity: 0.2;\r\n            }\r\n\r\n            50% {\r\n                opacity: 1;\r\n            }\r\n\r\n            100% {\r\n                opacity: 0.2;\r\n            }\r\n        }\r\n    </style>\r\n    <img class=\"loading-gem-0\" src=\"/images/iconLogo_64x64.webp\" width=\"50\" height=\"50\" alt>\r\n    <div style=\"color: white; font-size: 24px;\"> Loading...</div></div>");
    }
}
