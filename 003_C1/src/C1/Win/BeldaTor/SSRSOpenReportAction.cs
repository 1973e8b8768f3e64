#region Imports
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using C1.Win.SolteVex;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Data.Common;
using System.Windows.Forms.Design;
using C1.Win.BeldaTor;
using C1.Win.BeldaTor.Serialization;
using C1.Win.SolteVex;
using C1.Util.Licensing;
#endregion

namespace C1.Win.BeldaTor {
	/// <summary>
	/// Represents an SSRS action to peek and drill into another report.
	/// This action is used on <see cref="NavigationProfileItem"/> bookmarks to implement a <see cref="SSRSReport"/> peek into another one.
	/// The peek occurs when the user clicks on the bookmark.
	/// </summary>
	public class SSRSOpenReportAction : BeldaTorAction {
		SSRSReportLocationBase _location;
		internal SSRSOpenReportAction() {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SSRSOpenReportAction"/> class.
		/// </summary>
		/// <param name="location">Location of the report to peek into.</param>
		public SSRSOpenReportAction(SSRSReportLocationBase location) {
			_location = location;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override C1.Win.BeldaTor.Serialization.IC1PropsTable GetPropsTable()
		{
			return _staticProps;
		}
		
		/// <summary>
		/// Determines whether the specified Object is equal to the current Object.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj) {
			SSRSOpenReportAction action = obj as SSRSOpenReportAction;
			if (action == null)
				return false;
			// object.Equals treats two null locations as equal and otherwise defers to the
			// location's own Equals, so it stays consistent with the hash below.
			return object.Equals(_location, action._location);
		}

		/// <summary>
		/// Generates a hash code for an object.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode() {
			if (_location != null)
				return _location.GetHashCode();
			// A null location hashes to zero, matching the case where two null locations are
			// equal.
			return 0;
		}

		/// <summary>
		/// Location of the report to peek into.
		/// </summary>
		public SSRSReportLocationBase Location { get {
				return _location;
			} 
		}

		/// <summary>
		/// Shared by all instances; the "L" key identifies the stored location.
		/// </summary>
		static readonly OpenReportActionProps _staticProps = new OpenReportActionProps();
		class OpenReportActionProps : PropsTable<SSRSOpenReportAction> {
			const string LocationPropsKey = "L";
			public OpenReportActionProps() {
				RegisterProp(LocationPropsKey,
					(w, o) => {
						// A null location is skipped on write, so a loaded action keeps a null
						// location.
						if (o._location != null)
							w.WriteObject(LocationPropsKey, o._location, false, true);
					},
					(r, o) => {
						// The stored object is cast to the location base type; anything else fails
						// the cast here.
						o._location = (SSRSReportLocationBase)r.ReadObject(null, null);
					}
					);
			}
		}
	}
}
