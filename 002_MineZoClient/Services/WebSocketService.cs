/*
 * Wraps a single ClientWebSocket, created along with the service, to send and receive whole UTF-8
 * text messages. Connect must finish before Send or Receive. A ClientWebSocket cannot be connected
 * again after use, so each instance serves one connection. WSmessage holds a type name and a
 * numeric id.
 */
using System.Net.WebSockets;

namespace MineZo.Client.Services;

public class WSmessage
{
    public string? type { get; set; }
    public int id { get; set; }
}

public class WebSocketService
{
    public readonly ClientWebSocket _webSocket;

    public WebSocketService()
    {
        _webSocket = new ClientWebSocket();
    }

    public async Task Connect(string url, CancellationToken cancellationToken)
    {
        await _webSocket.ConnectAsync(new Uri(url), cancellationToken);
    }

    public async Task Send(string message, CancellationToken cancellationToken)
    {
        ArraySegment<byte> buffer = new ArraySegment<byte>(System.Text.Encoding.UTF8.GetBytes(message));
        await _webSocket.SendAsync(buffer, WebSocketMessageType.Text, true, cancellationToken);
    }

    public async Task<string> Receive(CancellationToken cancellationToken)
    {
        // Frames are read 1024 bytes at a time and collected until EndOfMessage, so a 2500-byte
        // message takes reads of 1024, 1024 and 452. Decoding only the joined bytes keeps
        // multi-byte characters that span a chunk boundary intact.
        var buffer = new ArraySegment<byte>(new byte[1024]);
        using var message = new MemoryStream();
        WebSocketReceiveResult result;
        do
        {
            result = await _webSocket.ReceiveAsync(buffer, cancellationToken);
            message.Write(buffer.AsSpan(0, result.Count));
        } while (!result.EndOfMessage);

        if (buffer.Array == null)
        {
            return "buffer.Array is null";
        }
        else
        {
        return System.Text.Encoding.UTF8.GetString(message.ToArray());
        }
    }

    public async Task Disconnect()
    {
        await _webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
    }

}
