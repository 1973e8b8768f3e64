#region Imports
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Linq;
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
using C1.Win.BeldaTor;
using C1.Win.BeldaTor.Serialization;
using C1.Win.SolteVex;
using C1.Util.Licensing;
#endregion

namespace C1.Win.BeldaTor {
	/// <summary>
	/// Represents a <see cref="SSRSReport"/> action to sort the report on the report server according to some criteria (represented through <see cref="C1.Win.ImportServices.ReportExecution4.SortDirectionEnum"/> value passed in *direction* parameter).
	/// This action is used on <see cref="NavigationProfileItem"/> bookmarks to implement a sort. The remote report is saved using this bookmark
	/// in its <see cref="LocationBase.ShowingProfile"/> so that it can be sorted when user clicks on it in the viewer.
	/// </summary>
	public class SSRSSortAction : BeldaTorAction {
		string _ssrsItemID;
		C1.Win.ImportServices.ReportExecution4.SortDirectionEnum _direction;

		/// <summary>
		/// Parameterless constructor for deserialization; the direction stays at the enum's default
		/// until the "D" property is read.
		/// </summary>
		internal SSRSSortAction() {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SSRSSortAction"/> class.
		/// </summary>
		/// <param name="sortItemID">Item id of the sortable item, to be used by the report to host it. This should be the item id of a Textbox that can be sortable.
		/// You can obtain it from <see cref="SSRSReport.GetSortItemID"/> method.</param>
		/// <param name="direction">Direction in which to sort the item (<see cref="C1.Win.ImportServices.ReportExecution4.SortDirectionEnum"/> value).</param>
		public SSRSSortAction(string sortItemID, C1.Win.ImportServices.ReportExecution4.SortDirectionEnum direction) {
			_ssrsItemID = sortItemID;
			_direction = direction;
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
			SSRSSortAction action = obj as SSRSSortAction;
			if (action == null)
				return false;
			// The item ID compares by ordinal, case-sensitive string equality, which matches the
			// string hash used in GetHashCode.
			return _ssrsItemID == action._ssrsItemID && _direction == action._direction;
		}

		/// <summary>
		/// Generates a hash code for an object.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode() {
			// The hash XORs the item ID hash with the enum's integer value, and a null ID counts
			// as zero. For example, a null ID with a direction of value 1 hashes to 1.
			return (_ssrsItemID == null ? 0 : _ssrsItemID.GetHashCode()) ^ (int)_direction;
		}

		/// <summary>
		/// The item id of the sortable item contained in the report.
		/// </summary>
		public string SortItemID {
			get { return _ssrsItemID; }
		}

		/// <summary>
		/// Sort direction.
		/// </summary>
		public C1.Win.ImportServices.ReportExecution4.SortDirectionEnum Direction {
			get { return _direction; }
		}

		static readonly SortActionProps _staticProps = new SortActionProps();
		class SortActionProps : PropsTable<SSRSSortAction> {
			/// <summary>
			/// The "SID" key here belongs to this table only, separate from the session location's
			/// key of the same name.
			/// </summary>
			const string SortItemIDPropsKey = "SID";
			const string DirectionPropsKey = "D";
			public SortActionProps() {
				RegisterProp(SortItemIDPropsKey,
					(w, o) => {
						// A null or empty item ID is not written, so it loads back as null.
						w.WriteIfNotNullOrEmpty(SortItemIDPropsKey, o._ssrsItemID);
					},
					(r, o) => {
						o._ssrsItemID = r.ReadString();
					});
				RegisterProp(DirectionPropsKey,
					(w, o) => {
						// The direction is always written, even at the enum's default value, so it
						// round-trips explicitly.
						w.WriteEnum(DirectionPropsKey, o._direction);
					},
					(r, o) => {
						o._direction = r.ReadEnum<C1.Win.ImportServices.ReportExecution4.SortDirectionEnum>();
					});
			}
		}
	}
}
