/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate067
    { internal static readonly ProxyDelegate067 Target; }
}
