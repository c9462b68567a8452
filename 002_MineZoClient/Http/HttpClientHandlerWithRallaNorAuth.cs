/*
 * Message handler that adds the stored access token to each outgoing request as a Bearer
 * Authorization header, then passes the request down the pipeline.
 */
using MineZo.Client.Interfaces.Token;
using Microsoft.Extensions.Logging;
using System.Net.Http.Headers;

namespace MineZo.Client.Http
{
    public class HttpClientHandlerWithRallaNorAuth : DelegatingHandler
    {
        private readonly ITokenService _tokenService;
        private readonly ILogger<HttpClientHandlerWithRallaNorAuth> _logger;

        public HttpClientHandlerWithRallaNorAuth(ITokenService tokenService, ILogger<HttpClientHandlerWithRallaNorAuth> logger)
        {
            _tokenService = tokenService;
            _logger = logger;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            try
            {
                var token = await _tokenService.GetAccessTokenAsync();

                // An empty token leaves any existing Authorization header as it was.
                if (!string.IsNullOrEmpty(token))
                {
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                }
            }
            catch (Exception ex)
            {
                // A failure while reading the token is only logged; the request is still sent,
                // without a new header.
                _logger.LogError(ex, "Error getting or applying bearer token");
            }

            return await base.SendAsync(request, cancellationToken);
        }
    }
}
