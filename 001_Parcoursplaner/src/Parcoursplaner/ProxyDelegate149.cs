/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate149
    { internal static readonly ProxyDelegate149 Target; }
}
