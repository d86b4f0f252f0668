/*
 * Two trigger kinds; BUTTON_PRESSED is zero, so it is the default value.
 */
namespace Norbedor.PayClient.Model.Scanner
{
    public enum TriggerType
    {
        BUTTON_PRESSED,
        ALWAYS_ON
    }
}
