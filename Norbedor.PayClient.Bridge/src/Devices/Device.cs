namespace Norbedor.PayClient.Devices
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// Device model configuration.
    /// </summary>
    public class Device
    {
        /// <summary>
        /// Resource location.
        /// </summary>
        public string Resource
        {
            set;
            get;
        }

        /// <summary>
        /// Device descriptive name.
        /// </summary>
        public string Name
        {
            set;
            get;
        }

        /// <summary>
        /// Device unique identifier.
        /// </summary>
        public string Identifier
        {
            set;
            get;
        }

        /// <summary>
        /// Device type.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public DeviceType Type
        {
            set;
            get;
        }

        /// <summary>
        /// Device connection type.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public DeviceComlink Comlink
        {
            set;
            get;
        }
    }
}
