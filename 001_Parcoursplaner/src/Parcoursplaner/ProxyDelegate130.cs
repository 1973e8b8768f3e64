/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate130
    { internal static readonly ProxyDelegate130 Target; }
}
