// Stand-in for the PayServer and the card terminals behind it: not the real server. It speaks the
// JSON that the SDK's MasterRequestMessage and MasterResponseMessage define, over a WebSocket bound
// to 127.0.0.1, and computes every answer from the request and its settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocketSharp.Server;

namespace PayServer
{
    /// <summary>
    /// The stand-in's settings, read from a JSON file (payserver.json beside this file).
    /// </summary>
    public class Settings
    {
        public int Port { get; set; }
        public Dictionary<string, string> Merchants { get; set; } = new Dictionary<string, string>();
        public JArray Devices { get; set; } = new JArray();
        public decimal SignatureLimit { get; set; }
        public decimal DeclineLimit { get; set; }
        public string OfflineMode { get; set; }
        public Dictionary<string, JObject> Sessions { get; set; } = new Dictionary<string, JObject>();
        public List<string> Barcodes { get; set; } = new List<string>();
    }

    /// <summary>
    /// The stand-in server: one WebSocket endpoint and the state every connection shares (the
    /// transaction stores, the offline configuration, the used sessions and the scanner's barcodes).
    /// </summary>
    public class PayServer
    {
        public Settings Settings { get; }

        internal Dictionary<string, List<JObject>> Stores { get; } = new Dictionary<string, List<JObject>>
        {
            ["ONLINE"] = new List<JObject>(),
            ["OFFLINE"] = new List<JObject>()
        };

        internal HashSet<string> UsedSessions { get; } = new HashSet<string>();

        internal Queue<string> Barcodes { get; }

        /// <summary>
        /// The offline mode of the last synchronized configuration; null while there is none.
        /// </summary>
        internal string OfflineConfiguration { get; set; }

        WebSocketServer Server { get; }

        public PayServer(Settings settings)
        {
            Settings = settings;
            Barcodes = new Queue<string>(settings.Barcodes);
            Server = new WebSocketServer(IPAddress.Loopback, settings.Port);
            Server.AddWebSocketService<Connection>("/", connection => connection.PayServer = this);
        }

        public void Start()
        {
            Server.Start();
        }

        public void Stop()
        {
            Server.Stop();
        }

        internal JObject FindDevice(string resource)
        {
            return Settings.Devices.OfType<JObject>().FirstOrDefault(device => (string)device["resource"] == resource);
        }

        public static void Main(string[] args)
        {
            var settings = JsonConvert.DeserializeObject<Settings>(File.ReadAllText(args[0]));
            new PayServer(settings).Start();
            Console.WriteLine("PayServer stand-in listening on ws://127.0.0.1:" + settings.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
