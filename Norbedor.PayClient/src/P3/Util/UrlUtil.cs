namespace Norbedor.PayClient.P3.Util
{
    /// <summary>
    /// Utilities for url's
    /// </summary>
    public class UrlUtil
    {
        public static string ConstructWebSocketUrl(string host, int port)
        {
            return "ws://" + host + ":" + port;
        }
    }
}
