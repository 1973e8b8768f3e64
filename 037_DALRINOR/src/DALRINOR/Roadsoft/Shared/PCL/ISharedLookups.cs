/*
 * Shared lookups, holding the city/township lookup.
 */
using DALRINOR.Entity.Storage;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;
namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface ISharedLookups
    {
        CityTownshipLookup CityTownship { get; }
    }
}
