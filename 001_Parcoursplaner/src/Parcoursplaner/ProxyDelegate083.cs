/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate083
    { protected internal static readonly ProxyDelegate083 Target; }
}
