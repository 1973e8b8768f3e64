/*
 * Two plain mutable holders with no behavior: one for a field's kind, name, caption, width and
 * decimals, one for positioned text with a symbol.
 */
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;

namespace Internal
{
	internal class FieldRecord {

		/// <summary>
		/// Kind is a bare int; nothing here defines or checks its values.
		/// </summary>
		internal int Kind;

		internal string Name;

		internal string Caption;

		internal int Width;

		internal int Decimals;
	}

	internal class TokenRecord
	{
		internal int Position;

		internal string Text;

		internal char Symbol;
	}
}
