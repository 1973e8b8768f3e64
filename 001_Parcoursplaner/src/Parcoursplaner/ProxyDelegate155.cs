/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate155
    { internal static readonly ProxyDelegate155 Target; }
}
