namespace Norbedor.PayClient.Devices
{
    using Newtonsoft.Json;

    /// <summary>
    /// MOCK is 0, so a device whose type is unset reads as MOCK. Device serializes this enum by
    /// name.
    /// </summary>
    public enum DeviceType
    {
        /// <summary>
        /// Mock payment terminal for testing purposes.
        /// </summary>
        MOCK,

        /// <summary>
        /// Verifone payment terminal.
        /// </summary>
        VERIFONE,

        /// <summary>
        /// Miura payment terminal.
        /// </summary>
        MIURA,

        /// <summary>
        /// Ingenico payment terminal.
        /// </summary>
        INGENICO
    }

    /// <summary>
    /// Device communication link.
    /// </summary>
    public enum DeviceComlink
    {
        /// <summary>
        /// Mock communication link for testing purposes.
        /// </summary>
        MOCK,

        /// <summary>
        /// Wifi communication link.
        /// </summary>
        WIFI,

        /// <summary>
        /// Bluetooth communication link.
        /// </summary>
        BLUETOOTH,

        /// <summary>
        /// USB communication link.
        /// </summary>
        USB
    }
}
