namespace MineZo.Client.Services;

public class BaseRallaNorService
{
    protected readonly HttpClient HttpClient;
    protected readonly HttpClient HttpClientWithAuth;

    protected BaseRallaNorService(IHttpClientFactory httpClientFactory)
    {
        HttpClient = httpClientFactory.CreateClient("MineZo.Default");
        HttpClientWithAuth = httpClientFactory.CreateClient("MineZo.RallaNorProxy");
    }
}
