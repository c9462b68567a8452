/*
 * Base for services that need only the plain HTTP client, created per instance from the factory's
 * Default name.
 */
using MineZo.Client.Http;

namespace MineZo.Client.Services;

public class BaseHttpService
{
    protected readonly HttpClient HttpClient;

    protected BaseHttpService(IHttpClientFactory httpClientFactory)
    {
        HttpClient = httpClientFactory.CreateClient(HttpClientNames.Default);
    }
}
