/*
 * Common base for request services: each instance gets a fresh GUID tag and a builder holding that
 * tag and its resource. Start sends the subclass's serialized Message, and subclasses match
 * replies against Tag.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Norbedor.PayClient.P3;
using Norbedor.PayClient.P3.Util;

using System;

namespace Norbedor.PayClient.Services
{
	abstract class AbstractService
	{
		public string Tag { get; }

		public string Resource { get; }

	    protected IP3Bridge P3Bridge;

		protected static JsonSerializerSettings JsonSerializerSettings;

		public RequestMessageBuilder RequestMessageBuilder { get; }

		protected AbstractService(IP3Bridge p3Bridge, string resource = null)
		{
			P3Bridge = p3Bridge;
			Tag = Guid.NewGuid().ToString();
			Resource = resource;
			RequestMessageBuilder = new RequestMessageBuilder(Resource, Tag);
			JsonSerializerSettings = new JsonSerializerSettings
			{
				MissingMemberHandling = MissingMemberHandling.Ignore,
				NullValueHandling = NullValueHandling.Ignore,
				ContractResolver = new CamelCasePropertyNamesContractResolver(),
				FloatParseHandling = FloatParseHandling.Decimal,
				Formatting = Formatting.Indented
			};
		}

		/// <summary>
		/// Message is read at this moment, so the request is serialized anew on each Start.
		/// </summary>
		public void Start()
		{
			P3Bridge.SendMessage(Message);
		}

		public abstract string Message { get; }
	}
}
