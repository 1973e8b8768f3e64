/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate048
    { internal static readonly ProxyDelegate048 Target; }
}
