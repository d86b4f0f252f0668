/*
 * Obsolete fluent builder that collects a shopper account identifier and its source for an Alipay
 * payment and turns them into AccountParameters.
 */
using System;
using Norbedor.PayClient.Transactions;
using Norbedor.PayClient.Transactions.Details;

namespace Norbedor.PayClient.Model.Transactions.Wallet.Builders
{
	[Obsolete("This builder was replaced by AlternativePaymentMethodBuilder.")]
	public class AlipayBuilder
	{
		internal string _ShopperAccountIdentifier { get; private set; }

		internal PaymentDetailsSource _Source { get; private set; }

		internal PaymentDetailsScheme _Scheme { get; private set; }

		public AlipayBuilder()
		{
			// The scheme is fixed here and no method changes it, so every instance targets Alipay.
			_Scheme = PaymentDetailsScheme.ALIPAY;
		}

		public AlipayBuilder ShopperAccountIdentifier(PaymentDetailsSource source, string shopperAccountIdentifier)
		{
			_ShopperAccountIdentifier = shopperAccountIdentifier;
			_Source = source;
			return this;
		}

		public AccountParameters Build()
		{
			// If ShopperAccountIdentifier was never called, the identifier is null and the source
			// keeps its enum default.
			return new AccountParameters(this);
		}
	}
}
