/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate085
    { internal static readonly ProxyDelegate085 Target; }
}
