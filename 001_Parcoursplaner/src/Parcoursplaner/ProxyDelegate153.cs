/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate153
    { internal static readonly ProxyDelegate153 Target; }
}
