/*
 * Names every kind of message the Bridge exchanges. MasterRequestMessage and MasterResponseMessage
 * carry one in their Type field, and StringEnumConverter writes it by member name, so renaming a
 * member changes the JSON text. Most kinds pair a REQUEST with a RESPONSE, and some add UPDATE or
 * ACTION messages that report progress.
 */
namespace Norbedor.PayClient.Bridge
{
    /// <summary>
    /// The allowed message types which the Bridge is capable of receiving.
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// As the first member (value 0), this is what an unset Type field holds by default.
        /// </summary>
        UNKNOWN_RESPONSE,
        LOGIN_MERCHANT_REQUEST,
        LOGIN_MERCHANT_RESPONSE,
        GET_DEVICES_REQUEST,
        GET_DEVICES_RESPONSE,
        GET_TRANSACTION_REQUEST,
        GET_TRANSACTION_RESPONSE,
        QUERY_TRANSACTIONS_REQUEST,
        QUERY_TRANSACTIONS_RESPONSE,
        EXECUTE_TRANSACTION_REQUEST,
        EXECUTE_TRANSACTION_RESPONSE,
        EXECUTE_TRANSACTION_UPDATE,
        EXECUTE_TRANSACTION_ACTION,
        SUBMIT_SIGNATURE_REQUEST,
        SUBMIT_SIGNATURE_RESPONSE,
        AMEND_TRANSACTION_REQUEST,
        AMEND_TRANSACTION_RESPONSE,
        AMEND_TRANSACTION_UPDATE,
        ABORT_OPERATION_REQUEST,
        ABORT_OPERATION_RESPONSE,
        SYNCHRONIZE_CONFIGURATION_REQUEST,
        SYNCHRONIZE_CONFIGURATION_RESPONSE,
        SUBMIT_TRANSACTIONS_BATCH_REQUEST,
        SUBMIT_TRANSACTIONS_BATCH_RESPONSE,

        SCAN_BARCODE_REQUEST,
        SCAN_BARCODE_UPDATE,
        SCAN_BARCODE_RESPONSE,

        DELETE_CONFIGURATION_REQUEST,
        DELETE_CONFIGURATION_RESPONSE,

        DELETE_TRANSACTIONS_REQUEST,
        DELETE_TRANSACTIONS_RESPONSE,

        ERROR
    }
}
