/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate151
    { internal static readonly ProxyDelegate151 Target; }
}
