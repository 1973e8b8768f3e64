/*
 * Defines the flow direction lookup backed by the FlowDirection table in the zShared database.
 * Three static properties describe the fixed values (Outlet 0, Inlet 1, Equalizer 2). SeedValues
 * returns them to the base class as seed rows, and Values exposes a database-mirrored lookup that
 * is built on first use.
 */
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using System.ComponentModel;
using DALRINOR.Entity.Storage;
using System.Collections.Generic;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL {
	[DisplayName("Flow Direction")]
	[Table("FlowDirection", Database.zShared)]
	public sealed class FlowDirectionLookupValue : BaseLookupValue<FlowDirectionLookupValue> {

		public FlowDirectionLookupValue() : base(DBSetInternal) { }

		public FlowDirectionLookupValue(int id, string description, string abbreviation) : base(DBSetInternal) {
			ID = id;
			Description = description;
			Abbreviation = abbreviation;
		}

		/// <summary>
		/// Each get builds a new instance, so repeated reads return equal data but different
		/// references.
		/// </summary>
		public static FlowDirectionLookupValue Inlet {
			get {
				return new FlowDirectionLookupValue {
					ID = 1,
					Description = "Inlet",
					Abbreviation = "In"
				};
			}
		}

		public static FlowDirectionLookupValue Equalizer {
			get {
				return new FlowDirectionLookupValue {
					ID = 2,
					Description = "Equalizer",
					Abbreviation = "Eq"
				};
			}
		}

		public static FlowDirectionLookupValue Outlet {
			get {
				return new FlowDirectionLookupValue {
					ID = 0,
					Description = "Outlet",
					Abbreviation = "Out"
				};
			}
		}

		static IEnhancedLookup<EnhancedLookupValue> _FlowDirectionLookup;

		[Browsable(false)]
		public override IEnhancedLookup<EnhancedLookupValue> Values {
			get {
				// Built on the first read and kept in a static field, so every instance shares one
				// mirrored lookup over the shared connection provider.
				return _FlowDirectionLookup ?? (_FlowDirectionLookup = new EntityMirrorLookup<FlowDirectionLookupValue>(
					new DBSet<FlowDirectionLookupValue>(SharedDAL.OM.ConnectionProvider)));
			}
		}

		public override IEnumerable<LookupValue> SeedValues() {
			return new List<LookupValue> {
				Outlet,
				Inlet,
				Equalizer
			};
		}

	}
}
