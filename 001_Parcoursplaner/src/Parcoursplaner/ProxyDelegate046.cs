/*
 * Bound to an instance method, Target gets a call and SecondTarget gets callvirt.
 */
namespace Parcoursplaner
{
    internal sealed class ProxyDelegate046
    {
        internal static readonly ProxyDelegate046 Target;
        protected internal static readonly ProxyDelegate046 SecondTarget;
    }
}
