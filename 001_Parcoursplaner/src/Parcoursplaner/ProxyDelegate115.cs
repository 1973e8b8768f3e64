/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate115
    { internal static readonly ProxyDelegate115 Target; }
}
