namespace Norbedor.PayClient.Model.Transactions.Converters
{
    using Newtonsoft.Json;
    using System;

    /// <summary>
    /// Reads only. It parses an "H:M" string such as "02:30" into 2 hours 30 minutes, with seconds
    /// always 0. A leading '-' makes the whole offset negative: "-03:30" is minus 3 hours 30 minutes.
    /// </summary>
    public class TimeOffsetStringToTimeSpanConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(TimeSpan).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A missing colon makes the index below throw, and a non-numeric part makes int.Parse
            // throw. Anything after the second colon is ignored.
            string[] hoursAndMinutes = serializer.Deserialize<string>(reader).Split(':');
            int minutes = int.Parse(hoursAndMinutes[1]);
            return new TimeSpan(int.Parse(hoursAndMinutes[0]), hoursAndMinutes[0].StartsWith("-") ? -minutes : minutes, 0);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Writing with this converter always throws, so TimeSpan values tagged with it cannot
            // be serialized back.
            throw new NotSupportedException();
        }
    }
}
