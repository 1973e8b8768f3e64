/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate066
    { protected internal static readonly ProxyDelegate066 Target; }
}
