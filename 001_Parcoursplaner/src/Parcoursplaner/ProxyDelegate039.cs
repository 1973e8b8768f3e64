/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate039
    { protected internal static readonly ProxyDelegate039 Target; }
}
