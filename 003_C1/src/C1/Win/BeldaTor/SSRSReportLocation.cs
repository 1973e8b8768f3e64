using System;
using C1.Win.BeldaTor.Serialization;
using C1.Win.SolteVex;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// Where a report lives on a report server: the server, and the report address on it.
	/// </summary>
	public abstract class SSRSReportLocationBase : IC1Serializable
	{
		private string _reportServer;

		internal SSRSReportLocationBase()
		{
		}

		internal SSRSReportLocationBase(string reportServer)
		{
			_reportServer = reportServer;
		}

		/// <summary>
		/// Gets the address of the report server.
		/// </summary>
		public string ReportServer
		{
			get { return _reportServer; }
		}

		internal abstract IC1PropsTable GetPropsTable();

		internal abstract ReportAddressBase GetReportAddress();

		public override bool Equals(object obj)
		{
			// Server addresses compare case-insensitively; the hash uses the same comparer.
			SSRSReportLocationBase location = obj as SSRSReportLocationBase;
			// Types must match exactly, so a location never equals one of another subclass and
			// Equals stays symmetric.
			return location != null && location.GetType() == GetType()
				&& string.Equals(_reportServer, location._reportServer, StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode()
		{
			return _reportServer == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(_reportServer);
		}

		void IC1Serializable.Serialize(C1WriterBase writer)
		{
			// Each subclass returns its own static table, which holds the "RS" key and that
			// subclass's keys.
			GetPropsTable().Serialize(writer, this);
		}

		void IC1Serializable.Deserialize(C1ReaderBase reader)
		{
			GetPropsTable().Deserialize(reader, this);
		}

		void IC1Serializable.ReadProp(C1ReaderBase reader)
		{
		}

		/// <summary>
		/// Properties table of a location type; holds the server address.
		/// </summary>
		internal abstract class BaseProxyProps<T> : C1PropsTable<T> where T : SSRSReportLocationBase
		{
			/// <summary>
			/// Keys are written into the serialized form; renaming one leaves what was written
			/// before unread.
			/// </summary>
			private const string ReportServerPropsKey = "RS";

			protected BaseProxyProps()
			{
				// This is registered in the base constructor, so "RS" precedes the subclass keys
				// in each table.
				RegisterProp(ReportServerPropsKey, (w, o) => w.WriteIfNotNullOrEmpty(ReportServerPropsKey, o._reportServer), (r, o) => o._reportServer = r.ReadString());
			}
		}
	}

	/// <summary>
	/// A report given by its path on the report server.
	/// </summary>
	public class SSRSReportLocation : SSRSReportLocationBase
	{
		private string _reportPath;

		internal SSRSReportLocation()
		{
		}

		public SSRSReportLocation(string reportServer, string reportPath)
			: base(reportServer)
		{
			_reportPath = reportPath;
		}

		/// <summary>
		/// Gets the path of the report on the server.
		/// </summary>
		public string ReportPath
		{
			get { return _reportPath; }
		}

		internal override IC1PropsTable GetPropsTable()
		{
			return _staticProps;
		}

		internal override ReportAddressBase GetReportAddress()
		{
			return new ReportAddress(_reportPath);
		}

		public override bool Equals(object obj)
		{
			SSRSReportLocation location = obj as SSRSReportLocation;
			// The path compares case-sensitively, unlike the server.
			return location != null && base.Equals(obj) && _reportPath == location._reportPath;
		}

		public override int GetHashCode()
		{
			// The hash follows Equals: the server hashes case-insensitively and the path
			// ordinally, so equal locations hash alike.
			return base.GetHashCode() ^ (_reportPath == null ? 0 : _reportPath.GetHashCode());
		}

		/// <summary>
		/// One table per type serves every instance, since the registrations hold no instance
		/// state.
		/// </summary>
		static readonly ReportLocationProps _staticProps = new ReportLocationProps();
		class ReportLocationProps : BaseProxyProps<SSRSReportLocation>
		{
			const string PathPropsKey = "P";
			public ReportLocationProps()
			{
				RegisterProp(PathPropsKey, (w, o) => w.WriteIfNotNullOrEmpty(PathPropsKey, o._reportPath), (r, o) => o._reportPath = r.ReadString());
			}
		}
	}

	/// <summary>
	/// A drill-through report of a running report execution.
	/// </summary>
	public class SSRSDrillthroughReportLocation : SSRSReportLocationBase
	{
		private string _executionID;
		private string _drillthroughID;

		internal SSRSDrillthroughReportLocation()
		{
		}

		public SSRSDrillthroughReportLocation(string reportServer, string executionID, string drillthroughID)
			: base(reportServer)
		{
			_executionID = executionID;
			_drillthroughID = drillthroughID;
		}

		public string ExecutionID
		{
			get { return _executionID; }
		}

		public string DrillthroughID
		{
			get { return _drillthroughID; }
		}

		internal override IC1PropsTable GetPropsTable()
		{
			return _staticProps;
		}

		internal override ReportAddressBase GetReportAddress()
		{
			return new DrillthroughReportAddress(_executionID, _drillthroughID);
		}

		public override bool Equals(object obj)
		{
			SSRSDrillthroughReportLocation location = obj as SSRSDrillthroughReportLocation;
			// Both IDs compare case-sensitively.
			return location != null && base.Equals(obj)
				&& _executionID == location._executionID && _drillthroughID == location._drillthroughID;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode() ^ (_executionID == null ? 0 : _executionID.GetHashCode()) ^ (_drillthroughID == null ? 0 : _drillthroughID.GetHashCode());
		}

		static readonly DrillthroughReportLocationProps _staticProps = new DrillthroughReportLocationProps();
		class DrillthroughReportLocationProps : BaseProxyProps<SSRSDrillthroughReportLocation>
		{
			const string ExecutionIDPropsKey = "EID";
			const string DrillthroughIDPropsKey = "DID";
			public DrillthroughReportLocationProps()
			{
				RegisterProp(ExecutionIDPropsKey, (w, o) => w.WriteIfNotNullOrEmpty(ExecutionIDPropsKey, o._executionID), (r, o) => o._executionID = r.ReadString());
				RegisterProp(DrillthroughIDPropsKey, (w, o) => w.WriteIfNotNullOrEmpty(DrillthroughIDPropsKey, o._drillthroughID), (r, o) => o._drillthroughID = r.ReadString());
			}
		}
	}
}
