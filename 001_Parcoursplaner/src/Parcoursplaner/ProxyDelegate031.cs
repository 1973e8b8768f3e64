/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate031
    { protected internal static readonly ProxyDelegate031 Target; }
}
