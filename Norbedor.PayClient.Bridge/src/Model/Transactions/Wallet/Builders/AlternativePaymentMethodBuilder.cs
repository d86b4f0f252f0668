/*
 * Fluent builder that picks an alternative payment scheme, WeChat Pay or Alipay, and records the
 * shopper account identifier with its source. Build passes the builder itself to
 * AccountParameters.
 */
using Norbedor.PayClient.Transactions;
using Norbedor.PayClient.Transactions.Details;

namespace Norbedor.PayClient.Model.Transactions.Wallet.Builders
{
	public class AlternativePaymentMethodBuilder
	{
		internal PaymentDetailsScheme _Scheme { get; private set; }

		internal PaymentDetailsSource _Source { get; private set; }

		internal string _ShopperAccountIdentifier { get; private set; }

		public AlternativePaymentMethodBuilder()
		{
		}

		/// <summary>
		/// WeChatPay and Alipay write the same field, so the last one called wins; if neither is
		/// called, _Scheme keeps the enum's default value.
		/// </summary>
		public AlternativePaymentMethodBuilder WeChatPay()
		{
			_Scheme = PaymentDetailsScheme.WECHAT_PAY;
			return this;
		}

		public AlternativePaymentMethodBuilder Alipay()
		{
			_Scheme = PaymentDetailsScheme.ALIPAY;
			return this;
		}

		public AlternativePaymentMethodBuilder ShopperAccountIdentifier(PaymentDetailsSource source, string shopperAccountIdentifier)
		{
			_Source = source;
			_ShopperAccountIdentifier = shopperAccountIdentifier;
			return this;
		}

		public AccountParameters Build()
		{
			return new AccountParameters(this);
		}
	}
}
