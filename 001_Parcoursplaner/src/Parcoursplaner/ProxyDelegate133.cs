/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate133
    { protected internal static readonly ProxyDelegate133 Target; }
}
