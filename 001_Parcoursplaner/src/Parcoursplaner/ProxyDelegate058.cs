/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate058
    { protected internal static readonly ProxyDelegate058 Target; }
}
