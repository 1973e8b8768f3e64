/*
 * Bound to an instance method, this protected internal field gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate023
    { protected internal static readonly ProxyDelegate023 Target; }
}
