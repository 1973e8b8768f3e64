using System;
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Shared
{
	/// <summary>
	/// The step of a Roadsoft data import that fills each layer's lookup (zlk) tables before the layer's
	/// staged rows (the tables named with the given prefix, such as "#IMP_") are merged. How the lookups
	/// are filled is lost: every step raises NotSupportedException naming itself.
	/// </summary>
	public static class ImportZLK
	{
		private static Exception Lost(string step)
		{
			return new NotSupportedException("ImportZLK." + step + " is lost: how it fills the lookup tables of an import is not known.");
		}

		public static void PopulateCulvertZLK(SqlTransaction trans, string prefix, bool option)
		{
			throw Lost(nameof(PopulateCulvertZLK));
		}

		public static void PopulateDrivewayZLK(SqlTransaction trans, string prefix, string schema)
		{
			throw Lost(nameof(PopulateDrivewayZLK));
		}

		public static void PopulateGuardrailZLK(SqlTransaction trans, string prefix, bool overlayGeneric)
		{
			throw Lost(nameof(PopulateGuardrailZLK));
		}

		public static void PopulateIntersectionZLK(SqlTransaction trans, string prefix)
		{
			throw Lost(nameof(PopulateIntersectionZLK));
		}

		public static void PopulatePavementMarkingLinearZLK(SqlTransaction trans, string prefix, string schema, bool option)
		{
			throw Lost(nameof(PopulatePavementMarkingLinearZLK));
		}

		public static void PopulatePavementMarkingPointZLK(SqlTransaction trans, string prefix, string schema, bool option)
		{
			throw Lost(nameof(PopulatePavementMarkingPointZLK));
		}

		public static void PopulateRoadZLK(SqlTransaction trans, string prefix, bool overlayGeneric, string schema, bool option)
		{
			throw Lost(nameof(PopulateRoadZLK));
		}

		public static void PopulateSidewalkZLK(SqlTransaction trans, string prefix, string schema, bool option)
		{
			throw Lost(nameof(PopulateSidewalkZLK));
		}

		public static void PopulateSignZLK(SqlTransaction trans, string prefix, string schema, bool option)
		{
			throw Lost(nameof(PopulateSignZLK));
		}

		public static void PopulateTrafficCountZLK(SqlTransaction trans, string prefix, string schema, bool option)
		{
			throw Lost(nameof(PopulateTrafficCountZLK));
		}

		public static void PopulateTrafficSignalZLK(SqlTransaction trans, string prefix)
		{
			throw Lost(nameof(PopulateTrafficSignalZLK));
		}

		/// <summary>The lookup tables of an entity-mirror layer, found from its set.</summary>
		public static void PopulateEntityMirrorZLK(IDBSet dbSet, SqlTransaction trans, string prefix, bool option)
		{
			throw Lost(nameof(PopulateEntityMirrorZLK));
		}
	}
}
