/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate025
    { internal static readonly ProxyDelegate025 Target; }
}
