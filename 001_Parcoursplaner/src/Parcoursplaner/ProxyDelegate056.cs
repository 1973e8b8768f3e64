/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate056
    { internal static readonly ProxyDelegate056 Target; }
}
