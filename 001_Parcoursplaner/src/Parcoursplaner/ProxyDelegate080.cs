/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate080
    { internal static readonly ProxyDelegate080 Target; }
}
