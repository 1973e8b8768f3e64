/*
 * Casts the value list of VolumeUnitLookupValue.Undefined, through object, to EntityMirrorLookup;
 * any other runtime type throws InvalidCastException.
 */
using System.ComponentModel;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{
	partial class DrainageStructure
	{
		#region Properties
		[Browsable(false)]
		public EntityMirrorLookup<VolumeUnitLookupValue> VolumeUnitLookup => (EntityMirrorLookup<VolumeUnitLookupValue>)(object)VolumeUnitLookupValue.Undefined.Values;
		#endregion//Properties
	}
}
