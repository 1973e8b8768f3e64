/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate107
    { internal static readonly ProxyDelegate107 Target; }
}
