/*
 * Copies text to the clipboard by calling the page's JavaScript function copyTextToClipboard. A
 * missing function, a JS error or a disconnected runtime surfaces here as an exception and is
 * returned as false.
 */
using Microsoft.JSInterop;

namespace MineZo.Client.Services;

public class ClipboardService
{
    private readonly IJSRuntime _jsRuntime;
    private readonly ILogger _logger;

    public ClipboardService(IJSRuntime jsRuntime, ILogger<ClipboardService> logger)
    {
        _jsRuntime = jsRuntime;
        _logger = logger;
    }

    public async Task<bool> CopyToClipboard(string text)
    {
        try
        {
            await _jsRuntime.InvokeVoidAsync("copyTextToClipboard", text);

            return true;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Unable to copy text to clipboard");
            return false;
        }
    }
}
