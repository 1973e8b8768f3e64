/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate076
    { internal static readonly ProxyDelegate076 Target; }
}
