/*
 * Reflection helpers that classify model types as activities, activity collections, sub-assets,
 * inspections or work orders by the interfaces they implement.
 */
using System;
using System.Linq;
using System.Reflection;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public static class RoadsoftTypeExtensions
    {
        public static bool IsRoadsoftActivityTypeOrCollection(this Type type)
        {
            return type.ImplementsInterface(typeof(IRoadsoftActivity<>)) || type.IsRoadsoftActivityCollectionType();
        }

        public static bool IsRoadsoftActivityCollectionType(this Type type)
        {
            // Only the first type argument is tested, so List<X> qualifies when X implements
            // IRoadsoftActivity<X>.
            return type.IsConstructedGenericType
                   && type.GenericTypeArguments[0].ImplementsInterface(typeof(IRoadsoftActivity<>));
        }

        public static bool IsRoadsoftSubAssetType(this Type type)
        {
            return type.ImplementsInterface(typeof(IRoadsoftSubAsset));
        }

        public static bool IsRoadsoftInspectionType(this Type type)
        {
            // Exact interface match only; these two checks don't handle generic interfaces.
            return type.GetTypeInfo().ImplementedInterfaces.Contains(typeof(IInspection));
        }

        public static bool IsRoadsoftWorkOrderType(this Type type)
        {
            return type.GetTypeInfo().ImplementedInterfaces.Contains(typeof(IWorkOrder));
        }

        private static bool ImplementsInterface(this Type type, Type interfaceType)
        {
            // Matches the interface itself or any constructed form of it, so IRoadsoftActivity<>
            // matches IRoadsoftActivity<Foo>.
            return type.GetTypeInfo().ImplementedInterfaces.Any(inter => inter == interfaceType || (inter.GetTypeInfo().IsGenericType && inter.GetGenericTypeDefinition() == interfaceType));
        }
    }
}
