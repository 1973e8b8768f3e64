/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate094
    { internal static readonly ProxyDelegate094 Target; }
}
