/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate104
    { internal static readonly ProxyDelegate104 Target; }
}
