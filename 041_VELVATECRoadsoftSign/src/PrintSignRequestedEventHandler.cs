/*
 * Signature for handlers told that printing was requested for the sign with the given ID.
 */
namespace VELVATEC.Roadsoft.Sign {
    public delegate void PrintSignRequestedEventHandler(int signID);
}
