/*
 * Shared names for the named HttpClient configurations.
 */
namespace MineZo.Client.Http
{
    public static class HttpClientNames
    {
        public const string Default = "MineZo.Default";
        public const string RallaNorProxy = "MineZo.RallaNorProxy";
    }
}
