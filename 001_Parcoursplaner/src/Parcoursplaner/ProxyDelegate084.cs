/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate084
    { protected internal static readonly ProxyDelegate084 Target; }
}
