/*
 * Fetches a markdown file by URL through HttpClient during initialization and renders it as HTML
 * with Markdig inside a div that uses ContainerClass. Until content is loaded, a spinner with
 * LoadingText shows. An empty FilePath, a failed fetch or whitespace-only content leaves that
 * placeholder in place.
 */
using Markdig;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

namespace MineZo.Client.Shared.Components;

public class MarkdownDisplay : ComponentBase
{
    [Inject]
    private ILogger<MarkdownDisplay> Logger { get; set; } = default!;

    [Inject]
    private IJSRuntime JSRuntime { get; set; } = default!;

    [Inject]
    private HttpClient Http { get; set; } = default!;

    [Parameter]
    public string? ContainerClass { get; set; }

    [Parameter]
    public string LoadingText { get; set; } = "Loading...";

    [Parameter]
    public string? FilePath { get; set; }
    
    private string? markdownContent;

    protected override async Task OnInitializedAsync()
    {
        // No request is made without a path, so markdownContent stays null.
        if (String.IsNullOrEmpty(FilePath))
        {
            return;
        }

        try
        {
            markdownContent = await Http.GetStringAsync(FilePath);
        }
        catch (Exception e)
        {
            // Errors are only logged; markdownContent stays null, so the spinner remains.
            Logger.LogError(e, "Unable to load markdown file");
        }
    }

    /// <summary>
    /// The markdown is converted on every render, but only when markdownContent is non-blank;
    /// MarkupString inserts the resulting HTML without encoding it.
    /// </summary>
    private MarkupString RenderedMarkdownContent => new MarkupString(Markdown.ToHtml(markdownContent)) ;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        int __seq = 0;
        __builder.OpenElement(__seq++, "div");
        __builder.AddAttribute(__seq++, "class", ContainerClass);
        if (String.IsNullOrWhiteSpace(markdownContent))
        {
            __builder.OpenElement(__seq++, "p");
            __builder.AddMarkupContent(__seq++, "<div class=\"spinner-border spinner-border-sm\" role=\"status\" aria-hidden=\"true\"></div>\r\n            ");
            __builder.AddContent(__seq++, LoadingText);
            __builder.CloseElement();
        }
        else
        {
            __builder.AddContent(__seq++, RenderedMarkdownContent);   
        }
        __builder.CloseElement();
    }
}
