/*
 * LoginMerchantRequest.ProviderMode uses these values by name; UNKNOWN is the zero default.
 */
namespace Norbedor.PayClient
{
    public enum Environment
    {
        UNKNOWN,
        TEST,
        TEST_FIXED,
        LIVE,
        LIVE_FIXED,
        JUNGLE,
        MOCK
    }
}
