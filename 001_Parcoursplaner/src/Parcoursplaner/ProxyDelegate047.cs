/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate047
    { internal static readonly ProxyDelegate047 Target; }
}
