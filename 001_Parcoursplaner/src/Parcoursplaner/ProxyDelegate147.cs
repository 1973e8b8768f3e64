/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate147
    { protected internal static readonly ProxyDelegate147 Target; }
}
