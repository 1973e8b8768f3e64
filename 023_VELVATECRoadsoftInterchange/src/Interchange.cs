/*
 * Loads one interchange's data on demand. Details come from one stored-procedure row, and the
 * elements from every row of the element query, which is turned into typed element objects and
 * sorted. Both are loaded on first property read, not in the constructor, over a new connection
 * built from the global user connection info. Saved events from the details and from each element
 * are forwarded as one Modified event. Equality and hashing use the ICN string alone, so two
 * separate instances for the same ICN compare equal.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Linq;

using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Interchange
{
	public class Interchange : INotifyPropertyChanged
	{
		/// <summary>
		/// Set only in the constructor; it is the key for both queries and the only input to Equals
		/// and GetHashCode.
		/// </summary>
		private string _ICN;

		private InterchangeDetails _InterchangeDetails;
		/// <summary>
		/// Null until the first Elements read. A failed load leaves it as an empty list, so later
		/// reads return that empty list and do not query again.
		/// </summary>
		private SortableBindingList<ElementBase> _Elements;
		/// <summary>
		/// Raised through Details_Saved whenever the loaded details or any loaded element raises
		/// Saved.
		/// </summary>
		public event EventHandler Modified;

		private void OnModified()
		{
			if (Modified != null) Modified(this, EventArgs.Empty);
		}

		public Interchange(string icn)
		{
			_ICN = icn;
		}

		private void Details_Saved(object sender, EventArgs e)
		{
			OnModified();
		}

		#region Properties

		/// <summary>
		/// The first read runs the element query on the calling thread, and any load failure
		/// reaches the caller as an InterchangeException.
		/// </summary>
		public SortableBindingList<ElementBase> Elements
		{
			[DebuggerStepThrough]
			get
			{
				if (_Elements is null) InitializeElements();
				
				return _Elements;
			}
		}

		/// <summary>
		/// Gets the interchange's identifier number (ICN).
		/// </summary>
		[Category("Interchange ID")]
		[DisplayName("ICN")]
		[Editor(typeof(TextBoxEditor), typeof(UITypeEditor))]
		public string ICN
		{
			[DebuggerStepThrough]
			get { return _ICN; }
		}

		/// <summary>
		/// Loads on first read. A failed load leaves the field null, so the next read runs the
		/// query again.
		/// </summary>
		public InterchangeDetails Details
		{
			[DebuggerStepThrough]
			get
			{
				if (_InterchangeDetails == null) InitializeDetails();

				return _InterchangeDetails;
			}
		}

		#endregion //Properties

		#region Data

		private void InitializeDetails()
		{
			try
			{
				using (DataTable dt = new DataTable())
				{
					using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
					{
						connection.Open();
						using (SqlCommand command = connection.CreateCommand())
						{
							command.CommandText = "INTCHG_ListInterchanges";
							command.CommandType = CommandType.StoredProcedure;
							command.Parameters.AddWithValue("ICN", _ICN);

							using (SqlDataAdapter adapter = new SqlDataAdapter(command))
							{
								adapter.Fill(dt);
							}
						}
					}

					// Exactly one row is required. Zero or several rows throw here, and the catch
					// below wraps that exception in another InterchangeException.
					if (dt is null || dt.Rows.Count <= 0) throw new InterchangeException("No details found for Interchange " + _ICN);

					if (dt.Rows.Count > 1) throw new InterchangeException("More details than expected (rows=" + dt.Rows.Count + ") found for Interchange " + _ICN);

					_InterchangeDetails = new InterchangeDetails(this, dt.Rows[0]);
					_InterchangeDetails.Saved += new EventHandler(Details_Saved);
				}
			}
			catch (Exception ex)
			{
				throw new InterchangeException("Exception occured populating interchange details.", this, ex);
			}
		}

		private void InitializeElements()
		{
			try
			{
				using (SqlConnection sqlConnection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
				{
					sqlConnection.Open();
					// Every table in the returned set is read the same way, and each row becomes
					// exactly one element.
					using (DataSet ds = DALUtils.Procs.GetDataSet(sqlConnection, "INTCHG_GetElementData", 3, "ICN", _ICN))
					{
						var list = new List<ElementBase>();

						foreach (DataTable table in ds.Tables)
						{
							foreach (DataRow row in table.Rows)
							{
								ElementTypeLookupValue etlv = Utils.ValidateLookupValue<ElementTypeLookupValue>(row, "ElementType", Lookups.ElementTypeLookup);

								ElementBase newElement = null;

								// The element type ID picks the element class. An ID outside these
								// cases throws, which aborts the whole load, not just that row.
								switch (etlv.ID)
								{
									case 0:
									case 1:
									case 2:
									case 4:
									case 5:
									case 6:
									case 7:
									case 8:
										{
											newElement = new SegmentElement(sqlConnection, this, row);
											break;
										}
									case 3:
										{
											newElement = new RampElement(sqlConnection, this, row);
											break;
										}
									case -1:
										{
											newElement = new IIAreaElement(sqlConnection, this, row);
											break;
										}
									default:
										{
											throw new InterchangeException("Element Type ID " + etlv.ID + "=" + etlv.Description + " not implemented.");
										}
								}

								if (newElement is null) throw new InterchangeException("Exception occured while populating the elements list" + Environment.NewLine + "newElement cannot be null");

								list.Add(newElement);
								// The handler is attached after the element is built, so a Saved
								// raised inside a constructor would not reach Modified.
								newElement.Saved += new EventHandler(Details_Saved);
							}
						}

						// The order comes from ElementBaseTypeComparer and is applied once, at
						// load time.
						_Elements = new SortableBindingList<ElementBase>(list.OrderBy(element => element, new ElementBaseTypeComparer()).ToList());
					}
					sqlConnection.Close();
				}
			}
			catch (Exception ex)
			{
				// Assigned before throwing so that the Elements getter sees a non-null list and
				// does not retry the load.
				_Elements = new SortableBindingList<ElementBase>();
				throw new InterchangeException("Exception occured populating elements list.", this, ex);
			}
		}

		#endregion //Data

		#region Equality

		public override bool Equals(object obj)
		{
			return Equals(obj as Interchange);
		}
		public bool Equals(Interchange other)
		{
			// string.Equals here is ordinal and case-sensitive, so ICNs that differ only in letter
			// case are different interchanges.
			return other != null && _ICN.Equals(other._ICN);
		}

		[DebuggerStepThrough]
		public static bool operator ==(Interchange lhs, Interchange rhs)
		{
			if (lhs is null)
				return rhs is null;

			return lhs.Equals(rhs);
		}

		[DebuggerStepThrough]
		public static bool operator !=(Interchange lhs, Interchange rhs)
		{
			return !(lhs == rhs);
		}

		[DebuggerStepThrough]
		public override int GetHashCode()
		{
			// Uses the same ICN value as Equals, so equal interchanges give equal hash codes in
			// dictionaries and sets.
			return _ICN != null ? _ICN.GetHashCode() : 0;
		}

		#endregion

		#region Misc

		[DebuggerStepThrough]
		public override string ToString()
		{
			return "ICN: " + _ICN;
		}

		#endregion // Misc

		#region INotifyPropertyChanged Members

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
