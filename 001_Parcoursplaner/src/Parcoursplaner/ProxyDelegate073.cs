/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate073
    { internal static readonly ProxyDelegate073 Target; }
}
