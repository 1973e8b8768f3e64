/*
 * Abstract base for sanitary water tests that passes its DBSet and module settings unchanged to
 * WaterTestBase.
 */
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL {
	public abstract class SanitaryWaterTestBase<T> : WaterTestBase<T> where T : SanitaryWaterTestBase<T>, new() {
		protected SanitaryWaterTestBase(DBSet<T> dbSet, IModuleSettingsPortable moduleSettings) : base(dbSet, moduleSettings) { }
	}
}
