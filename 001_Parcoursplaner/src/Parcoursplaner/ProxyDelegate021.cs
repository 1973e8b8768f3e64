/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate021
    { protected internal static readonly ProxyDelegate021 Target; }
}
