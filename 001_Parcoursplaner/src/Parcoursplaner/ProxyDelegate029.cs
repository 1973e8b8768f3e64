/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate029
    { internal static readonly ProxyDelegate029 Target; }
}
