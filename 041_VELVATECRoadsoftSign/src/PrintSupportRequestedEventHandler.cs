/*
 * Signature for handlers told that a support print was requested, given the support ID and a sign
 * ID.
 */
namespace VELVATEC.Roadsoft.Sign {
    public delegate void PrintSupportRequestedEventHandler(int supportID, int SignID);
}
