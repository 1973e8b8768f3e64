/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate077
    { internal static readonly ProxyDelegate077 Target; }
}
