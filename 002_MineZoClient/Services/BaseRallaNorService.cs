/*
 * Base for API services, giving each instance two named clients from the factory: Default for open
 * endpoints and RallaNorProxy for the account calls that use it.
 */
using MineZo.Client.Http;

namespace MineZo.Client.Services;

public class BaseRallaNorService
{
    protected readonly HttpClient HttpClient;
    protected readonly HttpClient HttpClientWithAuth;

    protected BaseRallaNorService(IHttpClientFactory httpClientFactory)
    {
        HttpClient = httpClientFactory.CreateClient(HttpClientNames.Default);
        HttpClientWithAuth = httpClientFactory.CreateClient(HttpClientNames.RallaNorProxy);
    }
}
