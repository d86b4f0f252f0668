namespace Norbedor.PayClient.Bridge.Responses
{
    using Norbedor.PayClient.Transactions;

    /// <summary>
    /// A response message in response to the submission of a user-signature on a customer facing device.
    /// </summary>
    public class SubmitSignatureResponse
    {
    }
}
