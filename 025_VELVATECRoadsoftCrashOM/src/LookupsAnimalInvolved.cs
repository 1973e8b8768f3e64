/*
 * Holds the animal-involved lookup: a value type carrying an ID and description, and a lookup
 * collection built from the Code and Description columns of its code table.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using DALRINOR.Common.DB.PCL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.Crash.OM
{
	public class AnimalInvolvedLookupValue : LookupValue
	{
		#region Constructors

		public AnimalInvolvedLookupValue()
		{
			// no-op
		}

		public AnimalInvolvedLookupValue(Int32 id, String desc)
			: base(id, desc)
		{
			// no-op
		}
		#endregion
	}

	public class AnimalInvolvedLookup : Lookup<AnimalInvolvedLookupValue>
	{
		#region Constructor
		/// <summary>
		/// DAL.OMDAL must be assigned before this constructor runs, because its ConnectionProvider
		/// is read here.
		/// </summary>
		public AnimalInvolvedLookup()
			: base("SELECT Code, Description FROM dbo.zlkCRASH_AnimalInvolved ORDER BY Description", DAL.OMDAL.ConnectionProvider)
		{
			// no-op
		}
		#endregion
	}
}
