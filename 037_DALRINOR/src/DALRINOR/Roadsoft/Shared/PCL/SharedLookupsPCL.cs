/*
 * Supplies lookup tables, creating each one only on first access and caching it. CityTownship is
 * cached per SharedLookupsPCL instance. The three lookups in StaticLookups are cached in static
 * fields, so every caller shares one instance built from SharedDAL.OM.ConnectionProvider. No
 * getter loads data itself; each only constructs the lookup.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Shared.PCL.Lookups;

namespace DALRINOR.Roadsoft.Shared.PCL
{
	public class SharedLookupsPCL: ISharedLookups
	{
		public SharedLookupsPCL() { }
		private CityTownshipLookup _CityTownship;
		/// <summary>
		/// Created on the first read and reused on every later read of the same instance.
		/// </summary>
		public CityTownshipLookup CityTownship { get { return _CityTownship?? (_CityTownship = new CityTownshipLookup()); } }
		public static class StaticLookups
		{			
			public static EntityMirrorLookup<InspectionConditionGradeLookupValue> InspectionConditionGradeLookupValue
			{ get { return _InspectionConditionGradeLookupValue ?? (_InspectionConditionGradeLookupValue = new EntityMirrorLookup<InspectionConditionGradeLookupValue>(new DBSet<InspectionConditionGradeLookupValue>(SharedDAL.OM.ConnectionProvider))); }}
			private static EntityMirrorLookup<InspectionConditionGradeLookupValue> _InspectionConditionGradeLookupValue;

			public static EntityMirrorLookup<ProbabilityOfFailureLookupValue> ProbabilityOfFailure
			{ get 
				{ 
					// The lookup is built in a local variable so that IsEditable can be set before
					// the field is assigned.
					var lv = _ProbabilityOfFailure;
					if (lv == null)
					{
						lv = new EntityMirrorLookup<ProbabilityOfFailureLookupValue>(new DBSet<ProbabilityOfFailureLookupValue>(SharedDAL.OM.ConnectionProvider));
						// This is the only lookup here made non-editable. The other two keep
						// whatever default EntityMirrorLookup gives.
						lv.IsEditable = false;
						_ProbabilityOfFailure = lv;
					}
					return lv;
				} 
			}
			private static EntityMirrorLookup<ProbabilityOfFailureLookupValue> _ProbabilityOfFailure;

			public static EntityMirrorLookup<ConsequenceOfFailureLookupValue> ConsequenceOfFailure
			{ get { return _ConsequenceOfFailureLookupValue ?? (_ConsequenceOfFailureLookupValue = new EntityMirrorLookup<ConsequenceOfFailureLookupValue> (new DBSet<ConsequenceOfFailureLookupValue>(SharedDAL.OM.ConnectionProvider))); }}
			private static EntityMirrorLookup<ConsequenceOfFailureLookupValue> _ConsequenceOfFailureLookupValue;
		}
	}
}
