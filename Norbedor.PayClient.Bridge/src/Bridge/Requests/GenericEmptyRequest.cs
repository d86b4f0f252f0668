namespace Norbedor.PayClient.Bridge.Requests
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// A generic empty request
    /// </summary>
    public class GenericEmptyRequest
    {
    }
}
