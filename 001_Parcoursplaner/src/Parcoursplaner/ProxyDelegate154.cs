/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate154
    { internal static readonly ProxyDelegate154 Target; }
}
