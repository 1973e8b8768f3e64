/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate055
    { protected internal static readonly ProxyDelegate055 Target; }
}
