#region Imports
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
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
using System.Reflection;
#endregion

namespace C1.Win.BeldaTor {
	/// <summary>
	/// Specifies a session report that has been created on the report server by a recent run of its parent report.
	/// </summary>
	[TypeConverter(typeof(SSRSSessionReportLocation.TypeConverter))]
	public class SSRSSessionReportLocation : SSRSReportLocationBase {
		/// <summary>
		/// Reporting services session ID to use.
		/// </summary>
		string _sid;
		/// <summary>
		/// Parameterless constructor for deserialization; the session ID stays null until the "SID"
		/// property is read back.
		/// </summary>
		internal SSRSSessionReportLocation() {
		}

		/// <summary>
		/// Creates a new instance of <see cref="SSRSSessionReportLocation"/> class.
		/// </summary>
		/// <param name="reportServer">Reporting Services server location.</param>
		/// <param name="sessionID">Reporting services session ID of the parent report that has been run recently.</param>
		public SSRSSessionReportLocation(string reportServer, string sessionID)
			: base(reportServer) {
			_sid = sessionID;
		}

		internal override C1.Win.BeldaTor.Serialization.IC1PropsTable GetPropsTable() {
			return _staticProps;
		}

		internal override  ReportAddressBase GetReportAddress() {
			// Each call builds a new address from the current session ID; nothing is cached.
			return new SessionReportAddress(_sid);
		}

		/// <summary>
		/// Generates a hash code for an object.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode() {
			int result = base.GetHashCode();
			// A null session ID contributes nothing, leaving just the base hash.
			if (_sid != null)
				result ^= _sid.GetHashCode();
			return result;
		}

		/// <summary>
		/// Determines whether the specified Object is equal to the current Object.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj) {
			SSRSSessionReportLocation sessionLocation = obj as SSRSSessionReportLocation;
			if (sessionLocation == null)
				return false;
			// The session ID compares case-insensitively under the current culture, but
			// GetHashCode uses the case-sensitive string hash, so two equal locations whose IDs
			// differ only in case can hash differently.
			return base.Equals(obj) && string.Compare(_sid, sessionLocation._sid, StringComparison.CurrentCultureIgnoreCase) == 0;
		}

		/// <summary>
		/// Gets Reporting Services session ID.
		/// </summary>
		public string SessionID {
			get { return _sid; }
		}

		/// <summary>
		/// One props table is shared by all instances, so the registered read and write delegates
		/// must touch only the instance passed to them.
		/// </summary>
		static readonly SessionReportLocationProps _staticProps = new SessionReportLocationProps();
		class SessionReportLocationProps : BaseProxyProps<SSRSSessionReportLocation> {
			const string SIDPropsKey = "SID";
			public SessionReportLocationProps() {
				RegisterProp(SIDPropsKey,
					(w, o) => {
						// An empty or null session ID is not written, so after loading it stays
						// null (only the parameterless constructor runs) and never comes back as
						// an empty string.
						w.WriteIfNotNullOrEmpty(SIDPropsKey, o._sid);
					},
					(r, o) => {
						o._sid = r.ReadString();
					}
					);
			} 
		}

		/// <summary>
		/// The type converter for this type.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public class TypeConverter : System.ComponentModel.TypeConverter {
			/// <summary>
			/// Determines whether this type converter can convert an object to the specified Type, using the specified context.
			/// </summary>
			/// <param name="context"></param>
			/// <param name="type"></param>
			/// <returns></returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type type) {
				if (type == typeof(InstanceDescriptor))
					return true;
				return base.CanConvertTo(context, type);
			}

			/// <summary>
			/// Converts the specified value object to the specified type.
			/// </summary>
			/// <param name="context"></param>
			/// <param name="culture"></param>
			/// <param name="value"></param>
			/// <param name="type"></param>
			/// <returns></returns>
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type type) {
				if (type == typeof(InstanceDescriptor)) {
					SSRSSessionReportLocation location = (SSRSSessionReportLocation)value;
					// Design-time code generation recreates the location through the public
					// (server, session ID) constructor, so that signature must keep matching these
					// two arguments.
					var ctor = typeof (SSRSSessionReportLocation).GetConstructor(new Type[] { typeof(string), typeof(string) });
					if (ctor != null) {
						return new InstanceDescriptor(ctor, new object[] {location.ReportServer, location.SessionID});
					}
				}

				// Other target types, and the case where the constructor is not found, fall back
				// to the default conversion.
				return base.ConvertTo(context, culture, value, type);
			}
		}
	}
}
