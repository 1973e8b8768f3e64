/*
 * Bound to an instance method, this internal field gets a plain call.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate093
    { internal static readonly ProxyDelegate093 Target; }
}
