/*
 * Defines the lookup of units for liquid material test results, stored in the LiquidMaterialUnit
 * table of the zShared database. The WaterTestUnit enum fixes the IDs, and the three static
 * properties build cached instances from those IDs. SeedValues returns those instances as seed
 * rows. Values wraps the table in a mirrored lookup that is created on first read and shared by
 * all instances.
 */
using System.ComponentModel;
using System.Collections.Generic;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL {

	[Table("LiquidMaterialUnit", Database.zShared)]
	public sealed class LiquidMaterialTestUnitLookupValue : BaseLookupValue<LiquidMaterialTestUnitLookupValue> {

		/// <summary>
		/// Numeric IDs of the seeded units; the static properties cast these members, so changing a
		/// number changes the stored ID.
		/// </summary>
		public enum WaterTestUnit {
			PartsPerMillion = 1, 
			PartsPerBillion = 2,
			MiligramPerLiter = 3
		}

		/// <summary>
		/// Caches for the static unit properties; each stays null until its property is first read.
		/// </summary>
		static LiquidMaterialTestUnitLookupValue _PartsPerMillion;
		static LiquidMaterialTestUnitLookupValue _PartsPerBillion;
		static LiquidMaterialTestUnitLookupValue _MiligramPerLiter;

		static EntityMirrorLookup<LiquidMaterialTestUnitLookupValue> _LiquidMaterialTestUnitLookupValue;

		[Browsable(false)]
		public override IEnhancedLookup<EnhancedLookupValue> Values {
			get {
				return _LiquidMaterialTestUnitLookupValue ??
					(_LiquidMaterialTestUnitLookupValue = new EntityMirrorLookup<LiquidMaterialTestUnitLookupValue>(
						new DBSet<LiquidMaterialTestUnitLookupValue>(SharedDAL.OM.ConnectionProvider)));
			}
		}

		public LiquidMaterialTestUnitLookupValue() : base(null) { }

		public LiquidMaterialTestUnitLookupValue(int id, string description, string abbreviation) : base(null) {
			ID = id;
			Description = description;
			Abbreviation = abbreviation;
		}

		public override IEnumerable<LookupValue> SeedValues() {
			return new List<LookupValue> {
				PartsPerMillion,
				PartsPerBillion,
				MiligramPerLiter
			};
		}

		public static LiquidMaterialTestUnitLookupValue PartsPerMillion {
			get {
				// Created on the first read and reused afterwards, so every later call returns the
				// same reference. For example, ID is (int)WaterTestUnit.PartsPerMillion, which is
				// 1.
				return _PartsPerMillion ?? (_PartsPerMillion = new LiquidMaterialTestUnitLookupValue {
					ID = (int)WaterTestUnit.PartsPerMillion,
					Description = "Parts Per Million",
					Abbreviation = "ppm"
				});
			}
		}

		public static LiquidMaterialTestUnitLookupValue PartsPerBillion {
			get {
				return _PartsPerBillion ?? (_PartsPerBillion = new LiquidMaterialTestUnitLookupValue {
					ID = (int)WaterTestUnit.PartsPerBillion,
					Description = "Parts Per Billion",
					Abbreviation = "ppb"
				});
			}
		}

		public static LiquidMaterialTestUnitLookupValue MiligramPerLiter {
			get {
				return _MiligramPerLiter ?? (_MiligramPerLiter = new LiquidMaterialTestUnitLookupValue {
					ID = (int)WaterTestUnit.MiligramPerLiter,
					Description = "Miligram Per Liter",
					Abbreviation = "mg/L"
				});
			}
		}
	}
}
