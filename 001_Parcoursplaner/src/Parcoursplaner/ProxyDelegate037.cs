/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate037
    { protected internal static readonly ProxyDelegate037 Target; }
}
