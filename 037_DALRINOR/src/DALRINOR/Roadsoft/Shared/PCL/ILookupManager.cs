/*
 * Finds lookup values of a given type as an object array, for one named module.
 */
using System;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface ILookupManager
    {
        object[] FindValuesByType(Type type);
        RoadsoftModuleType ModuleType { get; }
        string Name { get; }
    }
}
