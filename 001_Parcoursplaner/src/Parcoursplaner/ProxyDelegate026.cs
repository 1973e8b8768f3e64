/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate026
    { internal static readonly ProxyDelegate026 Target; }
}
