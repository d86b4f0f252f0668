/*
 * Collects ValueLink metadata entries under fixed keys into one dictionary, which Build or an
 * implicit conversion hands over as transaction metadata.
 */
using System.Collections.Generic;

namespace Norbedor.PayClient.Transactions.Builders
{
	public class ValueLinkMetadataBuilder
	{
		private Dictionary<string, string> _Metadata;

		public ValueLinkMetadataBuilder()
		{
			_Metadata = new Dictionary<string, string>();
		}

		public ValueLinkMetadataBuilder AddUser1(string value)
		{
			// Dictionary.Add throws ArgumentException when the key is already present, so each Add
			// method can be called only once per builder.
			_Metadata.Add("user1", value);
			return this;
		}

		public ValueLinkMetadataBuilder AddUser2(string value)
		{
			_Metadata.Add("user2", value);
			return this;
		}

		public ValueLinkMetadataBuilder AddTransactionPostalCode(string value)
		{
			_Metadata.Add("transactionPostalCode", value);
			return this;
		}

		public ValueLinkMetadataBuilder AddClerkId(string value)
		{
			_Metadata.Add("clerkId", value);
			return this;
		}

		public Dictionary<string, string> Build()
		{
			// Returns the builder's own dictionary, not a copy, so later Add calls on the builder
			// change a dictionary that was already returned.
			return _Metadata;
		}

		public static implicit operator Dictionary<string, string>(ValueLinkMetadataBuilder builder)
		{
			return builder._Metadata;
		}
	}
}
