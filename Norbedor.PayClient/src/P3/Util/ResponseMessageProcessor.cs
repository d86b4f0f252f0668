using Norbedor.PayClient.Bridge.Responses;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Norbedor.PayClient.P3.Util
{
    /// <summary>
    /// Utility class that processes json strings into corresponding response objects
    /// </summary>
    class ResponseMessageProcessor
    {
        /// <summary>
        /// Settings for the Json Serialization
        /// </summary>
        JsonSerializerSettings JsonSerializerSettings { get; }

        /// <summary>
        /// Initializes a ResponseMessageProcessor instance.
        /// </summary>
        public ResponseMessageProcessor()
        {
            JsonSerializerSettings = new JsonSerializerSettings()
            {
                MissingMemberHandling = MissingMemberHandling.Ignore,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                FloatParseHandling = FloatParseHandling.Decimal,
                Formatting = Formatting.Indented
            };
        }

        /// <summary>
        /// Processes a json message into a <see cref="MasterResponseMessage"/> instance.
        /// </summary>
        public MasterResponseMessage ProcessResponse(string message)
        {

            return JsonConvert.DeserializeObject<MasterResponseMessage>(message, JsonSerializerSettings);
        }
    }
}
