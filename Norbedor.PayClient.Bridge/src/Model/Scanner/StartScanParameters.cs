namespace Norbedor.PayClient.Model.Scanner
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// Immutable scan settings. The internal constructor means they are only created through
    /// Builder.
    /// </summary>
    public class StartScanParameters
    {
        /// <summary>
        /// Defaults that apply when a setter is not called: Beep false, and TriggerType and
        /// ScanMode at their first enum member.
        /// </summary>
        public class Builder
        {
            /// <summary>
            /// The trigger type.
            /// </summary>
            internal TriggerType _TriggerType { get; private set; }

            /// <summary>
            /// Whether a sound is played on scanning the barcode
            /// </summary>
            internal bool _Beep { get; private set; }

            /// <summary>
            /// The scan mode.
            /// </summary>
            internal ScanMode _ScanMode { get; private set; }

            /// <summary>
            /// Whether a sound is played on scanning the barcode
            /// </summary>
            /// <param name="beep"></param>
            /// <returns></returns>
            public StartScanParameters.Builder Beep(bool beep)
            {
                this._Beep = beep;

                return this;
            }

            /// <summary>
            /// The trigger type.
            /// </summary>
            /// <param name="trigger"></param>
            /// <returns></returns>
            public StartScanParameters.Builder TriggerType(TriggerType trigger)
            {
                this._TriggerType = trigger;

                return this;
            }

            /// <summary>
            /// The scan mode.
            /// </summary>
            /// <param name="mode"></param>
            /// <returns></returns>
            public StartScanParameters.Builder ScanMode(ScanMode mode)
            {
                this._ScanMode = mode;

                return this;
            }
            
            public StartScanParameters Build()
            {
                return new StartScanParameters(this);
            }
        }
        
        /// <summary>
        /// Written as enum names. Renaming members changes the JSON.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public TriggerType TriggerType { get; }

        public bool Beep { get;  }
        
        [JsonConverter(typeof(StringEnumConverter))]
        public ScanMode ScanMode { get; }

        /// <summary>
        /// Copies the builder's values, so later builder changes do not affect this instance.
        /// </summary>
        internal StartScanParameters(Builder startScanBuilder)
        {
            this.TriggerType = startScanBuilder._TriggerType;
            this.Beep = startScanBuilder._Beep;
            this.ScanMode = startScanBuilder._ScanMode;
        }
    }
}
