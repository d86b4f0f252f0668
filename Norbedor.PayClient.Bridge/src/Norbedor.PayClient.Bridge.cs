/*
 * Holds the payment client's plain data types and the builder-made parameter objects passed into
 * its operations. Result types such as Transaction, RefundTransaction, Receipt and Error have
 * public setters and public parameterless constructors, so Newtonsoft.Json can fill them. The
 * attributed enum properties are read and written as names by StringEnumConverter. Parameter types
 * have private or internal constructors that copy a builder's underscore-prefixed state, so
 * callers obtain them through a Builder. TransactionProcessParameters keeps the raw step set and
 * also turns the first step of each tipping kind into a TransactionProcessSteps object, which is
 * what it marks for JSON.
 */
using System.Collections.Generic;
using System.Linq;

namespace Norbedor.PayClient
{
    /// <summary>
    /// Groups the Dcc result of a transaction: status and status details, the converted amount and
    /// currency, markup and rate. Its three enum properties carry StringEnumConverter, so they
    /// appear as enum names in JSON rather than as numbers.
    /// </summary>
    public class DccDetails
    {
        [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public DccStatus Status { get; set; }
        [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public DccStatusDetails StatusDetails { get; set; }
        public decimal ConvertedAmount { get; set; }
        [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Currency ConvertedCurrency { get; set; }
        public decimal Markup { get; set; }
        public decimal Rate { get; set; }

        public DccDetails() {}
    }
}
namespace Norbedor.PayClient.Receipts
{
    /// <summary>
    /// Wraps a keyed dictionary of line items and adds one named accessor per well-known key, plus
    /// flags and grouped lists of line items and raw text lines.
    /// </summary>
    public class Receipt
    {
        public ReceiptLineItem Type
        {
            get
            {
                // Reads the dictionary with the indexer, so a missing key throws
                // KeyNotFoundException and a null Data throws NullReferenceException. Every keyed
                // accessor below behaves the same way.
                return this.Data[ReceiptLineItemKey.RECEIPT_TYPE];
            }

        }

        public ReceiptLineItem TransactionType
        {
            get
            {
                return this.Data[ReceiptLineItemKey.TRANSACTION_TYPE];
            }

        }

        public ReceiptLineItem Subject
        {
            get
            {
                return this.Data[ReceiptLineItemKey.SUBJECT];
            }

        }

        public ReceiptLineItem Identifier
        {
            get
            {
                return this.Data[ReceiptLineItemKey.IDENTIFIER];
            }

        }

        public ReceiptLineItem AmountAndCurrency
        {
            get
            {
                return this.Data[ReceiptLineItemKey.AMOUNT_AND_CURRENCY];
            }

        }

        public ReceiptLineItem Date
        {
            get
            {
                return this.Data[ReceiptLineItemKey.DATE];
            }

        }

        public ReceiptLineItem Time
        {
            get
            {
                return this.Data[ReceiptLineItemKey.TIME];
            }

        }

        public ReceiptLineItem StatusText
        {
            get
            {
                return this.Data[ReceiptLineItemKey.STATUS_TEXT];
            }

        }

        /// <summary>
        /// The Dcc accessors use the same indexer. For a receipt that may lack these keys, call
        /// Data.TryGetValue directly to avoid the KeyNotFoundException.
        /// </summary>
        public ReceiptLineItem DccConversionRate
        {
            get
            {
                return this.Data[ReceiptLineItemKey.DCC_CONVERSION_RATE];
            }
        }

        public ReceiptLineItem DccConvertedAmountAndCurrency
        {
            get
            {
                return this.Data[ReceiptLineItemKey.DCC_CONVERTED_AMOUNT_AND_CURRENCY];
            }
        }

        public ReceiptLineItem DccDisclaimer
        {
            get
            {
                return this.Data[ReceiptLineItemKey.DCC_DISCLAIMER];
            }
        }

        public ReceiptLineItem DccMarkup
        {
            get
            {
                return this.Data[ReceiptLineItemKey.DCC_MARKUP];
            }
        }

        /// <summary>
        /// Backing store for every keyed accessor above. The accessors read it on each call, so
        /// replacing or changing Data changes what they return.
        /// </summary>
        public System.Collections.Generic.Dictionary<ReceiptLineItemKey, ReceiptLineItem> Data { get; set; }
        public bool SignatureLineRequired { get; set; }
        public bool TipLineRequired { get; set; }
        /// <summary>
        /// These lists have no initializer. Each stays null until it is assigned, so check for null
        /// before enumerating.
        /// </summary>
        public System.Collections.Generic.List<ReceiptLineItem> ClearingDetails { get; set; }
        public System.Collections.Generic.List<ReceiptLineItem> PaymentDetails { get; set; }
        public System.Collections.Generic.List<ReceiptLineItem> MerchantDetails { get; set; }
        public System.Collections.Generic.List<string> Lines { get; set; }

        public Receipt() {}
    }
    /// <summary>
    /// One label and value pair on a receipt. Label and Value are public fields rather than
    /// properties; Newtonsoft.Json serializes public fields by default, so they still take part in
    /// JSON.
    /// </summary>
    public class ReceiptLineItem
    {
        public string Label;
        public string Value;
        [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ReceiptLineItemKey Key { get; set; }

        public ReceiptLineItem() {}
    }
}
namespace Norbedor.PayClient.Errors
{

    public class Error
    {
        /// <summary>
        /// Unlike most enum properties in this document, Type has no StringEnumConverter attribute.
        /// Newtonsoft.Json therefore writes it as a number unless the serializer settings add a
        /// converter.
        /// </summary>
        public ErrorType Type { get; set; }
        public string Message { get; set; }
        public string DeveloperMessage { get; set; }

        public Error() {}
    }
}
namespace Norbedor.PayClient.Transactions
{
    /// <summary>
    /// Describes a shopper account for wallet, alternative-payment or token payments. The
    /// properties are get-only and are set only by the internal constructors, so instances come
    /// from the builders reached through the nested Builder.
    /// </summary>
    public class AccountParameters
    {
        public string ShopperAccountIdentifier { get; }

        [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Details.PaymentDetailsSource? Source { get; }

        [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Details.PaymentDetailsScheme Scheme { get; }

        /// <summary>
        /// Copies the Alipay builder's identifier, source and scheme as they are at call time.
        /// Setting the builder again later does not change this instance.
        /// </summary>
        internal AccountParameters(Model.Transactions.Wallet.Builders.AlipayBuilder wallet)
        {
            this.ShopperAccountIdentifier = wallet._ShopperAccountIdentifier;
            this.Source = wallet._Source;
            this.Scheme = wallet._Scheme;
        }

        internal AccountParameters(Model.Transactions.Wallet.Builders.AlternativePaymentMethodBuilder alternativePaymentMethodBuilder)
        {
            this.ShopperAccountIdentifier = alternativePaymentMethodBuilder._ShopperAccountIdentifier;
            this.Source = alternativePaymentMethodBuilder._Source;
            this.Scheme = alternativePaymentMethodBuilder._Scheme;
        }

        /// <summary>
        /// Copies only the identifier and scheme. The scheme is the CYBERSOURCE_TOKEN value fixed
        /// in the CybersourceBuilder constructor, and Source is left null. If
        /// ShopperAccountIdentifier was never called on the builder, the identifier is null here.
        /// </summary>
        internal AccountParameters(Token.Builders.CybersourceBuilder tokenBuilder)
        {
            this.ShopperAccountIdentifier = tokenBuilder._ShopperAccountIdentifier;
            this.Scheme = tokenBuilder._Scheme;
        }

        /// <summary>
        /// Entry point that holds no state. Each method returns a fresh builder, so calls are
        /// independent of each other.
        /// </summary>
        public class Builder
        {
            /// <summary>
            /// Returns a WalletBuilder whose only method, Alipay, is marked obsolete as well, so
            /// both steps of this path raise obsolete warnings.
            /// </summary>
            [System.Obsolete("Replaced by AlternativePaymentMethod.Alipay()")]
            public Wallet.Builders.WalletBuilder Wallet()
            {
                return new Wallet.Builders.WalletBuilder();
            }


            public Token.Builders.TokenBuilder Token()
            {
                return new Token.Builders.TokenBuilder();
            }

            public Model.Transactions.Wallet.Builders.AlternativePaymentMethodBuilder AlternativePaymentMethod()
            {
                return new Model.Transactions.Wallet.Builders.AlternativePaymentMethodBuilder();
            }

        }
    }
}
namespace Norbedor.PayClient.Transactions
{
    /// <summary>
    /// Carries the offline mode setting as an enum name in JSON.
    /// </summary>
    public class ConfigurationDetails
    {
        [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OfflineMode OfflineMode {get; set;}

        public ConfigurationDetails() {}
    }
}
namespace Norbedor.PayClient.Transactions
{
    /// <summary>
    /// The private parameterless constructor stops outside code from creating an empty instance.
    /// The Builder is the public way to get one, although CustomIdentifier itself has a public
    /// setter.
    /// </summary>
    public class FilterParameters
    {
        public string CustomIdentifier {get; set;}

        private FilterParameters()
        {
        }

        internal FilterParameters(FilterParameters.Builder builder)
        {
            this.CustomIdentifier = builder._CustomIdentifier;
        }

        public class Builder
        {
            internal string _CustomIdentifier { get; set; }

            public Builder()
            {
            }

            /// <summary>
            /// Shortcut that sets the custom identifier at once instead of leaving it null.
            /// </summary>
            public Builder(string customIdentifier)
            {
                this._CustomIdentifier = customIdentifier;
            }

            /// <summary>
            /// Copies the builder's current identifier into a new instance. Strings are immutable,
            /// so a later change on the builder does not reach instances already built.
            /// </summary>
            public FilterParameters Build()
            {
                return new FilterParameters(this);
            }
        }
    }
}
namespace Norbedor.PayClient.Transactions
{
    public class RefundTransaction
    {
        public string Identifier { get; set; }
        /// <summary>
        /// A long value taken as is; nothing here converts it to a date.
        /// </summary>
        public long CreatedTimestamp { get; set; }
        public decimal Amount { get; set; }
        [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Currency Currency { get; set; }

        [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public TransactionType Type { get; set; }

        [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public TransactionStatus Status { get; set; }

        /// <summary>
        /// A class-typed property, so it needs no enum converter; its own Code property handles the
        /// name conversion.
        /// </summary>
        public TransactionStatusDetails StatusDetails { get; set; }

        [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RefundTransactionCode Code { get; set; }

        public RefundTransaction() {}
    }
}
namespace Norbedor.PayClient.Transactions
{
    /// <summary>
    /// Full transaction result, including payment, card, gift card, shopper, refund, Dcc and
    /// verification details, plus separate merchant and customer receipts. Nested objects stay null
    /// when absent from the data they were filled from.
    /// </summary>
    public class Transaction
    {
        public decimal Amount { get; set; }
        [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Currency Currency { get; set; }
        [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public TransactionType Type { get; set; }
        [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public TransactionStatus Status { get; set; }
        [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public TransactionMode Mode { get; set; }
        public TransactionStatusDetails StatusDetails { get; set; }
        public string Identifier { get; set; }
        public bool Captured { get; set; }
        /// <summary>
        /// Holds the identifier of the transaction this one refers to. It is meant for refunds and
        /// captures and can be null otherwise.
        /// </summary>
        public string ReferencedTransactionIdentifier { get; set; }
        public string Subject { get; set; }
        public string CustomIdentifier { get; set; }
        public string StatementDescriptor { get; set; }
        public long CreatedTimestamp { get; set; }
        /// <summary>
        /// Uses a custom converter from the model namespace instead of Newtonsoft.Json's default
        /// TimeSpan handling. The property is nullable, so it can be absent.
        /// </summary>
        [Newtonsoft.Json.JsonConverterAttribute(typeof(Model.Transactions.Converters.TimeOffsetStringToTimeSpanConverter))]
        public System.TimeSpan? CreatedTimeZone { get; set; }
        public Details.PaymentDetails PaymentDetails { get; set; }
        public Details.TransactionDetails Details { get; set; }
        public Norbedor.PayClient.Receipts.Receipt MerchantReceipt { get; set; }
        public Norbedor.PayClient.Receipts.Receipt CustomerReceipt { get; set; }
        public Details.CardDetails CardDetails { get; set; }
        public Model.Transactions.Details.GiftCardDetails GiftCardDetails { get; set; }
        public Details.ShopperDetails ShopperDetails { get; set; }
        public Details.RefundDetails RefundDetails { get; set; }
        public DccDetails DccDetails { get; set; }
        public Model.Transactions.TransactionVerificationResults TransactionVerificationResults { get; set; }

        public Transaction() {}
    }
}
namespace Norbedor.PayClient.Transactions
{
    /// <summary>
    /// Request sent for a transaction operation. Each internal constructor sets Type and copies
    /// only the builder fields that apply to that operation. Every other property keeps its default
    /// of null, which lets JSON show which inputs were given.
    /// </summary>
    public class TransactionParameters
    {
        [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public TransactionParametersType Type {get; set;}
        public decimal? Amount { get; }

        [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Currency? Currency { get; }

        public string Subject { get; }
        public string CustomIdentifier { get; }
        public string ReferencedTransactionIdentifier { get; }
        public string StatementDescriptor { get; }

        public decimal? ApplicationFee { get; }

        public decimal? IncludedTipAmount { get; }

        public System.Collections.Generic.Dictionary<string, string> Metadata { get; }

        /// <summary>
        /// Readonly backing field for AutoCapture. Only the Charge constructor copies a builder
        /// value into it.
        /// </summary>
        readonly bool? autoCapture;

        public bool? AutoCapture
        {
            get { return this.autoCapture; }
        }

        public bool? TipAdjustable { get; }


        [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Model.Transactions.TransactionWorkflowType? Workflow { get; }

        [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Details.PaymentDetailsScheme? Scheme { get; }

        private TransactionParameters()
        {
        }

        /// <summary>
        /// Charge copies the widest set of fields. It is the only constructor that copies
        /// AutoCapture, IncludedTipAmount, TipAdjustable and Scheme.
        /// </summary>
        internal TransactionParameters(Builders.ChargeBuilder builder)
        {
            this.Type = TransactionParametersType.CHARGE;
            this.Amount = builder._Amount;
            this.Currency = builder._Currency;
            this.autoCapture = builder._AutoCapture;
            this.Subject = builder._Subject;
            this.CustomIdentifier = builder._CustomIdentifier;
            this.StatementDescriptor = builder._StatementDescriptor;
            this.ApplicationFee = builder._ApplicationFee;
            this.IncludedTipAmount = builder._IncludedTipAmount;
            this.Metadata = builder._Metadata;
            this.TipAdjustable = builder._TipAdjustable;
            this.Workflow = builder._Workflow;
            this.Scheme = builder._Scheme;
        }

        /// <summary>
        /// Refund of an existing transaction. The referenced identifier is copied here, while
        /// StatementDescriptor, ApplicationFee and Metadata stay null even if the builder holds
        /// them.
        /// </summary>
        internal TransactionParameters(Builders.RefundBuilder builder)
        {
            this.Type = TransactionParametersType.REFUND;
            this.ReferencedTransactionIdentifier = builder._ReferencedTransactionIdentifier;
            // Matches the default value of a nullable field. A refund carries no auto-capture
            // choice.
            this.autoCapture = null;
            this.Amount = builder._Amount;
            this.Currency = builder._Currency;
            this.Subject = builder._Subject;
            this.CustomIdentifier = builder._CustomIdentifier;
            this.Workflow = builder._Workflow;
        }

        /// <summary>
        /// Capture needs only the referenced transaction, amount and currency. Subject,
        /// identifiers, metadata and Workflow all stay null.
        /// </summary>
        internal TransactionParameters(Builders.CaptureBuilder builder)
        {
            this.Type = TransactionParametersType.CAPTURE;
            this.ReferencedTransactionIdentifier = builder._ReferencedTransactionIdentifier;
            this.autoCapture = null;
            this.Amount = builder._Amount;
            this.Currency = builder._Currency;
        }

        /// <summary>
        /// Tip adjustment copies the same three inputs as capture. The amount here is the tip value
        /// passed to AdjustTip.
        /// </summary>
        internal TransactionParameters(Builders.AdjustTipBuilder builder)
        {
            this.Type = TransactionParametersType.TIP_ADJUST;
            this.ReferencedTransactionIdentifier = builder._ReferencedTransactionIdentifier;
            this.Amount = builder._Amount;
            this.Currency = builder._Currency;
        }

        /// <summary>
        /// Standalone refund uses the same REFUND type as a referenced refund. The two differ in
        /// JSON only because ReferencedTransactionIdentifier stays null here and statement
        /// descriptor, fee and metadata may be set. Workflow comes from the builder's
        /// _TransactionWorkflowType member, not from _Workflow.
        /// </summary>
        internal TransactionParameters(Builders.StandaloneRefundBuilder builder)
        {
            this.Type = TransactionParametersType.REFUND;
            this.Amount = builder._Amount;
            this.Currency = builder._Currency;
            this.Subject = builder._Subject;
            this.CustomIdentifier = builder._CustomIdentifier;
            this.StatementDescriptor = builder._StatementDescriptor;
            this.ApplicationFee = builder._ApplicationFee;
            this.Metadata = builder._Metadata;
            this.Workflow = builder._TransactionWorkflowType;
        }

        /// <summary>
        /// Activation copies amount and currency together with the descriptive fields. It has no
        /// fee, tip or scheme.
        /// </summary>
        internal TransactionParameters(Builders.ActivationBuilder builder)
        {
            this.Type = TransactionParametersType.ACTIVATION;
            this.Amount = builder._Amount;
            this.Currency = builder._Currency;
            this.Subject = builder._Subject;
            this.CustomIdentifier = builder._CustomIdentifier;
            this.StatementDescriptor = builder._StatementDescriptor;
            this.Metadata = builder._Metadata;
            this.Workflow = builder._Workflow;
        }

        /// <summary>
        /// Balance inquiry takes no amount or currency, so both stay null. It carries only
        /// descriptive fields, metadata and workflow.
        /// </summary>
        internal TransactionParameters(Impl.Model.Transactions.Builders.BalanceInquiryBuilder builder)
        {
            this.Type = TransactionParametersType.BALANCE_INQUIRY;
            this.Subject = builder._Subject;
            this.CustomIdentifier = builder._CustomIdentifier;
            this.StatementDescriptor = builder._StatementDescriptor;
            this.Metadata = builder._Metadata;
            this.Workflow = builder._Workflow;
        }

        /// <summary>
        /// Cashout likewise leaves Amount and Currency null.
        /// </summary>
        internal TransactionParameters(Model.Transactions.Builders.CashoutBuilder builder)
        {
            this.Type = TransactionParametersType.CASHOUT;
            this.Subject = builder._Subject;
            this.CustomIdentifier = builder._CustomIdentifier;
            this.StatementDescriptor = builder._StatementDescriptor;
            this.Metadata = builder._Metadata;
            this.Workflow = builder._Workflow;
        }


        /// <summary>
        /// Starting point for every operation. Refund is overloaded: Refund("abc") returns a
        /// RefundBuilder tied to transaction "abc", while Refund(10.00m, currency) returns a
        /// StandaloneRefundBuilder with no referenced transaction.
        /// </summary>
        public class Builder
        {
            public Builders.ChargeBuilder Charge(decimal amount, Currency currency)
            {
                return new Builders.ChargeBuilder(amount, currency);
            }

            public Builders.RefundBuilder Refund(string transactionIdentifier)
            {
                return new Builders.RefundBuilder(transactionIdentifier);
            }

            public Builders.StandaloneRefundBuilder Refund(decimal amount, Currency currency)
            {
                return new Builders.StandaloneRefundBuilder(amount, currency);
            }

            public Builders.CaptureBuilder Capture(string transactionIdentifier)
            {
                return new Builders.CaptureBuilder(transactionIdentifier);
            }

            public Builders.AdjustTipBuilder AdjustTip(string transactionIdentifier, decimal amount, Currency currency)
            {
                return new Builders.AdjustTipBuilder(transactionIdentifier, amount, currency);
            }

            public Builders.ActivationBuilder Activation(decimal amount, Currency currency)
            {
                return new Builders.ActivationBuilder(amount, currency);
            }

            public Impl.Model.Transactions.Builders.BalanceInquiryBuilder BalanceInquiry()
            {
                return new Impl.Model.Transactions.Builders.BalanceInquiryBuilder();
            }

            public Model.Transactions.Builders.CashoutBuilder Cashout()
            {
                return new Model.Transactions.Builders.CashoutBuilder();
            }

        }
    }
}
namespace Norbedor.PayClient.Transactions
{
    /// <summary>
    /// Snapshot of where a transaction is in its processing: state, state details and information
    /// strings. All three values are fixed at construction.
    /// </summary>
    public class TransactionProcessDetails
    {
        public TransactionState TransactionState { get; }
        public TransactionStateDetails TransactionStateDetails { get; }

        public string[] Information { get; }
        public TransactionProcessDetails(TransactionState transactionState, TransactionStateDetails transactionStateDetails, string[] information)
        {
            this.TransactionState = transactionState;
            this.TransactionStateDetails = transactionStateDetails;
            this.Information = information;
        }

        /// <summary>
        /// Returns null for a null response instead of throwing. Otherwise it copies the response's
        /// state, state details and information into a new instance.
        /// </summary>
        public static TransactionProcessDetails CreateFromGenericTransationResponse(Bridge.Responses.GenericTransactionResponse response)
        {
            if(response != null)
            {
                return new TransactionProcessDetails(response.State, response.StateDetails, response.Information);
            }
            return null;
        }

        /// <summary>
        /// Same as the response factory but reads from an update object. A null update gives null.
        /// </summary>
        public static TransactionProcessDetails CreateFromGenericTransationUpdate(Bridge.Updates.GenericTransactionUpdate update)
        {
            if (update != null)
            {
                return new TransactionProcessDetails(update.State, update.StateDetails, update.Information);
            }
            return null;
        }

    }
}
namespace Norbedor.PayClient.Transactions
{
    /// <summary>
    /// Status code, as an enum name in JSON, plus user and developer descriptions of a transaction
    /// status.
    /// </summary>
    public class TransactionStatusDetails
    {
        [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public TransactionStatusDetailsCode Code { get; set; }
        public string Description { get; set; }
        public string DeveloperDescription { get; set; }

        public TransactionStatusDetails() {}
    }
}
namespace Norbedor.PayClient.Transactions.Wallet.Builders
{
    /// <summary>
    /// Kept only as the obsolete path to the Alipay builder; AccountParameters.Builder.Wallet
    /// returns it.
    /// </summary>
    [System.Obsolete("This builder was replaced by AlternativePaymentMethodBuilder.")]
    public class WalletBuilder
    {
        [System.Obsolete("This builder was replaced by AlternativePaymentMethodBuilder.")]
        public Model.Transactions.Wallet.Builders.AlipayBuilder Alipay()
        {
            return new Model.Transactions.Wallet.Builders.AlipayBuilder();
        }
    }
}
namespace Norbedor.PayClient.Transactions.Token.Builders
{
    /// <summary>
    /// Fluent builder for a Cybersource token account. Its state can only be set inside this class,
    /// because the setters are private.
    /// </summary>
    public class CybersourceBuilder
    {
        internal string _ShopperAccountIdentifier { get; private set; }
        internal Details.PaymentDetailsScheme _Scheme { get; private set; }

        public CybersourceBuilder()
        {
            // Fixes the scheme at construction. No method changes it, so every AccountParameters
            // built here carries CYBERSOURCE_TOKEN.
            this._Scheme = Details.PaymentDetailsScheme.CYBERSOURCE_TOKEN;
        }

        /// <summary>
        /// Returns the same builder so calls can be chained. Calling it again overwrites the
        /// earlier value.
        /// </summary>
        public CybersourceBuilder ShopperAccountIdentifier(string shopperAccountIdentifier)
        {
            this._ShopperAccountIdentifier = shopperAccountIdentifier;
            return this;
        }

        /// <summary>
        /// Each call creates a new AccountParameters from the current identifier and scheme.
        /// </summary>
        public AccountParameters Build()
        {
            return new AccountParameters(this);
        }
    }
}
namespace Norbedor.PayClient.Transactions.Token.Builders
{
    /// <summary>
    /// Token entry point; its only option creates a new Cybersource builder.
    /// </summary>
    public class TokenBuilder
    {
        public CybersourceBuilder Cybersource()
        {
            return new CybersourceBuilder();
        }


    }
}
namespace Norbedor.PayClient.Transactions.Process
{
    /// <summary>
    /// The JSON form of the tipping steps. Each property holds the converted first step of its
    /// kind, or null when no such step was added.
    /// </summary>
    public class TransactionProcessSteps
    {
        [Newtonsoft.Json.JsonPropertyAttribute]
        public Steps.AskForTip AskForTip { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute]
        public Model.Transactions.Process.Steps.AskForTotalAmount AskForTotalAmount { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute]
        public Steps.AskForFixedTip AskForFixedTip { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute]
        public Steps.AskForPercentageChoiceTip AskForPercentageChoiceTip { get; set; }
    }
}
namespace Norbedor.PayClient.Transactions.Process
{
    /// <summary>
    /// Builds a process description from a set of step parameters. The raw set stays private and is
    /// reachable through getSteps, while Steps holds the converted, JSON-marked view.
    /// </summary>
    public class TransactionProcessParameters
    {
        /// <summary>
        /// A private field without JsonProperty, so Newtonsoft.Json skips it by default. Only Steps
        /// appears in the serialized form.
        /// </summary>
        HashSet<ProcessStepParameters> StepsParameters;

        [Newtonsoft.Json.JsonPropertyAttribute]
        public TransactionProcessSteps Steps { get; set; }

        private TransactionProcessParameters()
        {
        }

        /// <summary>
        /// Shares the builder's HashSet reference instead of copying it. A later AddStep on the
        /// same builder shows up in getSteps, but Steps is worked out only once, here, and does not
        /// change.
        /// </summary>
        internal TransactionProcessParameters(TransactionProcessParameters.Builder builder)
        {
            this.StepsParameters = builder._StepsParameters;
            this.Steps = new TransactionProcessSteps();

            // Takes tipping steps whose AskForTotalAmount is false. If more than one matches,
            // FirstOrDefault picks whichever the HashSet yields first, and that order is not
            // defined. A null step fails the is test and is skipped.
            this.Steps.AskForTip = this.StepsParameters
                .Where(step => step is Model.Transactions.Process.TippingProcessStepParameters)
                .Where(step => !((Model.Transactions.Process.TippingProcessStepParameters) step).AskForTotalAmount)
                .Select(step => convertToAskForTipAmountFrom((Model.Transactions.Process.TippingProcessStepParameters)step))
                .FirstOrDefault();

            // The same filter with AskForTotalAmount true. A set with one tipping step of each
            // flag value fills both AskForTip and AskForTotalAmount.
            this.Steps.AskForTotalAmount = this.StepsParameters
                .Where(step => step is Model.Transactions.Process.TippingProcessStepParameters)
                .Where(step => ((Model.Transactions.Process.TippingProcessStepParameters) step).AskForTotalAmount)
                .Select(step => convertToAskForTotalAmountFrom((Model.Transactions.Process.TippingProcessStepParameters)step))
                .FirstOrDefault();

            // Only fixed tipping steps match. Without one, FirstOrDefault gives null and
            // AskForFixedTip stays null.
            this.Steps.AskForFixedTip = this.StepsParameters
                .Where(step => step is Model.Transactions.Process.FixedTippingProcessStepParameters)
                .Select(step => convertToAskForFixedTipFrom((Model.Transactions.Process.FixedTippingProcessStepParameters)step))
                .FirstOrDefault();

            this.Steps.AskForPercentageChoiceTip = this.StepsParameters
                .Where(step => step is Model.Transactions.Process.PercentageChoiceTippingProcessStepParameters)
                .Select(step => convertToAskForPercentageChoiceTipFrom((Model.Transactions.Process.PercentageChoiceTippingProcessStepParameters)step))
                .FirstOrDefault();
        }

        /// <summary>
        /// Returns the live set itself, so changes made through it also change this object's steps.
        /// </summary>
        public HashSet<ProcessStepParameters> getSteps()
        {
            return StepsParameters;
        }

        /// <summary>
        /// Copies the suggested amount, both confirmation-screen flags and the maximum tip. The
        /// total-amount converter below copies the same four fields and differs only in the type it
        /// returns.
        /// </summary>
        Steps.AskForTip convertToAskForTipAmountFrom(Model.Transactions.Process.TippingProcessStepParameters tippingProcessStepParameters)
        {
            return new Steps.AskForTip()
            {
                SuggestedAmount = tippingProcessStepParameters.SuggestedAmount,
                ShowAddTipConfirmationScreen = tippingProcessStepParameters.ShowAddTipConfirmationScreen,
                ShowTotalAmountConfirmationScreen = tippingProcessStepParameters.ShowTotalAmountConfirmationScreen,
                MaxTipAmount = tippingProcessStepParameters.MaxTipAmount
            };
        }

        Model.Transactions.Process.Steps.AskForTotalAmount convertToAskForTotalAmountFrom(Model.Transactions.Process.TippingProcessStepParameters tippingProcessStepParameters)
        {
            return new Model.Transactions.Process.Steps.AskForTotalAmount()
            {
                SuggestedAmount = tippingProcessStepParameters.SuggestedAmount,
                ShowAddTipConfirmationScreen = tippingProcessStepParameters.ShowAddTipConfirmationScreen,
                ShowTotalAmountConfirmationScreen = tippingProcessStepParameters.ShowTotalAmountConfirmationScreen,
                MaxTipAmount = tippingProcessStepParameters.MaxTipAmount
            };
        }

        /// <summary>
        /// Only the percentage is carried over to the fixed tip step.
        /// </summary>
        Steps.AskForFixedTip convertToAskForFixedTipFrom(Model.Transactions.Process.FixedTippingProcessStepParameters tippingProcessStepParameters)
        {
            return new Steps.AskForFixedTip()
            {
                Percentage = tippingProcessStepParameters.Percentage
            };
        }

        /// <summary>
        /// Carries the three offered percentages, the total-amount confirmation flag and the custom
        /// option.
        /// </summary>
        Steps.AskForPercentageChoiceTip convertToAskForPercentageChoiceTipFrom(Model.Transactions.Process.PercentageChoiceTippingProcessStepParameters tippingProcessStepParameters)
        {
            return new Steps.AskForPercentageChoiceTip()
            {
                Percentage1 = tippingProcessStepParameters.Percentage1,
                Percentage2 = tippingProcessStepParameters.Percentage2,
                Percentage3 = tippingProcessStepParameters.Percentage3,
                ShowTotalAmountConfirmationScreen = tippingProcessStepParameters.ShowTotalAmountConfirmationScreen,
                Custom = tippingProcessStepParameters.Custom
            };
        }

        /// <summary>
        /// Collects steps in a HashSet, so adding the same instance, or one equal to it, a second
        /// time has no effect.
        /// </summary>
        public class Builder
        {
            internal HashSet<ProcessStepParameters> _StepsParameters;

            public Builder()
            {
                this._StepsParameters = new HashSet<ProcessStepParameters>();
            }

            public TransactionProcessParameters.Builder AddStep(ProcessStepParameters step)
            {
                // HashSet accepts null, so a null step is stored and returned by getSteps but
                // never turns into a converted step.
                this._StepsParameters.Add(step);
                return this;
            }

            /// <summary>
            /// Builds a tipping step in ask-for-tip-amount mode and passes it to AddStep.
            /// </summary>
            [System.Obsolete("Please use addStep()")]
            public TransactionProcessParameters.Builder AddAskForTipStep()
            {
                var step = new Model.Transactions.Process.TippingProcessStepParameters.Builder().AskForTipAmount().Build();
                AddStep(step);
                return this;
            }

            [System.Obsolete("Please use addStep()")]
            public TransactionProcessParameters.Builder AddAskForTipStep(decimal suggestedAmount)
            {
                // Same as the overload above, but also sets a suggested amount on the step.
                var step = new Model.Transactions.Process.TippingProcessStepParameters.Builder().AskForTipAmount().SuggestedAmount(suggestedAmount).Build();
                AddStep(step);
                return this;
            }

            

            /// <summary>
            /// Each call creates a new instance from the builder's one shared set, so several built
            /// objects can see the same later additions through getSteps.
            /// </summary>
            public TransactionProcessParameters Build()
            {
                return new TransactionProcessParameters(this);
            }

        }
    }
}
