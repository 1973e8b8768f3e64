/*
 * Holds one jurisdiction's type, name, county and region codes together with its map extent. Type,
 * name and extent are required at construction, given either as an Extent or as four bounds that
 * are turned into one. After that, only the extent can be replaced. Two instances are equal when
 * type and name match ignoring case, the extents are equal and the counties match exactly.
 */
using System;
using System.Diagnostics;

using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core {
	public sealed class JurisdictionExtent {
		#region Constructors
		/// <summary>
		/// Throws ArgumentNullException for a null or empty type or name and for a null extent;
		/// county and the region fields may be null.
		/// </summary>
		private JurisdictionExtent(String county, String jurisdictionType, String name, String jalletecRegion, String mpo, String planningRegion, String prosperityRegion, String tsc, Extent extent) {
			if (String.IsNullOrEmpty(jurisdictionType)) { throw new ArgumentNullException("jurisdictionType"); }
			if (String.IsNullOrEmpty(name)) { throw new ArgumentNullException("name"); }
			if (extent == null) { throw new ArgumentNullException("extent"); }
			_County = county;
			_JurisdictionType = jurisdictionType;
			_Name = name;
			_JALLETECRegion = jalletecRegion;
			_MPO = mpo;
			_PlanningRegion = planningRegion;
			_ProsperityRegion = prosperityRegion;
			_TSC = tsc;
			_Extent = extent;
		}
		/// <summary>
		/// The bounds go to Extent.Create in the same xmin, xmax, ymin, ymax order they arrive in.
		/// </summary>
		public JurisdictionExtent(String county, String jurisdictionType, String name, String jalletecRegion, String mpo, String planningRegion, String prosperityRegion, String tsc, Double xmin, Double xmax, Double ymin, Double ymax)
			: this(county, jurisdictionType, name, jalletecRegion, mpo, planningRegion, prosperityRegion, tsc, Extent.Create(xmin, xmax, ymin, ymax)) {
		}
		#endregion

		#region Private Fields
		private String _County;
		private Extent _Extent;
		private String _JurisdictionType;
		private String _JALLETECRegion;
		private String _MPO;
		private String _Name;
		private String _PlanningRegion;
		private String _ProsperityRegion;
		private String _TSC;
		#endregion

		#region Public Properties
		public String County {
			[DebuggerStepThrough]
			get {
				return _County;
			}
		}
		public Extent Extent {
			[DebuggerStepThrough]
			get {
				return _Extent;
			}
			// Replacing the extent changes the result of Equals but not of GetHashCode, which
			// leaves the extent out.
			set {
				if (_Extent != value)
					_Extent = value;
			}
		}
		public String JurisdictionType {
			[DebuggerStepThrough]
			get {
				return _JurisdictionType;
			}
		}
		public String JALLETECRegion {
			[DebuggerStepThrough]
			get {
				return _JALLETECRegion;
			}
		}
		public String MPO {
			[DebuggerStepThrough]
			get {
				return _MPO;
			}
		}
		public String Name {
			[DebuggerStepThrough]
			get {
				return _Name;
			}
		}
		public String PlanningRegion {
			[DebuggerStepThrough]
			get {
				return _PlanningRegion;
			}
		}
		public String ProsperityRegion {
			[DebuggerStepThrough]
			get {
				return _ProsperityRegion;
			}
		}
		public String TSC {
			[DebuggerStepThrough]
			get {
				return _TSC;
			}
		}
		#endregion

		#region Public Methods
		public override Boolean Equals(object obj) {
			return Equals(obj as JurisdictionExtent);
		}
		public Boolean Equals(JurisdictionExtent other) {
			// Type and name compare ignoring case; county compares with exact case, and two null
			// counties match.
			return other != null
						 && _JurisdictionType.Equals(other._JurisdictionType, StringComparison.OrdinalIgnoreCase)
						 && _Name.Equals(other._Name, StringComparison.OrdinalIgnoreCase)
						 && _Extent.Equals(other.Extent)
						 && String.Equals(_County, other.County);
		}
		#endregion

		#region Equality

		[DebuggerStepThrough]
		public static Boolean operator ==(JurisdictionExtent lhs, JurisdictionExtent rhs) {
			if ((object)lhs == null) {
				return (object)rhs == null;
			} else {
				return lhs.Equals(rhs);
			}
		}
		[DebuggerStepThrough]
		public static Boolean operator !=(JurisdictionExtent lhs, JurisdictionExtent rhs) {
			return !(lhs == rhs);
		}
		[DebuggerStepThrough]
		public override int GetHashCode() {
			// Hash from the fields Equals compares, with matching case rules; the settable extent is left out.
			int hash = StringComparer.OrdinalIgnoreCase.GetHashCode(_JurisdictionType);
			hash = hash * 31 + StringComparer.OrdinalIgnoreCase.GetHashCode(_Name);
			return hash * 31 + (_County == null ? 0 : _County.GetHashCode());
		}
		#endregion

		[DebuggerStepThrough]
		public override string ToString() {
			// With a county the text reads like Type:Name [Some county] followed by the extent;
			// without one, the bracketed part is left out.
			if (!String.IsNullOrEmpty(_County)) {
				return _JurisdictionType + ":" + _Name + " [" + _County + " county] " + _Extent.ToString();
			} else {
				return _JurisdictionType + ":" + _Name + " " + _Extent.ToString();
			}
		}
	}
}
